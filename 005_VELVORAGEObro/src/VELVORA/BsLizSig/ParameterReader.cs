/*
 * Splits the command-line arguments into a verify switch, the license file and an output name, and
 * rejects calls without a license file.
 */
using System;

namespace VELVORA.BsLizSig
{
    class ParameterReader
    {
        public bool IsVerify { get; private set; }
        public string BsIstFile { get; private set; }
        public string OutFile { get; private set; }

        public ParameterReader(string[] parameter)
        {
            foreach (var item in parameter)
            {
                if (item.ToLower() == "-v")
                {
                    IsVerify = true;
                }
                else if (BsIstFile == null)
                {
                    BsIstFile = item;
                }
                else
                {
                    OutFile = item;
                }
            }

            // An empty array also leaves BsIstFile null, so that check alone decides.
            if (parameter.Length == 0 || BsIstFile == null)
            {
                throw new Exception(MultiLang.ml.ml_string(5456, "Aufruf: BsLizSig.exe [-v] BS.IST [out dateiname]"));
            }
            if (OutFile == null)
            {
                OutFile = "BS.ISTx";
            }
        }
    }
}
