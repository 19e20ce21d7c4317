/*
 * Computes a travel cost as a decimal amount from one data row.
 */
using VELVORA.GEObüro.ML;
using System.Data;
using System.Windows.Forms;
using VELVORA.Core;

namespace VELVORA.GEObüro.Dienstreisen.Data
{
    public interface IFahrtkostenCalculator
    {
        decimal GetFahrtkosten(DataRow dr);
    }
}
