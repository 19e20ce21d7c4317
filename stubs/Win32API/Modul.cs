// Stand-in for the maker's licence reader (VELVORA.Win32API.Modul): one module licence, as a licence file grants it.
using System;

namespace VELVORA.Win32API
{
    /// <summary>
    /// One licence of a module, as the licence file grants it.
    /// </summary>
    public class Modul
    {
        internal Modul(string name, string bezeichnung, DateTime lizenzBis, DateTime wartungBis, bool isUnbegrenztZugelassen, bool isHidden)
        {
            Name = name;
            Bezeichnung = bezeichnung;
            LizenzBis = lizenzBis;
            WartungBis = wartungBis;
            IsUnbegrenztZugelassen = isUnbegrenztZugelassen;
            IsHidden = isHidden;
        }

        public string Name { get; }

        public string Bezeichnung { get; }

        /// <summary>
        /// End of a time-limited (demonstration) licence.
        /// </summary>
        public DateTime LizenzBis { get; }

        public DateTime WartungBis { get; }

        /// <summary>
        /// Bought: the licence has no end.
        /// </summary>
        public bool IsUnbegrenztZugelassen { get; }

        /// <summary>
        /// Not shown in the lists of licences.
        /// </summary>
        public bool IsHidden { get; }

        /// <summary>
        /// Days left of a time-limited licence; negative once it has ended.
        /// </summary>
        public int TageZugelassen => (LizenzBis.Date - DateTime.Today).Days;

        public bool IsValid()
        {
            return IsUnbegrenztZugelassen || LizenzBis.Date >= DateTime.Today;
        }
    }
}
