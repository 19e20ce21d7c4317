/*
 * Configures the order lookup. It attaches the given AuftragFilter, hides three key columns and
 * maps the color codes computed by the order query to row colors.
 */
using System.Collections.Generic;
using System.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Filter;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class GBAuftragLookUpEditConfigurator : ColoredLookUpEditConfigurator
    {
        public GBAuftragLookUpEditConfigurator(AuftragFilter filter)
        {
            FindFilter = filter;
            HiddenFields.AddRange(new string[]
            {
                "#FIRMA",
                "#MITARBEITER#VERANTWORTLICH",
                "#PROJEKT",
            });
        }

        protected override Color? GetTextColor(int farbId)
        {
            switch ((TextFarbe)farbId)
            {
                case TextFarbe.Archiviert:
                    return Color.Blue;

                case TextFarbe.Unterauftrag:
                    return Color.Red;


                case TextFarbe.ArchivierterUnterauftrag:
                    return Color.Purple;
            }

            return null;
        }

        /// <summary>
        /// The integer values 0 to 3 are inlined into the SQL of AuftragLoaderQuery, so reordering
        /// members changes which color each row gets.
        /// </summary>
        public enum TextFarbe
        {
            Stammauftrag,
            Unterauftrag,
            Archiviert,
            ArchivierterUnterauftrag
        }
    }
}
