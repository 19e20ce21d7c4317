using System;

namespace VELVORA.GEObüro.DAL.Tagezeile.Models
{
    public partial class TagezeileNodeItem
    {
        /// <summary>
        /// Hours are kept to two decimals, which takes away the float noise of time differences,
        /// e.g. 7.9999995 becomes 8.
        /// </summary>
        private static float KorrigiereStunden(float stunden)
        {
            return (float)Math.Round(stunden, 2, MidpointRounding.AwayFromZero);
        }

        private bool IsStundenGeleistetEqualToAbzurechnen()
        {
            return KorrigiereStunden(StundenGeleistet) == KorrigiereStunden(StundenAbzurechnen);
        }

        /// <summary>
        /// Without a job nothing is billable; a line that gets a job bills its worked hours unless
        /// billable hours were entered already.
        /// </summary>
        private void OnAuftragIdChanged()
        {
            if (!HasAuftrag())
                StundenAbzurechnen = 0;
            else if (StundenAbzurechnen == 0)
                StundenAbzurechnen = StundenGeleistet;
        }

        /// <summary>
        /// Info activity types bill no hours.
        /// </summary>
        private void OnTätigkeitsartIdChanged()
        {
            if (TätigkeitsartId is int id && Options?.IsInfoTätigkeitsart?.Invoke(id) == true)
                StundenAbzurechnen = 0;
        }
    }
}
