/*
 * Resolves colors against the current DevExpress skin of the default look and feel, and applies
 * them to AppearanceObject instances. When no common skin is available, the plain system color is
 * returned unchanged. The selected style uses the skin's highlight colors and the read-only style
 * uses the skin's ControlDark. The default style takes the fore and back colors of a hidden
 * LookUpEdit, so the colors follow the skin that editor picks up.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using System.Drawing;

namespace VELVORA.Core.Forms
{
    public class AppearanceHelper
    {
        public static Color ReadOnlyBackColor
        {
            get
            {
                return GetSystemColor(SystemColors.ControlDark);
            }
        }

        public static Color HighlightedForeColor
        {
            get { return GetSystemColor(SystemColors.HighlightText); }
        }

        public static Color HighlightedBackColor
        {
            get { return GetSystemColor(SystemColors.Highlight); }
        }

        /// <summary>
        /// The color passed in is skin-translated when a skin exists and returned as is otherwise.
        /// </summary>
        public static Color GetSystemColor(Color color)
        {
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            if (skin != null)
                return skin.TranslateColor(color);

            return color;
        }

        static readonly Color defaultDisabledColor = SystemColors.GrayText;

        public static Color GetDisabledColor()
        {
            Skin skin = CommonSkins.GetSkin(UserLookAndFeel.Default);
            // With a skin, the disabled color comes from the skin's DisabledText entry; without
            // one, GrayText is used.
            if (skin != null)
                return skin.Colors[CommonColors.DisabledText];
            return defaultDisabledColor;
        }

        /// <summary>
        /// Only an exact match with the skin-translated ControlDark counts as read-only. A color
        /// set under a different skin, or any other shade, is not recognised.
        /// </summary>
        public static bool IsReadOnlyColor(Color backColor)
        {
            return backColor == ReadOnlyBackColor;
        }

        public static void SetSelectedColor(AppearanceObject appearance)
        {
            appearance.ForeColor = HighlightedForeColor;
            appearance.BackColor = HighlightedBackColor;
            // Both back colors get the same value, so a gradient fill draws as one solid color.
            appearance.BackColor2 = HighlightedBackColor;
        }

        /// <summary>
        /// A single editor that is never shown, created once for the type. Its ForeColor and
        /// BackColor serve as the skin's default editor colors.
        /// </summary>
        private static readonly LookUpEdit controlForDefaultAppearance = new LookUpEdit();

        private static Color SkinForeColor { get { return controlForDefaultAppearance.ForeColor; } }
        private static Color SkinBackColor { get { return controlForDefaultAppearance.BackColor; } }
        private static Color SkinBackColor2 { get { return controlForDefaultAppearance.BackColor; } }

        public static void SetReadOnlyColor(AppearanceObject appearance)
        {
            appearance.ForeColor = SkinForeColor;
            appearance.BackColor = ReadOnlyBackColor;
            appearance.BackColor2 = ReadOnlyBackColor;
        }

        public static void SetDefaultColor(AppearanceObject appearance)
        {
            SetDefaultForeColor(appearance);
            SetDefaultBackColor(appearance);
        }

        public static void SetDefaultBackColor(AppearanceObject appearance)
        {
            appearance.BackColor = SkinBackColor;
            appearance.BackColor2 = SkinBackColor2;
        }

        public static void SetDefaultForeColor(AppearanceObject appearance)
        {
            appearance.ForeColor = SkinForeColor;
        }
    }
}
