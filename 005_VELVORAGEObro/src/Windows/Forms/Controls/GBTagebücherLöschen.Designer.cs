using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using VELVORA.Core.IO;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
    public class GBTagebücherLöschen : GBObjekt, ITryToLoadAtOpen {
        private GBLabel label1;
        private GBDateTimePicker dateTimePickerBis;
        private GBLabel label2;
        private GBDateTimePicker dateTimePickerVon;
        private DateTime bis;
        private DateTime ab;
        private GBComboBoxMitarbeiter mitarbeiterComboBox;

        public override string Typ {
            get { return "Mitarbeiter"; }
        }

        int mitarbeiter = -1;

        public GBTagebücherLöschen() {
            InitializeComponent();
            dateTimePickerVon.Value = DateTime.Today.AddDays(1);
            deleteable = true;
        }

        public override void SetSelect(SelectEventArgs e) {
        }

        public override void OnAktualisieren() {
        }

        protected override void Requery() {
        }

        protected override void OnCreateControl() {
            base.OnCreateControl();
            mitarbeiterComboBox = (GBComboBoxMitarbeiter)this.FormDetail.NavigatorManager.NavigatorControl;
            mitarbeiterComboBox.SelectedValue = GEObüroMain.MitarbeiterID;

            var mgr = FormDetail.MenuManager;
            mgr.barButtonItemAktualisieren.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            mgr.barButtonItemRückwärts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            mgr.barButtonItemVorwärts.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            mgr.HideGroupIfEmpty();
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTagebücherLöschen));
            this.label1 = new GBLabel();
            this.dateTimePickerBis = new VELVORA.Core.Forms.GBDateTimePicker();
            this.label2 = new GBLabel();
            this.dateTimePickerVon = new VELVORA.Core.Forms.GBDateTimePicker();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dateTimePickerBis
            // 
            resources.ApplyResources(this.dateTimePickerBis, "dateTimePickerBis");
            this.dateTimePickerBis.Name = "dateTimePickerBis";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dateTimePickerVon
            // 
            resources.ApplyResources(this.dateTimePickerVon, "dateTimePickerVon");
            this.dateTimePickerVon.Name = "dateTimePickerVon";
            // 
            // GBTagebücherLöschen
            // 
            this.Controls.Add(this.dateTimePickerVon);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dateTimePickerBis);
            this.Controls.Add(this.label1);
            this.Name = "GBTagebücherLöschen";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        protected override string GetLöschenMessage() {
            FindForm().Name = ml.ml_string(1195, "Tagebücher löschen");
            return ml.ml_string(3459, "Warnung: Die gelöschten Stunden fehlen in der Nachkalkulation und Statistik! \nWirklich löschen?");
        }

        protected override string getDeleteMessage() {
            string s;
            string m = "";
            if (mitarbeiter < 0) {
                m = ml.ml_string(4830, " aller Mitarbeiter");

            } else {
                m = ml.ml_string(4831, " von ") + mitarbeiterComboBox.Text;
            }
            if (bis != DateTime.MinValue && ab == DateTime.MinValue) {
                s = String.Format(ml.ml_string(1914, "Tagebücher") + m + ml.ml_string(4832, " gelöscht bis einschließlich {0}"), bis.ToShortDateString());
            } else if (bis == DateTime.MinValue && ab != DateTime.MinValue) {
                s = String.Format(ml.ml_string(1914, "Tagebücher") + m + ml.ml_string(4833, " gelöscht ab einschließlich {0}"), ab.ToShortDateString());
            } else if (bis != DateTime.MinValue && ab != DateTime.MinValue) {
                s = String.Format(ml.ml_string(1914, "Tagebücher") + m + ml.ml_string(4834, " gelöscht ab {1}, bis einschließlich {0} "), bis.ToShortDateString(), ab.ToShortDateString());
            } else {
                s = String.Empty;
            }
            return s;

        }

        protected override bool Delete() {
            bool result = false;
            if (mitarbeiterComboBox.SelectedValue != null) {
                mitarbeiter = (int)mitarbeiterComboBox.SelectedValue;
            }
            if (dateTimePickerBis.Value is DateTime) {
                bis = (DateTime)dateTimePickerBis.Value;
            } else {
                bis = DateTime.MinValue;
            }
            if (dateTimePickerVon.Value is DateTime) {
                ab = (DateTime)dateTimePickerVon.Value;
            } else {
                ab = DateTime.MinValue;
            }
            if (bis == DateTime.MinValue && ab == DateTime.MinValue) {
                ErrorMessage(ml.ml_string(2016, "Zum löschen der Tagebücher ist mindestens ein Datum erforderlich!"));
                return result;
            }
            string sql;
            string deleteCondition;
            int sumChecked = 0;
            int sumNotChecked = 0;
            int tzeNum = 0;
            int tsNum = 0;
            var cmd = GBDB.Instance.CreateCommand("");
            deleteCondition = "";
            if (bis != DateTime.MinValue) {
                deleteCondition += "Datum < ?";
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(bis.Date.AddDays(1)));
            }
            if (ab != DateTime.MinValue) {
                if (bis != DateTime.MinValue) {
                    if (ab > bis) {
                        ErrorMessage(ml.ml_string(2012, "Das 'von' Datum sollte kleiner sein als das 'bis' Datum!"));
                        return result;
                    }
                    deleteCondition += " and ";
                }
                deleteCondition += "Datum >= ?";
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(ab.Date));
            }
            if (mitarbeiter >= 0) { //Mitarbeiter
                deleteCondition += " and #Mitarbeiter = ?";
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(mitarbeiter));
            }
            sql = "select count(*) from GBTagezeile where " + deleteCondition;
            cmd.CommandText = sql;
            tzeNum = (int)cmd.ExecuteScalar();

            sql = "select count(*) from GBTagestamm where " + deleteCondition;
            cmd.CommandText = sql;
            tsNum = (int)cmd.ExecuteScalar();
            if (tzeNum + tsNum == 0) {
                ErrorMessage(ml.ml_string(2553, "Keine Tagebücher im angegebenen Zeitraum gefunden!"));
                return result;
            }
            bool doChanges = true;
            if (tzeNum > 0) {
                result = base.Delete();
                cmd.CommandText = "";
                sql = "select count(*) from GBTagezeile inner join GBMitarbeiter on GBMitarbeiter.id=GBTagezeile.#Mitarbeiter where " + deleteCondition + " and GBTagezeile.Datum < GBMitarbeiter.Ausgewertetbis";
                cmd.CommandText = sql;
                sumChecked = (int)cmd.ExecuteScalar();
                cmd.CommandText = "";
                sql = "select count(*) from GBTagezeile where " + deleteCondition + " and Abgerechnet = 0 And #Auftrag is not null";
                cmd.CommandText = sql;
                sumNotChecked = (int)cmd.ExecuteScalar();
                if (doChanges) {
                    if (sumNotChecked > 0 || sumChecked > 0) {
                        doChanges = ConfirmMessage(String.Format(ml.ml_string(3452, "Warnung:\n {0} nicht ausgewertete, {1} nicht abgerechnete von {2} Tageszetteleinträgen gefunden. \nSollen die Tagebücher trotzdem gelöscht werden?"), sumChecked, sumNotChecked, tzeNum), true);
                    }
                }
            }
            if (doChanges) {
                doChanges = ConfirmMessage(String.Format(ml.ml_string(1693, "sollen wirklich {0} Tageszetteleinträge gelöscht werden?"), tzeNum), true);
            }
            if (doChanges) {
                sql = "delete from GBTagezeile where " + deleteCondition;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                sql = "delete from GBTagestamm where " + deleteCondition;
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
                result = true;
            }
            return result;
        }

        private void OnDoubleClick(object sender, EventArgs e) {
            Combo_Click(sender, e);
        }
    }
}
