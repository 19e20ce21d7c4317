/*
 * Steers inserts of the conflict-resolving article repository: when the adapter is about to insert
 * a row, the work is passed to the update conflict manager with the Import action. Inside that
 * callback the insert command is rebuilt from the row, and then the base handler runs. Rows being
 * updated or deleted are left to other handlers.
 */
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Artikelstamm.Models;

namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    public class ArtikelInsertKonfliktManager : IdentityManager
    {
        #region Felder

        private readonly ConflictResolvingArtikelstammRepository artikelstamm;
        private readonly ArtikelUpdateKonfliktManager artikelUpdateKonfliktManager;

        #endregion

        #region Konstruktoren

        public ArtikelInsertKonfliktManager(ConflictResolvingArtikelstammRepository artikelstamm,
                                            ArtikelUpdateKonfliktManager artikelUpdateKonfliktManager)
            : base(artikelstamm)
        {
            this.artikelstamm = artikelstamm;
            this.artikelUpdateKonfliktManager = artikelUpdateKonfliktManager;
        }

        #endregion

        #region Methoden

        protected override void OnRowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            if (e.StatementType == StatementType.Insert)
            {
                artikelUpdateKonfliktManager.Execute(e, () =>
                    {
                        // The command is built for this row, so it matches the row's current
                        // columns; false asks the builder not to use parameter names taken from
                        // the column names.
                        e.Command = artikelstamm.CommandBuilder.GetInsertCommand(e.Row, false);
                        base.OnRowUpdating(sender, e);
                    }, Aktion.Import);
            }
        }

        #endregion

    }
}
