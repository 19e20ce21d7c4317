/*
 * Narrows the article combo box to the articles of one billing module. Until SetAbrechnungsmodul
 * is called, the filter matches no ID. That call builds a filter from the module ID, the module's
 * visible, hidden and unlicensed GUID lists and the two display flags, and assigns it.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBComboBoxArtikelstamm : ArtikelCombobox
    {
        private const int OhneLVArtikelCount = 20;

        public IAbrechnungsmodul Modul { get; private set; }

        [DefaultValue(false)]
        public bool ShowOnlyArtikel { get; set; }

        [DefaultValue(false)]
        public bool ShowHiddenArtikel { get; set; }

        public GBComboBoxArtikelstamm()
            :base()
        {
            this.Filter = this.idname + " = -1";
        }

        public override void SetAbrechnungsmodul(int id)
        {
            base.SetAbrechnungsmodul(id);
            this.Modul = Abrechnungsmodul.CreateDBAbrechnungsmodul(this.RechnungsmodulID);

            var builder = new StringBuilder();
            builder.Append("#Rechnungsmodul=");
            builder.Append(id);

            //zeigen wir überhaupt Artikelstammeinträge an?
            if (this.Modul == null || (!this.Modul.ShowArtikel && !this.ShowOnlyArtikel))
            {
                // With no module, or with a module that does not show articles while
                // ShowOnlyArtikel is off, ID = -1 matches no row.
                builder.Append(" AND ID = -1");
            }
            else if (!this.ShowOnlyArtikel && this.Modul.VisibleGuids != null && this.Modul.VisibleGuids.Length > 0)
            {
                // The visible list applies only when ShowOnlyArtikel is off and the list is
                // non-empty. The hidden list is used only when the visible one is not, and
                // ShowHiddenArtikel turns it off.
                AppendVisibleGuids(builder);
            }
            else if (!this.ShowHiddenArtikel && this.Modul.HiddenGuids.Length > 0)
            {
                AppendHiddenGuids(builder);
            }

            // Runs last and always assigns Filter, so the filter is set even when no GUID list
            // applies. Example: id 5, visible 'a','b' and unlicensed 'c' give #Rechnungsmodul=5
            // AND GUID IN('a','b') AND GUID NOT IN('c').
            AppendUnlicensedGuids(builder);
        }

        private void AppendVisibleGuids(StringBuilder builder)
        {
            this.AppendGuidsIn(builder, this.Modul.VisibleGuids);
        }

        private void AppendHiddenGuids(StringBuilder builder)
        {
            this.AppendGuidsNotIn(builder, this.Modul.HiddenGuids);
        }

        private void AppendUnlicensedGuids(StringBuilder builder)
        {
            this.AppendGuidsNotIn(builder, this.Modul != null ? this.Modul.UnlicensedGuids : null);
        }


        /// <summary>
        /// Callers must pass a non-empty list, because the trailing comma is cut by shortening the
        /// builder, which on an empty list would remove the opening parenthesis instead. Single
        /// quotes inside a GUID are doubled.
        /// </summary>
        private void AppendGuidsIn(StringBuilder builder, string[] guids)
        {
            builder.Append(" AND GUID IN(");
            foreach (string g in guids)
            {
                builder.Append(string.Format(@"'{0}',", g.Replace("'", "''")));
            }
            builder.Length = builder.Length - 1;
            builder.Append(")");
        }

        /// <summary>
        /// Adds nothing for a null or empty list but still assigns the accumulated text to Filter.
        /// </summary>
        private void AppendGuidsNotIn(StringBuilder builder, string[] guids)
        {
            if (guids != null && guids.Length > 0)
            {
                builder.Append(" AND GUID NOT IN(");
                foreach (string g in guids)
                {
                    builder.Append(string.Format(@"'{0}',", g.Replace("'", "''")));
                }
                builder.Length = builder.Length - 1;
                builder.Append(")");
            }
            this.Filter = builder.ToString();
        }
    }
}
