/*
 * Decides where a DATEV export file goes. The folder is the base path plus the export's Kennung
 * plus the export date as yyMMdd, and it is created when missing. A preview run
 * (deleteExistingDestFile) reuses one fixed file name and deletes the old file first. A normal run
 * gets a time-stamped name, so earlier batches stay in place.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DatevExportInfo : DefaultExportInfo
    {

        /// <summary>
        /// The base constructor calls GetFileName, so the override runs before this constructor
        /// body and can only use fields the base has already set.
        /// </summary>
        public DatevExportInfo(IBuchungsExport export, bool deleteExistingDestFile) : base(export, Encoding.Default, deleteExistingDestFile)
        {
        }

        public override string GetFileName()
        {
            // No separator is inserted between the parts, so GetFibupfad has to end with one for
            // the date folder to land inside it.
            string path = GetFibupfad() + export.Kennung + export.Datum.ToString("yyMMdd");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return GetDatevFileName(path, deleteExistingDestFile);
        }

        private string GetDatevFileName(string dir, bool deleteExistingDestFile)
        {
            var name = deleteExistingDestFile ? "EXTF_voransicht.csv" : "EXTF_Buchungsstapel_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + "_0.csv";
            var fileName = Path.Combine(dir, name);

            if (deleteExistingDestFile && File.Exists(fileName))
            {
                File.Delete(fileName);
            }

            return fileName;
        }

        public override void Open()
        {
            var fibuPfad = Path.GetDirectoryName(FileName);

            // Opens the folder containing the export file in Explorer, not the file itself.
            Process.Start("explorer.exe", fibuPfad);
        }
    }
}
