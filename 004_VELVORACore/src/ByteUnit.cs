/*
 * Formats a byte count as a readable size in steps of 1024, rounded to one decimal.
 */
using System;

namespace VELVORA.Core
{
	public sealed class ByteUnit
	{
        public static string ToString(long value)
        {
            string[] SizeSuffixes = { "B", "KB", "MB", "GB", "TB", "PB", "EB" };
            if (value == 0)
                return "0 " + SizeSuffixes[0];
            long bytes = Math.Abs(value);
            // For example, 1536 gives place 1 and scaled 1.5, so the result is "1.5 KB". The sign
            // of the input is put back afterwards.
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double scaled = Math.Round(bytes / Math.Pow(1024, place), 1);
            return string.Format("{0} {1}", Math.Sign(value) * scaled, SizeSuffixes[place]);
        }
    }
}
