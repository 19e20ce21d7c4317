/*
 * Provides the editable grid of trip participants. It adapts column styles per column and
 * validates rows before saving: expense amount and expense type must be filled together,
 * unpaved-road kilometres may not exceed private kilometres, and at most one driver is allowed.
 * Before each new selection it clears loaded rows. Rows added later get the trip id through
 * SetDienstreiseID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTeilnehmerliste : GBBasisListe
    {
        public GBTeilnehmerliste()
        {
            ((CustomDataGrid)DataGrid).AllowNew = true;
            ((CustomDataGrid)DataGrid).AllowDelete = true;
            HiddenColumns = new String[] { "#Dienstreise" };
        }

        protected override CustomDataGridColumnStyle CreateColumnStyle(DataColumn c, CustomDataGridColumnStyle cs)
        {
            cs = base.CreateColumnStyle(c, cs);
            switch (c.ColumnName)
            {
                case "#Dienstreise":
                    // The trip id may stay empty so new rows can be entered before
                    // SetDienstreiseID stamps it.
                    c.AllowDBNull = true;
                    break;
                case "#BeginnEndeOrt#BeginnOrt":
                case "#BeginnEndeOrt#EndeOrt":
                    c.DefaultValue = 1;
                    break;
                case "#Mitarbeiter":
                    ((DataGridComboBoxColumn)cs).HinterenTeilDrucken = DataGridComboBoxColumn.Druckausgabe.NurHinteren;
                    break;
                case "Beginn":
                case "Ende":
                    // The base style is discarded and replaced by a time column, so its header has
                    // to be set again here.
                    cs = new DataGridTimeFromFloatColumn();
                    cs.HeaderText = c.ColumnName;
                    break;
            }
            return cs;
        }

        public override bool CheckAll()
        {
            // True means failure; the row checks run only after the base checks pass.
            bool error = base.CheckAll();
            int fahrer = 0;
            if (!error)
            {
                // Walks the grid's current list view, stopping at the first row with an error, so
                // only the first problem is reported.
                foreach (DataRowView dv in ((CustomDataGrid)Grid).CurrencyManager.List)
                {
                    if (dv["Fahrer"].Equals(true))
                    {
                        fahrer++;
                    }
                    if ((!dv["Auslagen"].Equals(System.DBNull.Value)) && (dv["#Auslagenart"].Equals(System.DBNull.Value)))
                    {
                        ErrorMessage("Auslagenart nicht angegeben");
                        error = true;
                    }
                    if ((dv["Auslagen"].Equals(System.DBNull.Value)) && (!dv["#Auslagenart"].Equals(System.DBNull.Value)))
                    {
                        ErrorMessage("Auslagen nicht angegeben");
                        error = true;
                    }
                    if (IsKmPrivatGreatherThanKmUnbefestigteStraßen(dv))
                    {
                        ErrorMessage("Die Strecke 'unbefestigten Sraßen' darf nicht die der 'Privaten' übersteigen");
                        error = true;
                    }
                    if (error)
                    {
                        break;
                    }
                }
            }
            // The driver count is checked only after all rows pass: two rows with Fahrer set to
            // true give an error.
            if (!error && fahrer > 1)
            {
                error = true;
                ErrorMessage("mehrere Fahrer sind nicht erlaubt");
            }
            return error;
        }

        /// <summary>
        /// Returns true when unpaved-road kilometres exceed private kilometres, for example 40
        /// against 30. If either value is not a boxed int, such as DBNull, the check passes.
        /// </summary>
        private bool IsKmPrivatGreatherThanKmUnbefestigteStraßen(DataRowView dv)
        {
            object valueKmPrivat = dv["km_privat"];
            if (valueKmPrivat is int)
            {
                int km_privat = (int)valueKmPrivat;
                object valueKmUnbefestigteStraße = dv["km_unbefestigte_Straßen"];
                if (valueKmUnbefestigteStraße is int)
                {
                    int km_Unbefestigte_Straße = (int)valueKmUnbefestigteStraße;
                    return km_Unbefestigte_Straße > km_privat;
                }
                else
                    return false;
            }
            else
                return false;
        }


        public override void SetSelect(SelectEventArgs e)
        {
            if (ds != null)
            {
                // Old rows are removed before the base loads the new selection.
                ds.Tables[0].Rows.Clear();
            }
            base.SetSelect(e);
        }

        public void SetDienstreiseID(Object id)
        {
            if (DataSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow dr in DataSet.Tables[0].Rows)
                {
                    // Only rows added since the last load get the id; loaded rows keep theirs.
                    if (dr.RowState == DataRowState.Added)
                    {
                        dr["#Dienstreise"] = id;
                    }
                }
            }
        }
    }
}
