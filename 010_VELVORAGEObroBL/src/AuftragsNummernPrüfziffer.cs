/*
 * Computes a check digit for an order number and applies a display pattern. A '*' in the number is
 * replaced by a digit derived from all digits, then non-blank pattern characters overwrite the
 * result.
 */
using System;
using System.Text;

namespace VELVORA.GEObüro.BL
{
    public class AuftragsNummernPrüfziffer
    {
        /// <summary>
        /// Indexed by the previous running digit sum, which is always 0–9, so it never goes out of
        /// range.
        /// </summary>
        int[] prim = { 1, 3, 7, 11, 13, 17, 19, 23, 29, 31 };

        public string Build(string auftragsnr, string muster)
        {
            int p = auftragsnr.IndexOf('*');

            // Only a '*' after the first character is replaced. A leading or missing '*' leaves
            // the number as is.
            if (p > 0)
            {
                char[] pruef = auftragsnr.ToUpper().ToCharArray();
                pruef[p] = pruefziffer(pruef);
                auftragsnr = new string(pruef);
            }

            if (muster != null)
            {
                StringBuilder sb = new StringBuilder(auftragsnr);

                // A space or '*' keeps the number's character. Pattern characters past the
                // number's end are appended, so "16" with pattern "X" becomes "X6".
                for (int i = 0; i < muster.Length; i++)
                {
                    if (muster[i] != ' ' && muster[i] != '*' && sb.Length > i)
                        sb[i] = muster[i];
                    else if (sb.Length <= i)
                        sb.Append(muster[i]);
                }
                auftragsnr = sb.ToString().Trim();
            }
            return auftragsnr;
        }

        /// <summary>
        /// For "1*": the digit 1 gives q=2 and s=2·prim[1]=6, then n=6. The '*' is skipped, so the
        /// result is '6'.
        /// </summary>
        private char pruefziffer(char[] cp)
        {
            int s = 0, q;
            int n = 1;

            foreach (char c in cp)
            {
                if (char.IsDigit(c))
                {
                    q = c - '0' + 1;
                    s += q * prim[n];
                    n = quersumme(s);
                }
            }
            return (char)('0' + Math.Abs(s) % 10);
        }

        /// <summary>
        /// Reduces a number to its repeated digit sum, e.g. 38 → 11 → 2.
        /// </summary>
        private int quersumme(int q)
        {
            int i;
            int sum;

            while (q > 9)
            {
                for (sum = 0, i = 1; i < q; i *= 10)
                {
                    sum += (q % (10 * i) / i);
                }
                q = sum;
            }
            return q;
        }
    }
}
