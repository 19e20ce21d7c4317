/*
 * Describes print templates as name and file path pairs, plus a typed collection of them for
 * settings editing.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms.Design;
using VELVORA.Core;
using VELVORA.GEObüro.Collections;

namespace VELVORA.GEObüro.Schriftverkehr
{
    public class SchriftverkehrsVorlage
    {
        private string name;

        public string Name
        {
            get
            {
                // Falls back to the file name without extension: a DateiPfad of
                // "Vorlagen\Brief.rtf" with no name set yields "Brief".
                if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(DateiPfad))
                {
                    return Path.GetFileNameWithoutExtension(DateiPfad);
                }

                return name;
            }
            set { name = value; }
        }

        [DisplayName("Dateipfad")]
        [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
        public string DateiPfad { get; set; }

        public override string ToString()
        {
            return Name + ": " + DateiPfad;
        }
    }


    [TypeConverter(typeof(TypeConverter))]
    public class SchriftverkehrsVorlageCollection : ExtendedPropertyCollection
    {
        public SchriftverkehrsVorlageCollection() : base("Vorlagen")
        {
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SchriftverkehrsVorlage this[int index]
        {
            get
            {
                // Each entry in List must be a SchriftverkehrsVorlage; any other type makes the
                // cast throw.
                return (SchriftverkehrsVorlage) List[index];
            }
        }

        public override string ToString()
        {
            // Produces text such as "3 Element(e)".
            return string.Format("{0} Element(e)", List.Count);
        }
    }
}
