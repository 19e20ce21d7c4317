/*
 * Path value that stores any non-empty path with a trailing backslash, and compares, hashes and
 * sorts by that text.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace VELVORA.GEObüro
{
    [Serializable]
    public class PfadInfo : IComparable
    {
        [Editor(typeof(FolderNameEditor), typeof(UITypeEditor))]
        public virtual string Pfad
        {
            get
            {
                return pfad;
            }
            set
            {
                pfad = value;
                // For example, "C:\Daten" becomes "C:\Daten\", while "" stays empty.
                if (pfad.Length > 0 && pfad[pfad.Length - 1] != '\\')
                {
                    pfad += "\\";
                }
            }
        }

        private string pfad = "";

        public PfadInfo(string pfad)
        {
            Pfad = pfad;
        }

        /// <summary>
        /// Compares with the other object's ToString, so a PfadInfo also equals a plain string
        /// holding the same path; the comparison is ordinal and case-sensitive.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Pfad.Equals(obj.ToString());
        }

        public override int GetHashCode()
        {
            return Pfad.GetHashCode();
        }

        public int CompareTo(object obj)
        {
            return Pfad.CompareTo(obj.ToString());
        }

        public override string ToString()
        {
            return Pfad;
        }
    }
}
