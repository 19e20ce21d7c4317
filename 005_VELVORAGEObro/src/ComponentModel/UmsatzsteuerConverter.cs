/*
 * Turns tax enum values into percentage texts, both for display and for matching typed input.
 * UmsatzsteuerConverter gets the rate through AbrechnungsartBerechnung. It uses the UstAbrechnung
 * from BerechnungsInfo when that is set and either UseBerechnungsInfo or the
 * GBAbrechnungsmoduleAktiv callback says so, and UstAbrechnung.neu otherwise; the two cases are
 * also formatted differently. UstSatzConverter shows the normal and reduced rates from
 * GEObüroMain.GBEinstellungen.
 */
using System;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Windows.Forms;
using Enums = VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;

namespace VELVORA.GEObüro.ComponentModel
{
    public class UmsatzsteuerConverter : GenericEnumConverter
    {
        /// <summary>
        /// Static and shared by every instance. It is read on each conversion, together with
        /// GBAbrechnungsmoduleAktiv, so changing either affects all later texts.
        /// </summary>
        public static bool UseBerechnungsInfo;
        public static Func<bool> GBAbrechnungsmoduleAktiv;

        public UmsatzsteuerConverter(Type poEnumType)
            : base(poEnumType) { }

        private bool UseBerechnungsInfoForUstAbrechnung()
        {
            // Without BerechnungsInfo, the module's rate set is never used whatever the two
            // switches say; a missing callback counts as false.
            if (AbrechnungsartBerechnung.BerechnungsInfo == null)
                return false;
            if (UseBerechnungsInfo)
                return true;
            return GBAbrechnungsmoduleAktiv?.Invoke() ?? false;
        }

        protected override string EnumToString(object poSource)
        {
            Umsatzsteuer ust = (Umsatzsteuer)poSource;
            // Keine yields an empty text, and no rate is looked up.
            if (!IsDefined(ust))
                return string.Empty;

            bool useBerechnungsInfo = UseBerechnungsInfoForUstAbrechnung();
            float ustSatz = GetUstSatz(ust, useBerechnungsInfo);
            if (useBerechnungsInfo)
                return FormatFürAbrechnungsmodule(ustSatz);
            return FormatFürSonstige(ust, ustSatz);
        }

        private bool IsDefined(Umsatzsteuer umsatzsteuer)
        {
            return umsatzsteuer != Umsatzsteuer.Keine;
        }

        private float GetUstSatz(Umsatzsteuer ust, bool useBerechnungsInfoForUstAbrechnung)
        {
            UstAbrechnung ustAbrechnung = GetUstAbrechnung(useBerechnungsInfoForUstAbrechnung);
            return AbrechnungsartBerechnung.GetSteuersatz(ust, ustAbrechnung);
        }

        private UstAbrechnung GetUstAbrechnung(bool useBerechnungsInfoForUstAbrechnung)
        {
            if (!useBerechnungsInfoForUstAbrechnung)
                return UstAbrechnung.neu;
            return AbrechnungsartBerechnung.BerechnungsInfo.UstAbrechnung_;
        }

        private string FormatFürSonstige(Umsatzsteuer ust, float ustSatz)
        {
            // Trailing zeros are dropped, so 19 gives "19%" and 7.5 gives "7.5%" with a point as
            // the decimal separator; Frei also appends the tax-free note.
            string text = ustSatz.ToString("0.##") + "%";
            if (ust == Umsatzsteuer.Frei)
                text += " (USt.-frei)";
            return text;
        }

        private string FormatFürAbrechnungsmodule(float ustSatz)
        {
            // Always two decimals followed by a space, so 19 gives "19.00 %" with a point as the
            // decimal separator.
            return ustSatz.ToString("0.00") + " %";
        }

        /// <summary>
        /// Hands the base comparison the display text of value instead of the value itself, so
        /// psSource is compared with the text the user sees.
        /// </summary>
        protected override bool IsEnumSource(string psSource, object value)
        {
            string text = EnumToString(value);
            return base.IsEnumSource(psSource, text);
        }
    }

    public class UstSatzConverter : GenericEnumConverter
    {
        /// <summary>
        /// The normal rate comes first and the reduced rate follows in parentheses; for 19 and 7
        /// this gives "19.00% (7.00%)" with a point as the decimal separator.
        /// </summary>
        private const string format = "{0}% ({1}%)";

        public UstSatzConverter(Type poEnumType)
            : base(poEnumType) { }

        public static string UmsatzsteuerSatz
        {
            get
            {
                return string.Format(format,
                    GEObüroMain.GBEinstellungen.Umsatzsteuer.ToString("0.00"),
                    GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigt.ToString("0.00"));
            }
        }

        public static string UmsatzsteuerSatzAlt
        {
            get { return GetUmsatzsteuerSatzAlt(); }
        }

        protected override string EnumToString(object poSource)
        {
            // Only neu shows the current rates; every other value shows the old ones.
            if ((Enums.UstSatz)poSource == Enums.UstSatz.neu)
                return UmsatzsteuerSatz;
            return UmsatzsteuerSatzAlt;
        }

        private static string GetUmsatzsteuerSatzAlt()
        {
            float ust = GetValueGreater0(GEObüroMain.GBEinstellungen.UmsatzsteuerAlt, GEObüroMain.GBEinstellungen.UmsatzsteuerAltCache);
            float ustErmäßigt = GetValueGreater0(GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigtAlt, GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigtAltCache);
            return string.Format(format, ust.ToString("0.00"), ustErmäßigt.ToString("0.00"));
        }

        /// <summary>
        /// The configured old rate is used only when it is above zero; zero or a negative value
        /// falls back to the cached one. For example, UmsatzsteuerAlt 0 and UmsatzsteuerAltCache 16
        /// give 16.
        /// </summary>
        private static float GetValueGreater0(float value1, float value2)
        {
            if (value1 > 0f)
                return value1;
            return value2;
        }
    }
}
