using System;
using VELVORA.Core.Contracts.Phone;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Phone
{
    /// <summary>
    /// The dialling settings for phone calls (ICallerParameter), read anew on each access: the
    /// internal-number length and the two TAPI switches come from GEObüroMain.GBEinstellungen, the
    /// outside-line codes and the area code from the Windows telephony location (Tapi).
    /// The callers (context menus, picture edit) name it GEObüro.Phone.CallerParameter; no part
    /// held the class, so it lives beside the settings it reads.
    /// </summary>
    public class CallerParameter : ICallerParameter
    {
        /// <summary>
        /// Numbers up to this many digits are internal; no outside-line code is put in front.
        /// </summary>
        public int TelefonIntern => GEObüroMain.GBEinstellungen.TelefonIntern;

        public string FernAmtskennziffer => Tapi.FernAmtskennziffer;

        public string OrtsAmtskennziffer => Tapi.OrtsAmtskennziffer;

        public bool ReplaceAmt => GEObüroMain.GBEinstellungen.ReplaceAmt;

        public bool AddOrtsKennziffer => GEObüroMain.GBEinstellungen.AddOrtsKennziffer;

        /// <summary>
        /// The area code of the current telephony location. Where tapi32.dll is missing (outside
        /// Windows) there is no location, and the area code is empty.
        /// </summary>
        public string Ortskennzahl
        {
            get
            {
                try
                {
                    return Tapi.Ortskennzahl;
                }
                catch (DllNotFoundException)
                {
                    return string.Empty;
                }
                catch (EntryPointNotFoundException)
                {
                    return string.Empty;
                }
            }
        }
    }
}
