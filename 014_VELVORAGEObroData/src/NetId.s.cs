/*
 * Splits a machine id into four two-character parts and compares two ids by how many of those
 * parts agree.
 */
using System.Linq;

namespace VELVORA.GEObüro.Data
{
    public class NetId
    {
        public NetId(string netId)
        {
            // Everything after the first '=' is used; with no '=', IndexOf returns -1 and the
            // whole string is kept. Only a result of exactly eight characters fills the parts and
            // sets HasData.
            var index = netId.IndexOf('=');
            netId = netId.Substring(index + 1);

            if (netId.Length == 8)
            {
                ComputerName = netId.Substring(0, 2).ToCharArray();
                FestplattenId = netId.Substring(2, 2).ToCharArray();
                MacAdresse = netId.Substring(4, 2).ToCharArray();
                CpuId = netId.Substring(6, 2).ToCharArray();

                HasData = true;
            }
        }

        public char[] ComputerName { get; set; }
        public char[] FestplattenId { get; set; }
        public char[] MacAdresse { get; set; }
        public char[] CpuId { get; set; }

        public bool HasData { get; }

        public bool EqualsMostly(NetId lizenzNetId)
        {
            int points = 0;
            if (HasData && lizenzNetId.HasData)
            {
                if (this.ComputerName.SequenceEqual(lizenzNetId.ComputerName))
                {
                    points++;
                }
                if (this.FestplattenId.SequenceEqual(lizenzNetId.FestplattenId))
                {
                    points++;
                }
                if (this.MacAdresse.SequenceEqual(lizenzNetId.MacAdresse))
                {
                    points++;
                }
                if (this.CpuId.SequenceEqual(lizenzNetId.CpuId))
                {
                    points++;
                }
            }
            // Three matching parts out of four are enough: 'AABBCCDD' against 'AABBCCXX' scores 3
            // and counts as equal, while an id without data never matches.
            return points >= 3;
        }
    }
}
