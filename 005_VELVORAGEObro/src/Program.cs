using System;
using VELVORA.GEObüro.AutoFacModules;

namespace VELVORA.GEObüro
{
    /// <summary>
    /// The program's entry point.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Builds the program's container and runs it (Core.Config's Program.Start shows any error
        /// that ends the start). The command-line arguments are read by GEObüroParameter from
        /// Environment.GetCommandLineArgs, which holds the same arguments after the program path.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            using (new GEObüroProgramStarter())
            {
                VELVORA.Core.Config.Program.Start();
            }
        }
    }
}
