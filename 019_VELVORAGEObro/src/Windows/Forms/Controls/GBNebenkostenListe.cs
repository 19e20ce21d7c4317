/*
 * Specializes GBAuftrag.GBNebenkostenListe so the caller cannot filter it. SetSelect always loads
 * with empty select arguments, and the query is restricted to rows whose #Auftrag is -1.
 */
using System.Data;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNebenkostenListe:GBAuftrag.GBNebenkostenListe
    {
        public GBNebenkostenListe() : base() {}

        #region CreateColumnStyle
        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            // Returning null gives the abgerechnet column no grid style.
            if (c.ColumnName == "abgerechnet")//Problem von GBListControl.SetSelect, die das irgendwann verwechselt
            {
                return null;
            }
            cs = base.CreateColumnStyle(c, cs);
            if (cs != null)
            {
                if (c.ColumnName == "#Auftrag")
                {
                    // Hooks commits in the order column to setDefaultValue_AfterCommit and takes
                    // the combo's autocomplete setting from TageAutoComplete.
                    cs.AfterCommit += new DataGridAfterCommitEventHandler(setDefaultValue_AfterCommit);
                    (((GBComboBoxAuftrag)cs.Control)).AutoCompleteEnabled = GEObüroMain.GBEinstellungen.TageAutoComplete;

                }
            }
            return cs;
        }
        #endregion

        protected override string selectbase //Dummy für die Art der Selectabfrage
        {
            get
            {
                return (base.selectbase+" WHERE #Auftrag=-1");
            }
        }

        public override void SetSelect(SelectEventArgs e)
        {
            base.SetSelect(new VELVORA.Core.Forms.Controls.SelectEventArgs(null));
        }
    }
}
