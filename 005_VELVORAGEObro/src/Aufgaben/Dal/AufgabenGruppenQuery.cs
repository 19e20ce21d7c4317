/*
 * Supplies a fixed query without parameters that lists all task groups in Sortierung order;
 * Parameters and TableSelect are null.
 */
using VELVORA.Core.Contracts.Data;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Aufgaben.Dal
{
    public class AufgabenGruppenQuery : ISelectQuery
    {
        #region Public Properties

        public IEnumerable<object> Parameters
        {
            get { return null; }
        }

        public string Select
        {
            get
            {
                return @"
SELECT *
FROM GBAufgabenGruppe
ORDER By Sortierung
";
            }
        }

        public string TableSelect
        {
            get { return null; }
        }

        #endregion Public Properties
    }
}
