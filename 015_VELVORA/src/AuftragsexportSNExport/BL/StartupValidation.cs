/*
 * Checks startup preconditions and throws an exception with a user-facing message on the first
 * failure: the command-line parameters first, then the presence of the application configuration
 * file.
 */
using VELVORA.AuftragsexportSNExport.Config.IO;
using System;
using System.IO;

namespace VELVORA.AuftragsexportSNExport.BL
{
    public static class StartupValidation
    {
        public static void Validate(CommandLineParameter commandLineParameter)
        {
            ValidateStart(commandLineParameter);
            ValidateConfig();
        }

        private static void ValidateStart(CommandLineParameter commandLineParameter)
        {
            if (commandLineParameter == null) throw new ArgumentNullException();
            // A missing or non-numeric AuftragId is null, which is not equal to -1, so only an
            // explicit -1 stops startup here.
            if (commandLineParameter.AuftragId == -1)
                throw new Exception("Öffnen Sie vor dem Aufruf in GEObüro den Auftrag, den Sie exportieren möchten.");
        }

        private static void ValidateConfig()
        {
            if (!CheckConfigFileIsPresent())
                throw new Exception("Bitte stellen Sie sicher, dass die Config-Datei im selben Verzeichnis wie das Programm liegt.");
        }

        private static bool CheckConfigFileIsPresent() =>
            File.Exists(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
    }
}
