/*
 * Writes a rights group's settings as a report. It first builds a two-column table of every
 * non-array public property of the current configuration, then adds the excluded search objects,
 * then writes a table with one row of seven permission checkboxes per dialog access right.
 * Everything is read from the view model's CurrentRechtekonfiguration, and nothing is written when
 * none is selected.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Rechtegruppe.BL;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Rechtegruppe
{
    public class RechtegruppeReport : VELVORA.GEObüro.Reports.IReport
    {
        readonly RechtegruppeViewModel viewModel;
        public RechtegruppeReport(RechtegruppeViewModel viewModel)
        {
            this.viewModel = viewModel;
		}

		#region IReport Member

		public bool WriteReport(VELVORA.GEObüro.Reports.ReportWriter rp)
		{
			if (viewModel.CurrentRechtekonfiguration == null)
			{
				return false;
			}
            GBCheckBox cb = new GBCheckBox();
            rp.OpenTag("table");
            // Reflects over the runtime type's public properties, so inherited ones appear too.
            // Arrays are skipped and Zugriffsrechte is a field rather than a property, so both are
            // reported separately below.
            foreach (PropertyInfo pi in viewModel.CurrentRechtekonfiguration.GetType().GetProperties())
			{
                if (!pi.PropertyType.IsArray)
                {
                    object value= pi.GetValue(viewModel.CurrentRechtekonfiguration, null);
                    // Null values are skipped, which always drops Nur_eigene_Firma because its
                    // getter returns null.
                    if (value != null)
                    {
                        // A boxed false becomes " - ", while true and all other values pass
                        // through unchanged.
                        if (value.Equals(false)) value = " - ";
                        // Builds a fallback label, e.g. Keine_Rechnungen becomes "Keine
                        // Rechnungen", which is replaced when a DisplayNameAttribute is found.
                        string name = pi.Name.Replace('_', ' ');
                        object[] atts = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                        if (atts.Length > 0)
                        {//if we have attributes, we use display name of the first
                            name = ((DisplayNameAttribute)atts[0]).DisplayName;
                        }
                        rp.WritePaar(name + ":", value);
                    }
                }
			}

			// Ausgeschlossene Suchobjekte
			string s = string.Empty;
			foreach (var suchobjekt in viewModel.CurrentRechtekonfiguration.Ausgeschlossene_Suchobjekte)
			{
				// Each entry is followed by a space, so the text keeps a trailing space; an empty
				// list writes an empty value.
				s += suchobjekt.ToString() + " ";
			}
			rp.WritePaar(ml.ml_string(2439, "Ausgeschlossene Suchobjekte"), s);

			rp.CloseTag();
			rp.WriteSubTitel(ml.ml_string(2440, "Dialog-Zugriffsrechte"));
            rp.OpenTag("table");
            rp.OpenTag("tr");
            rp.Tag("th", ml.ml_string(1768, "Dialog"));
            rp.Tag("th", ml.ml_string(1769, "Aufrufen"));
            rp.Tag("th", ml.ml_string(204, "Neu"));
            rp.Tag("th", ml.ml_string(1, "Speichern"));
            rp.Tag("th", ml.ml_string(108, "Löschen"));
            rp.Tag("th", ml.ml_string(105, "Ansicht"));
            rp.Tag("th", ml.ml_string(1154, "Drucken"));
            rp.Tag("th", ml.ml_string(1167, "Verschmelzen"));
            rp.CloseTag();

            foreach (var doz in viewModel.CurrentRechtekonfiguration.Zugriffsrechte)
            {
                rp.OpenTag("tr");
				// Entries without a ClassName are written as category rows instead of a name cell,
				// but they still get the seven checkbox cells.
				if (doz.ClassName == null)
				{
					rp.WriteTableCategory(doz.Name);
				}
				else
				{
					rp.Tag("td", doz.Name);
				}
				// A single checkbox is reused, and its Checked state is set right before each
				// Write. The order of these calls must stay aligned with the header columns.
				cb.Checked = writeRecht(doz.Aufrufen);
				rp.Write(cb,true);
				cb.Checked = writeRecht(doz.Neu);
				rp.Write(cb, true);
				cb.Checked = writeRecht(doz.Speichern);
				rp.Write(cb, true);
				cb.Checked = writeRecht(doz.Löschen);
				rp.Write(cb, true);
				cb.Checked = writeRecht(doz.Ansicht);
				rp.Write(cb, true);
				cb.Checked = writeRecht(doz.Drucken);
				rp.Write(cb, true);
				cb.Checked = writeRecht(doz.Verschmelzen);
				rp.Write(cb, true);
				rp.CloseTag();
            }
            rp.CloseTag();
			return true;
            
		}
		#endregion

		/// <summary>
		/// A missing rights object, or one that is not allowed, renders as unchecked.
		/// </summary>
		bool writeRecht(VELVORA.Core.Contracts.IRechteObjekt obj)
		{
			return (obj!=null && obj.Erlaubt==true);
		}

		
    }
}
