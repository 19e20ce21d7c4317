/*
 * Supplies one LogController that writes through a LogRepository built on the GBDB instance and
 * the program parameters.
 */
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Factories
{
    public class LogControllerFactory
    {
        /// <summary>
        /// Initialised with the type, so every caller shares this single controller.
        /// </summary>
        public static LogController Controller { get; } = Create();

        private static LogController Create()
        {
            return new LogController(new LogRepository(GBDB.Instance, GBForm.GEObüroParameter));
        }
    }
}
