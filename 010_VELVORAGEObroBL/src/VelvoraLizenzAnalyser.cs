/*
 * Decides whether the office short name reported by an ILizenzManager marks a VELVORA licence,
 * offered both as an instance property and as static helpers.
 */
using System;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.BL
{
    public class VelvoraLizenzAnalyser
    {
        private readonly ILizenzManager lizenzManager;

        public VelvoraLizenzAnalyser(ILizenzManager lizenzManager)
        {
            this.lizenzManager = lizenzManager;
        }

        public bool IsVelvoraBüroKurzname
        {
            get { return IsVelvoraBüroKurznameIn(lizenzManager); }
        }

        public static bool IsVelvoraBüroKurznameIn(ILizenzManager lizenzManager)
        {
            // The match is on the "#VELVORA" prefix, ignoring case. A null BueroKurzname throws
            // here.
            return lizenzManager.BueroKurzname.StartsWith("#VELVORA", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Same test as IsVelvoraBüroKurznameIn, so the licence check rests only on the short name.
        /// </summary>
        public static bool IsVelvoraLizenzIn(ILizenzManager lizenzManager)
        {
            return IsVelvoraBüroKurznameIn(lizenzManager);
        }
    }
}
