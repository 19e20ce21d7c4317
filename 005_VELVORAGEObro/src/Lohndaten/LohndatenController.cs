/*
 * Passes the Lohndaten operations on to LohndatenRepository. The main one writes every line the
 * repository yields into a file named LO_IMP and then opens the target folder in Explorer. The
 * other calls return the repository's paper-export table and its billing-period string, and pass
 * back the number it reports from the booking-flag update.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Lohndaten.DAL;
using VELVORA.GEObüro.Reports;
using System;
using System.Data;
using System.IO;

namespace VELVORA.GEObüro.Lohndaten
{
    public class LohndatenController : DefaultController
    {
        private readonly Func<String> GetLohnpfad;

        private readonly IGEObüroParameter parameter;
        private LohndatenRepository LohndatenRepository => (LohndatenRepository)Repository;

        public LohndatenController(LohndatenRepository repository, Lazy<IReportGenerator> reportGenerator, IGEObüroParameter parameter, Func<String> GetLohnpfad)
            : base(repository, null)
        {
            ReportGenerator = reportGenerator;
            this.GetLohnpfad = GetLohnpfad;
            this.parameter = parameter;
        }

        /// <summary>
        /// In preview the file goes to the temp directory instead, although the configured folder
        /// is still created first. The folder and "LO_IMP" are joined by plain concatenation, so
        /// the path must end with a separator for the file to land inside the folder.
        /// File.CreateText overwrites an earlier file of that name.
        /// </summary>
        public void LoImpExport(bool voransicht)
        {
            var lohnpfad = GetLohnpfad();

            if (!Directory.Exists(lohnpfad))
                Directory.CreateDirectory(lohnpfad);

            if (voransicht)
                lohnpfad = parameter.TempVerzeichnis;

            using (StreamWriter sw = File.CreateText(lohnpfad + "LO_IMP"))
            {
                foreach (String line in LohndatenRepository.GetLoImpLines())
                {
                    sw.WriteLine(line);
                }
            }
            System.Diagnostics.Process.Start("explorer.exe", lohnpfad);
        }

        public DataTable GetPapierExportTable()
        {
            return LohndatenRepository.GetPapierExportTable();
        }

        public String GetAbrechnungszeitraum()
        {
            return LohndatenRepository.GetAbrechnungszeitraum();
        }

        public int UpdateBuchenFlag()
        {
            return LohndatenRepository.UpdateBuchenFlag();
        }
    }
}
