/*
 * Handles a coordinate search: UmkreisObjekt carries a Rechtswert, a Hochwert and an integer
 * tolerance, and GBUmkreissuche is the input control with one box for each. getStatement turns the
 * box values into an SQL range condition, while Umkreis reads or writes the three boxes as one
 * UmkreisObjekt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.GEObüro.Data;
using System.ComponentModel.DataAnnotations;
using System.Text;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class UmkreisObjekt
    {
        public double Hochwert = 0.0;
        public double Rechtswert = 0.0;
        public int Toleranz = 0;

        public UmkreisObjekt()
        { }

        /// <summary>
        /// The parameters come right value first, then high value, the reverse of the field order.
        /// </summary>
        public UmkreisObjekt(double rechts, double hoch, int toleranz)
        {
            Hochwert = hoch;
            Rechtswert = rechts;
            Toleranz = toleranz;
        }
    }

    public class GBUmkreissuche : System.Windows.Forms.UserControl
    {
        private VELVORA.Core.Forms.Controls.GBDoubleTextBox Hochwert;
        private VELVORA.Core.Forms.Controls.GBDoubleTextBox Rechtswert;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel label10;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel gbLabel1;
        public VELVORA.Core.Forms.Controls.GBIntegerTextBox Toleranz;
        private VELVORA.GEObüro.Windows.Forms.Controls.GBLabel gbLabel2;
        private TableLayoutPanel tableLayoutPanel1;
        private System.ComponentModel.Container components = null;

        public GBUmkreissuche()
        {
            InitializeComponent();
            // Clear leaves all three boxes empty before first use.
            Clear();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region [System generated code]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBUmkreissuche));
            this.Hochwert = new VELVORA.Core.Forms.Controls.GBDoubleTextBox();
            this.Rechtswert = new VELVORA.Core.Forms.Controls.GBDoubleTextBox();
            this.Toleranz = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label10 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.gbLabel2 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Hochwert
            // 
            resources.ApplyResources(this.Hochwert, "Hochwert");
            this.Hochwert.Format = "";
            this.Hochwert.Name = "Hochwert";
            this.Hochwert.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Rechtswert
            // 
            this.Rechtswert.Format = "";
            resources.ApplyResources(this.Rechtswert, "Rechtswert");
            this.Rechtswert.Name = "Rechtswert";
            this.Rechtswert.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // Toleranz
            // 
            resources.ApplyResources(this.Toleranz, "Toleranz");
            this.Toleranz.Name = "Toleranz";
            this.Toleranz.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label10, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.Hochwert, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.gbLabel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gbLabel2, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.Rechtswert, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.Toleranz, 1, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // gbLabel1
            // 
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // gbLabel2
            // 
            resources.ApplyResources(this.gbLabel2, "gbLabel2");
            this.gbLabel2.Name = "gbLabel2";
            // 
            // GBUmkreissuche
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "GBUmkreissuche";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Liefert die Einschränkung für den Umkreis als SQL-Statement
        /// </summary>
        /// <param name="TableName">Name der Table (ggf. mit as), in dem rechtswert und hochwert existiert</param>
        public string getStatement(string TableName)
        {
            StringBuilder builder = new StringBuilder();

            int t = Toleranz.Value;
            double upper, lower;

            // Each axis adds a condition only when its value is above 0, so both at 0 or below
            // give an empty string. The range is value ± tolerance; for example, Rechtswert
            // 3500000 with tolerance 100 gives "a.Rechtswert >= 3499900 and a.Rechtswert <=
            // 3500100" for TableName a.
            if (Rechtswert.Value > 0)
            {
                double rechtswert = (double)Rechtswert.Value;

                lower = rechtswert - t;
                upper = rechtswert + t;

                // Invariant culture keeps the decimal point a "." in the SQL, whatever the UI
                // culture is.
                builder.Append($"{TableName}.Rechtswert >= {lower.ToString(System.Globalization.CultureInfo.InvariantCulture)} and {TableName}.Rechtswert <= {upper.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
            }

            if (Hochwert.Value > 0)
            {
                // AND joins the two axis conditions only when the first one was written.
                if (builder.Length > 0)
                {
                    builder.Append(" AND ");
                }

                double hochwert = (double)Hochwert.Value;

                lower = hochwert - t;
                upper = hochwert + t;

                builder.Append($"{TableName}.Hochwert >= {lower.ToString(System.Globalization.CultureInfo.InvariantCulture)} and {TableName}.Hochwert <= {upper.ToString(System.Globalization.CultureInfo.InvariantCulture)}");
            }

            return builder.ToString();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public UmkreisObjekt Umkreis
        {
            get
            {
                // The text is parsed with the current culture; an empty box, as after Clear, makes
                // Convert throw FormatException.
                double r = Convert.ToDouble(Rechtswert.Text);
                double h = Convert.ToDouble(Hochwert.Text);
                int t = Convert.ToInt32(Toleranz.Text);

                return new UmkreisObjekt(r, h, t);
            }
            set
            {
                this.Rechtswert.Text = value.Rechtswert;
                this.Hochwert.Text = value.Hochwert;
                this.Toleranz.Text = value.Toleranz;
            }
        }

        /// <summary>
        /// The chained assignment sets all three texts to empty.
        /// </summary>
        public void Clear() => Rechtswert.Text = Hochwert.Text = Toleranz.Text = string.Empty;
    }
}
