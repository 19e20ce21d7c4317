/*
 * Deletes the rows of GBTagezeile and GBTagestamm in a date range, optionally for one employee
 * only. Delete reads the two pickers and the combo box into the fields bis, ab and mitarbeiter,
 * builds a single parameterised filter, counts the matching rows, asks for confirmation and then
 * deletes from both tables with the same command and parameters. getDeleteMessage reads those
 * fields, so its text reflects whatever Delete last read.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using ML = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTagebücherLöschen : GBControl
	{
		GBLabel label1;
		VELVORA.Core.Forms.GBDateTimePicker dateTimePickerBis;
		GBLabel label2;
		VELVORA.Core.Forms.GBDateTimePicker dateTimePickerVon;
		/// <summary>
		/// Inclusive end day read by Delete; DateTime.MinValue means no end bound.
		/// </summary>
		DateTime bis;
		GBLabel label3;
		GBComboBoxMitarbeiter gbComboBoxMitarbeiter;
		/// <summary>
		/// Inclusive start day read by Delete; DateTime.MinValue means no start bound.
		/// </summary>
		DateTime ab;
        /// <summary>
        /// Employee id from the combo box; a negative value, such as this initial -1, means no
        /// employee filter.
        /// </summary>
        int mitarbeiter = -1;

		public GBTagebücherLöschen()
		{
			InitializeComponent();

			dateTimePickerVon.Value = DateTime.Today.AddDays(1);
			this.deleteable = true;

			// Outside design time the combo box gets an extra item for all employees and
			// preselects the current user's id.
			if (!GEObüroMain.DesignTime)
			{
				gbComboBoxMitarbeiter.EnableAlleItem = true;
				gbComboBoxMitarbeiter.SelectedValue = GEObüroMain.MitarbeiterID;
			}
		}

        #region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTagebücherLöschen));
			this.label1 = new GBLabel();
			this.dateTimePickerBis = new VELVORA.Core.Forms.GBDateTimePicker();
			this.label2 = new GBLabel();
			this.dateTimePickerVon = new VELVORA.Core.Forms.GBDateTimePicker();
			this.label3 = new GBLabel();
			this.gbComboBoxMitarbeiter = new GBComboBoxMitarbeiter();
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
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// gbComboBoxMitarbeiter
			// 
			resources.ApplyResources(this.gbComboBoxMitarbeiter, "gbComboBoxMitarbeiter");
			this.gbComboBoxMitarbeiter.Name = "gbComboBoxMitarbeiter";
			this.gbComboBoxMitarbeiter.DoubleClick += new System.EventHandler(this.OnDoubleClick);
			// 
			// GBTagebücherLöschen
			// 
			this.Controls.Add(this.gbComboBoxMitarbeiter);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.dateTimePickerVon);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.dateTimePickerBis);
			this.Controls.Add(this.label1);
			this.Name = "GBTagebücherLöschen";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
        #endregion

		protected override string GetLöschenMessage()
		{
            this.FindForm().Name = ML.ml_string(1195, "Tagebücher löschen");
            return ML.ml_string(3459,"Warnung: Die gelöschten Stunden fehlen in der Nachkalkulation und Statistik! \nWirklich löschen?");
		}

		protected override string getDeleteMessage()
		{
			string msg;

            string strMitarbeiter = "";
            if (mitarbeiter < 0) //Alle?
            {
                strMitarbeiter = ML.ml_string(4830," aller Mitarbeiter");
            }
            else {
                strMitarbeiter =  ML.ml_string(4831," von ")+ gbComboBoxMitarbeiter.Text;
            }
            // The wording depends on which bounds are set. Before Delete has run, both are
            // MinValue and the message is empty.
            if (bis != DateTime.MinValue && ab == DateTime.MinValue)
            {
                msg = string.Format(ML.ml_string(1914,"Tagebücher") + strMitarbeiter  + ML.ml_string(4832," gelöscht bis einschließlich {0}"), bis.ToShortDateString());
            }
            else if (bis == DateTime.MinValue && ab != DateTime.MinValue)
            {
                msg = string.Format(ML.ml_string(1914, "Tagebücher") + strMitarbeiter + ML.ml_string(4833, " gelöscht ab einschließlich {0}"), ab.ToShortDateString());
            }
            else if (bis != DateTime.MinValue && ab != DateTime.MinValue)
            {
                // {1} takes ab and {0} takes bis, following the argument order bis, ab.
                msg = string.Format(ML.ml_string(1914, "Tagebücher") + strMitarbeiter + ML.ml_string(4834, " gelöscht ab {1}, bis einschließlich {0} "), bis.ToShortDateString(), ab.ToShortDateString());
			}
			else
			{
				msg = string.Empty;
			}

			return msg;
		}

        protected override bool Delete()
        {
            bool rslt = false;

            // With nothing selected, mitarbeiter keeps its previous value.
            if (gbComboBoxMitarbeiter.SelectedValue != null)
            {
                 mitarbeiter = (int)gbComboBoxMitarbeiter.SelectedValue;
            }

            // A picker whose Value is not a DateTime counts as having no bound.
            if (dateTimePickerBis.Value is DateTime)
                bis = (DateTime)dateTimePickerBis.Value;
            else bis = DateTime.MinValue;

            if (dateTimePickerVon.Value is DateTime)
                ab = (DateTime)dateTimePickerVon.Value;
            else ab = DateTime.MinValue;

            if (bis == DateTime.MinValue && ab == DateTime.MinValue)
            {
                ErrorMessage(ML.ml_string(2016,"Zum löschen der Tagebücher ist mindestens ein Datum erforderlich!"));
                return rslt;
            }
  
            string sql, filter;

            int count = 0, countNotInterpreted = 0, countNotBilled = 0, countACount = 0;
            var cmd = GBDB.Instance.CreateCommand("");

            filter = "";

            // bis is made inclusive by comparing against the next midnight: a bis on day D at any
            // hour becomes D+1 at 00:00, so every entry on D matches.
            if (bis != DateTime.MinValue)
            {
                filter += "Datum < ?";
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(bis.Date.AddDays(1)));
            }
            // The parameters are positional, so they must be added in the same order as their ?
            // placeholders: bis, then ab, then mitarbeiter.
            if (ab != DateTime.MinValue)
            {
                if (bis != DateTime.MinValue)
                {
                    if (ab > bis)
                    {
                        ErrorMessage(ML.ml_string(2012,"Das 'von' Datum sollte kleiner sein als das 'bis' Datum!"));
                        return rslt;
                    }
                    filter += " and ";
                }
                filter += "Datum >= ?";
                // Greater-or-equal against the ab day's midnight includes the ab day itself and
                // nothing before it.
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(ab.Date));
            }

            // At least one date condition is always present by now, so the leading " and" joins
            // onto it.
            if (mitarbeiter >= 0)
            {
                filter += " and #Mitarbeiter = ?";
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(mitarbeiter));
            }

            // The same command and parameter list serve every query and delete below, because all
            // of them use the same filter.
            sql = "select count(*) from GBTagezeile where " + filter;
            cmd.CommandText = sql;
            countACount = (int)cmd.ExecuteScalar();

            sql = "select count(*) from GBTagestamm where " + filter;
            cmd.CommandText = sql;
            count = (int)cmd.ExecuteScalar();
            // Stops only when both tables are empty for this filter. Rows in GBTagestamm alone
            // still lead on to deletion.
            if (countACount + count == 0)
            {
                ErrorMessage(ML.ml_string(2553,"Keine Tagebücher im angegebenen Zeitraum gefunden!"));
                return rslt; //Gibs gar nicht.
            }

            bool confirmed = true;
            // The extra checks and warnings apply only when GBTagezeile has matching rows.
            if (countACount > 0)
            {
                rslt = base.Delete();

                cmd.CommandText = "";
                // Counts matching entries dated before the employee's Ausgewertetbis value.
                sql = "select count(*) from GBTagezeile inner join GBMitarbeiter on GBMitarbeiter.id=GBTagezeile.#Mitarbeiter where " + filter + " and GBTagezeile.Datum < GBMitarbeiter.Ausgewertetbis";
                cmd.CommandText = sql;
                countNotInterpreted = (int)cmd.ExecuteScalar();

                cmd.CommandText = "";
                // Counts matching entries that have an #Auftrag but Abgerechnet = 0.
                sql = "select count(*) from GBTagezeile where " + filter + " and Abgerechnet = 0 And #Auftrag is not null";
                cmd.CommandText = sql;
                countNotBilled = (int)cmd.ExecuteScalar();


                if (confirmed)
                    if (countNotBilled > 0 || countNotInterpreted > 0)
                    {
                        confirmed = ConfirmMessage(string.Format(ML.ml_string(3452, "Warnung:\n {0} nicht ausgewertete, {1} nicht abgerechnete von {2} Tageszetteleinträgen gefunden. \nSollen die Tagebücher trotzdem gelöscht werden?"), countNotInterpreted, countNotBilled, countACount));
                    }
            }

            // This final prompt shows only the GBTagezeile count. It is reached even when
            // countACount is 0.
            if (confirmed)
                confirmed = ConfirmMessage(string.Format(ML.ml_string(1693,"sollen wirklich {0} Tageszetteleinträge gelöscht werden?"), countACount)); 
           
            if (confirmed)
            {
                // Both tables are deleted with the same filter, GBTagezeile first and then
                // GBTagestamm.
                string delSql = "delete from GBTagezeile where " + filter;
                cmd.CommandText = delSql;
                cmd.ExecuteNonQuery();

                delSql = "delete from GBTagestamm where " + filter;
                cmd.CommandText = delSql;
                cmd.ExecuteNonQuery();

                rslt = true;
            }

            return rslt;
        }

        /// <summary>
        /// Sends a double-click on the employee combo box to the inherited Combo_Click handler.
        /// </summary>
        private void OnDoubleClick(object sender, EventArgs e)
        {
            this.Combo_Click(sender, e);
        }

    }     
}
