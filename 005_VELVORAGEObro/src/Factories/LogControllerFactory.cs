/*
 * Holds one shared LogController, built on the class's first use from a LogRepository over
 * GBDB.Instance and GBForm.GEObüroParameter; every read of Controller returns that instance.
 */
using Autofac;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Factories
{
    public class LogControllerFactory
    {
        public static LogController Controller { get; } = Create();

        private static LogController Create()
        {
            var result = new LogController(
                    new DAL.LogRepository(
                            GBDB.Instance,
                            GBForm.GEObüroParameter
                        )
                );

            return result;
        }
    }
}
