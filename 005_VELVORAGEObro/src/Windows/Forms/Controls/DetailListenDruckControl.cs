using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// A table object that prints either its current entry (Detail) or its whole list (Übersicht),
    /// as the two options of its print group say; the subclass writes it in WriteReport(rp, detail).
    /// </summary>
    public class DetailListenDruckControl : GBObjekt
    {
        protected GroupControl groupBoxDruckausgabe;
        protected CheckEdit radioDetail;
        protected CheckEdit radioÜbersicht;

        public DetailListenDruckControl()
        {
            groupBoxDruckausgabe = new GroupControl { Name = "groupBoxDruckausgabe", Text = "Druckausgabe", Dock = DockStyle.Bottom, Height = 48 };
            radioDetail = CreateOption("radioDetail", "Detail", true);
            radioÜbersicht = CreateOption("radioÜbersicht", "Übersicht", false);
            radioÜbersicht.Left = radioDetail.Right + 8;

            groupBoxDruckausgabe.Controls.Add(radioDetail);
            groupBoxDruckausgabe.Controls.Add(radioÜbersicht);
            Controls.Add(groupBoxDruckausgabe);
        }

        private static CheckEdit CreateOption(string name, string text, bool isChecked)
        {
            var option = new CheckEdit { Name = name, Text = text, Checked = isChecked, Top = 22, Left = 8, Width = 100 };
            option.Properties.CheckStyle = CheckStyles.Radio;
            option.Properties.RadioGroupIndex = 1;
            return option;
        }

        public override bool WriteReport(ReportWriter rp)
        {
            return WriteReport(rp, radioDetail.Checked);
        }

        /// <summary>
        /// Writes the current entry (detail) or the whole list; the subclasses write their
        /// entries and then call this base, which adds nothing.
        /// </summary>
        public virtual bool WriteReport(ReportWriter rp, bool detail)
        {
            return true;
        }
    }
}
