/*
 * Fills in the computed per-diem and travel-cost columns of a travel DataTable in place. Calculate
 * runs three passes in a fixed order: passenger rows are blanked, per-diem values are computed,
 * then travel costs are computed by a calculator chosen from each row's Version. The Tagegeld and
 * Fahrtkosten columns are writable only during their pass and are read-only afterwards. Town
 * lookups for an employee's office and home are reused across consecutive rows with the same
 * employee and addresses.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Data.Extensions;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    public class ReisekostenCalculator
    {
		/// <summary>
		/// The order matters. Blanking sets #Mitarbeiter, Beginn and Ende of passenger rows to
		/// DBNull, so the per-diem pass skips their date and tariff step. It also blanks km_privat
		/// and resets Fahrer to false, so their travel cost comes from the kept km_Mitfahrer.
		/// </summary>
		public void Calculate(DataTable table)
		{
            PrepareMitfahrerRows(table);
            CalculateTagegeld(table);
            CalculateFahrtkosten(table);
		}

        /// <summary>
        /// A row counts as a passenger row when #Mitarbeiter#Mitfahrer holds an int. Every column
        /// outside the kept list is reset: cells currently holding a bool become false, and all
        /// others become DBNull.
        /// </summary>
        private void PrepareMitfahrerRows(DataTable table)
        {
            foreach (DataRow dr in table.Rows)
            {
                if (dr["#Mitarbeiter#Mitfahrer"] is int)
                {
                    foreach (DataColumn col in table.Columns)
                    {
                        string columnName = col.ColumnName;
                        if (columnName != "#Mitarbeiter#Mitfahrer"
                            && columnName != "km_Mitfahrer"
                            && columnName != "_faktor"
                            && columnName != "_privat"
                            && columnName != "_haushaltsstelle"
                            && columnName != "_Bemerkung"
                            && columnName != "#Reiseart"
                            && columnName != "Version")
                        {
                            bool readOnly = col.ReadOnly;
                            // Read-only is lifted for the write and then restored, so computed
                            // columns such as Tagegeld can be cleared too.
                            col.ReadOnly = false;
                            dr[col] = dr[col] is bool ? false : (Object)DBNull.Value;
                            col.ReadOnly = readOnly;
                        }
                    }
                }
            }
        }

        private void CalculateTagegeld(DataTable table)
        {
            // All five columns are added together, so once Tagegeld exists the other four are
            // taken as present.
            if (!table.Columns.Contains("Tagegeld"))
            {
                table.Columns.Add("Tagegeld", typeof(decimal));
                table.Columns.Add("Abfahrt", typeof(DateTime));
                table.Columns.Add("Rückkehr", typeof(DateTime));
                table.Columns.Add("TGsteuerfrei", typeof(decimal));
                table.Columns.Add("TGsteuerpflichtig", typeof(decimal));
            }

            table.Columns["Tagegeld"].ReadOnly = false;

            // Company and home-town lookups are cached per employee and repeated only when
            // #Mitarbeiter, _dienstadr or _wohnadr changes between rows.
            object lastMitarbeiterID = null;
            object lastDienstadr = null;
            object lastWohnadr = null;
            string ortDerWohnadresse = String.Empty;
            string ortDerDienstadresse = String.Empty;

            foreach (DataRow dr in table.Rows)
            {
                // Rows lacking employee, Beginn or Ende skip the dates and the tariff, but still
                // get Tagegeld from whatever TG values they already hold.
                bool mitarbeiterValid = dr["#Mitarbeiter"] is DBNull == false;
                bool beginnValid = dr["Beginn"] is DBNull == false;
                bool endeValid = dr["Ende"] is DBNull == false;
                
                if (mitarbeiterValid && beginnValid && endeValid)
                {
                    // The first valid row always triggers a lookup, because a cell value never
                    // equals the initial null.
                    if (!dr["#Mitarbeiter"].Equals(lastMitarbeiterID)
                        || !dr["_dienstadr"].Equals(lastDienstadr)
                        || !dr["_wohnadr"].Equals(lastWohnadr))
                    {
                        // The company comes from the employee unless _dienstadr holds an int,
                        // which then replaces it.
                        int firma = DienstreiseRepository.GetFirmaId(dr.GetValue<int>("#Mitarbeiter"));
                        if (dr["_dienstadr"] is int)
                            firma = (int)dr["_dienstadr"];

                        ortDerDienstadresse = DienstreiseRepository.GetOrt(firma);

                        // The reset keeps a row without a home address from inheriting the
                        // previous employee's home town.
                        ortDerWohnadresse = String.Empty;
                        if (dr["_wohnadr"] is int wohnadr)
                            ortDerWohnadresse = DienstreiseRepository.GetOrt(wohnadr);

                        lastMitarbeiterID = dr["#Mitarbeiter"];
                        lastDienstadr = dr["_dienstadr"];
                        lastWohnadr = dr["_wohnadr"];
                    }

                    DateTime datum = (DateTime)dr["Dienstreise#Datum"];
                    
                    // Beginn and Ende are numbers split into hours and minutes by the time box
                    // helpers. Abfahrt and Rückkehr are those times added to Dienstreise#Datum.
                    int hour = GBTimeTextBox.ConvertFloat2Stunden((float)Convert.ToDouble(dr["Beginn"]));
                    int minute = GBTimeTextBox.ConvertFloat2Minuten((float)Convert.ToDouble(dr["Beginn"]));
                    dr["Abfahrt"] = datum.AddHours(hour).AddMinutes(minute);
                    
                    hour = GBTimeTextBox.ConvertFloat2Stunden((float)Convert.ToDouble(dr["Ende"]));
                    minute = GBTimeTextBox.ConvertFloat2Minuten((float)Convert.ToDouble(dr["Ende"]));
                    dr["Rückkehr"] = datum.AddHours(hour).AddMinutes(minute);

                    string formel = GetTagegeldTarifFormel(dr);
                    TagestammListe.SetTagegeld((int)dr["#Mitarbeiter"], dr, formel);
                }

                // The factor stays 1 unless _Gemeinde is non-empty and occurs in the cached office
                // or home town. IndexOf is a case-sensitive substring test, so a name that is part
                // of a longer town name also matches.
                double klassenFaktor = 1.0;
                string gemeinde = dr["_Gemeinde"].ToString();
                if (gemeinde.Length > 0)
                {
                    if (ortDerDienstadresse.IndexOf(gemeinde) >= 0 || ortDerWohnadresse.IndexOf(gemeinde) >= 0)
                    {
                        // Reduziertes Tagegeld
                        klassenFaktor = DienstreiseConfiguration.GetReduktionsfaktorTagegeld(GetDienstreiseVersion(dr));
                    }
                }

                // A DBNull per-diem part counts as 0.
                decimal steuerfrei = dr["TGsteuerfrei"] is DBNull ? 0 : (decimal)dr["TGsteuerfrei"];
                decimal steuerpflichtig = dr["TGsteuerpflichtig"] is DBNull ? 0 : (decimal)dr["TGsteuerpflichtig"];

                // Example: 20 tax-free plus 8 taxable, with _faktor 1 and a reduction factor of
                // 0.5, gives 14. A DBNull _faktor sets Tagegeld to 0.
                dr["Tagegeld"] = dr["_faktor"] is DBNull ?
                    0 :
                    (steuerfrei + steuerpflichtig) * (decimal)(float)dr["_faktor"] * (decimal)klassenFaktor;
            }
            table.Columns["Tagegeld"].ReadOnly = true;
        }

        private void CalculateFahrtkosten(DataTable table)
        {
            // Unlike the Tagegeld columns, Fahrtkosten is not created here, so the table must
            // already contain it.
            table.Columns["Fahrtkosten"].ReadOnly = false;
            var fahrtkostenCalculators = CreateFahrtkostenCalculatorsDictionary();
            foreach (DataRow dr in table.Rows)
            {
                // Only private trips by a driver or a passenger are costed; all other rows keep
                // their current Fahrtkosten value.
                if (true.Equals(dr["_privat"]))
                {
                    if (true.Equals(dr["Fahrer"]) || dr["#Mitarbeiter#Mitfahrer"] is int)
                    {
                        DienstreiseVersion dienstreiseVersion = GetDienstreiseVersion(dr);
                        // The dictionary indexer throws KeyNotFoundException for any Version other
                        // than the two registered keys.
                        IFahrtkostenCalculator c = fahrtkostenCalculators[dienstreiseVersion];
                        dr["Fahrtkosten"] = c.GetFahrtkosten(dr);
                    }
                }
            }
            table.Columns["Fahrtkosten"].ReadOnly = true;
        }

        /// <summary>
        /// The dictionary is built on each call, so each calculation uses the settings objects
        /// current at that moment.
        /// </summary>
        private static Dictionary<DienstreiseVersion, IFahrtkostenCalculator> CreateFahrtkostenCalculatorsDictionary()
        {
            return new Dictionary<DienstreiseVersion, IFahrtkostenCalculator>
            {
                { DienstreiseVersion.Before2022, new FahrtkostenCalculator2013(GEObüroMain.GBEinstellungen.DienstreiseBefore2022) },
                { DienstreiseVersion.From2022, new FahrtkostenCalculator2022(GEObüroMain.GBEinstellungen.DienstreiseFrom2022) }
            };
        }

        private string GetTagegeldTarifFormel(DataRow dr)
        {
            var version = GetDienstreiseVersion(dr);
            return DienstreiseConfiguration.GetTagegeldtarifFormel(version);
        }

        private DienstreiseVersion GetDienstreiseVersion(DataRow dr)
        {
            // The cast needs Version to hold a boxed DienstreiseVersion or its underlying integer;
            // DBNull throws.
            return (DienstreiseVersion)dr["Version"];
        }
	}
}
