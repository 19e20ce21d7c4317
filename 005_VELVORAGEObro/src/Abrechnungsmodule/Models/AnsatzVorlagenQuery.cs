/*
 * Fixed, parameterless query for the rows of GBRechnungsdaten marked IsVorlage = 1.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Abrechnungsmodule.Models
{
    public class AnsatzVorlagenQuery : ISelectQuery
    {
        public IEnumerable<object> Parameters { get { return null; } }

        public string Select
        {
            get
            {
                // ID is aliased as '#Rechnungsdaten' because that is the column name
                // Ansatzvorlage.RechnungsdatenId reads.
                return @"
            select ID '#Rechnungsdaten'
							,#Auftrag
	            , Ansatznr
	            , Ansatzname
	            , geändert_am 
            from  GBRechnungsdaten 
            where IsVorlage = 1;
";
            }
        }

        public string TableSelect { get { return null; } }
    }
}
