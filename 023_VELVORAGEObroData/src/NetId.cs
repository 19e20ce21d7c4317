/*
 * Parses a machine fingerprint string and compares two fingerprints loosely. The part after the
 * first '=' must be exactly eight characters, and it is split into four two-character pairs.
 * EqualsMostly counts the matching pairs and accepts three or four matches out of four.
 */
using System.Linq;

namespace VELVORA.GEObüro.Data
{
	public class NetId
	{
		public char[] ComputerName { get; set; }
		public char[] FestplattenId { get; set; }
		public char[] MacAdresse { get; set; }
		public char[] CpuId { get; set; }
		public bool HasData { get; }

		public NetId(string netId)
		{
			// Without an '=', IndexOf returns -1, so Substring(0) keeps the whole string.
			var trennerPosition = netId.IndexOf('=');
			netId = netId.Substring(trennerPosition + 1);

			// Any other length leaves all four arrays null and HasData false, so EqualsMostly
			// returns false for that instance.
			if (netId.Length == 8)
			{
				ComputerName = netId.Substring(0, 2).ToCharArray();
				FestplattenId = netId.Substring(2, 2).ToCharArray();
				MacAdresse = netId.Substring(4, 2).ToCharArray();
				CpuId = netId.Substring(6, 2).ToCharArray();

				HasData = true;
			}
		}

		public bool EqualsMostly(NetId lizenzNetId)
		{
			int counter = 0;

			if (HasData && lizenzNetId.HasData)
			{
				if (ComputerName.SequenceEqual(lizenzNetId.ComputerName)) counter++;
				if (FestplattenId.SequenceEqual(lizenzNetId.FestplattenId)) counter++;
				if (MacAdresse.SequenceEqual(lizenzNetId.MacAdresse)) counter++;
				if (CpuId.SequenceEqual(lizenzNetId.CpuId)) counter++;
			}

			// For example, "AABBCCDD" against "AABBCCXX" matches three pairs and returns true.
			return counter >= 3;
		}
	}
}
