using VELVORA.GEObüro.ML;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.GEObüro.IO.Resources;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    /// <summary>
    /// Returns travel costs for one data row.
    /// </summary>
    public interface IFahrtkostenCalculator
    {
        decimal GetFahrtkosten(DataRow dr);
    }
}
