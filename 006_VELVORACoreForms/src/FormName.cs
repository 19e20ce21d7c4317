/*
 * Keeps window names unique by appending a '#' marker and a number taken from one static counter
 * shared by all forms, and recovers the base name by cutting at the first '#'.
 * TryMakeFormNameUnique renames a form and keeps its old name in Tag. SetFormIndex feeds existing
 * suffixes back into the counter so later numbers don't repeat them.
 */
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class FormName
    {
        /// <summary>
        /// Highest suffix handed out or seen so far; AddIndexMarker increments it before use.
        /// </summary>
        private static int formIndex;

        public static void SetFormIndex(Form form)
        {
            SetFormIndex(form.Name);
        }

        public static void SetFormIndex(string formName)
        {
            var index = IndexOfMarker(formName);
            SetFormIndex(formName, index);
        }

        private static void SetFormIndex(string formName, int index)
        {
            if (index == -1)
                return;

            int? suffixIndex = GetSuffixIndexNumber(formName, index);

            // A suffix that isn't a number gives null, and the lifted comparison with null is
            // false, so the counter stays; 'Main#7' raises a counter of 5 to 7.
            if (suffixIndex > formIndex)
                formIndex = suffixIndex.Value;
        }

        public static string IdentName(Form form)
        {
            var index = IndexOfMarker(form);
            var name = form.Name;
            if (index == -1)
                return name;

            // Cuts at the first '#', so 'Orders#12' gives 'Orders'.
            return name.Substring(0, index);
        }

        public static string IdentName(string formName)
        {
            var index = IndexOfMarker(formName);
            var name = formName;
            if (index == -1)
                return name;

            return name.Substring(0, index);
        }

        public static bool IsName(Form form, string name)
        {
            return form != null && (form.Name == name || IdentName(form) == name);
        }
        public static void SetIndexForSettings()
        {
            // The next generated suffix will then be 10001.
            formIndex = 10000;
        }

        /// <returns>true, if the form name carries a numeric suffix afterwards.</returns>
        public static bool TryMakeFormNameUnique(Form form)
        {
            if (form == null)
                return false;

            // Tag holds the base name after a rename, so a form renamed earlier by this method,
            // whose Name 'X#1' no longer equals its Tag 'X', returns false here.
            if (form.Tag != null && !form.Name.Equals(form.Tag))
                return false;

            if (ExistIndexMarker(form))
                return true;

            string tempName = form.Name;

            form.Tag = tempName;
            form.Name = AddIndexMarker(tempName);
            return true;
        }

        private static string AddIndexMarker(string name)
        {
            formIndex++;
            return name + "#" + formIndex;
        }

        public static int IndexOfMarker(Form form)
        {
            return IndexOfMarker(form.Name);
        }
        public static int IndexOfMarker(string name)
        {
            return name.IndexOf("#");
        }

        public static bool ExistIndexMarker(Form form)
        {
            return ExistIndexMarker(form.Name);
        }

        public static bool ExistIndexMarker(string name)
        {
            var index = IndexOfMarker(name);

            // Only the text after the first '#' counts: 'A#B#3' has suffix 'B#3', which doesn't
            // parse, so it has no marker.
            return IsSuffixANumber(name, index);
        }

        private static bool IsSuffixANumber(string name, int index)
        {
            if (index == -1)
                return false;


            if (int.TryParse(GetSuffixIndexNumberText(name, index), out int i))
                return true;

            return false;
        }

        private static string GetSuffixIndexNumberText( string name, int index )
        {
            return name.Substring(index + 1);
        }

        private static int? GetSuffixIndexNumber(string name, int index)
        {
            if (int.TryParse(GetSuffixIndexNumberText(name, index), out int i))
                return i;

            return null;
        }
    }
}
