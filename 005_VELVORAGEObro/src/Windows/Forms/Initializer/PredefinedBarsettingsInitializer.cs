/*
 * Applies predefined grid views from an XML resource embedded in the assembly to a
 * GridControlBarSettingsInitializer. The constructor does this once when it is given a file name:
 * it reads the resource text, deserializes it into grid control settings and hands them to
 * RestoreSettings. Without a file name nothing is restored.
 */
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Xml;
using System.IO;
using System.Reflection;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class PredefinedBarsettingsInitializer
    {
        private readonly GridControlBarSettingsInitializer gridControlBarSettingsInitializer;

        public PredefinedBarsettingsInitializer(GridControlBarSettingsInitializer gridControlBarSettingsInitializer, string xmlAnsichtenFileName = null)
        {
            this.gridControlBarSettingsInitializer = gridControlBarSettingsInitializer;
            if (!string.IsNullOrEmpty(xmlAnsichtenFileName))
            {
                var predefinedAnsichten = GetPredefinedAnsichten(xmlAnsichtenFileName);
                gridControlBarSettingsInitializer.RestoreSettings(predefinedAnsichten);    
            }
        }

        protected GridControlSettings<GridControlSettings<string>[]> GetPredefinedAnsichten(string xmlAnsichtenFileName)
        {
            var predefinedAnsichtenData = GetPredefinedAnsichtData(xmlAnsichtenFileName);
            var predefinedAnsichtenType = typeof(GridControlSettings<GridControlSettings<string>[]>);
            // The `as` cast yields null if the deserialized object is of another type.
            return Serializer.XmlTo(predefinedAnsichtenData, predefinedAnsichtenType) as GridControlSettings<GridControlSettings<string>[]>;
        }

        string GetPredefinedAnsichtData(string xmlAnsichtenFileName)
        {
            // The resource name is a fixed prefix plus the file name, so "Standard.xml" becomes
            // "VELVORA.GEObüro.Data.DefaultAnsichten.Standard.xml". Because GetType() is used, a
            // derived class looks in its own assembly.
            using (Stream stream = Assembly.GetAssembly(GetType())
                .GetManifestResourceStream("VELVORA.GEObüro.Data.DefaultAnsichten." + xmlAnsichtenFileName))
            {
                var data = string.Empty;
                // A missing resource gives a null stream, and an empty string is returned instead
                // of an exception.
                if (stream != null)
                {
                    using (var streamReader = new StreamReader(stream))
                    {
                        data = streamReader.ReadToEnd();
                    }
                }

                return data;
            }
        }
    }
}
