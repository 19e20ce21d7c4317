/*
 * Supplies the SEPA data as a DataTable.
 */
using VELVORA.Core.Collections;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using System.Data;

namespace VELVORA.GEObüro.GeldTransfer.Data
{
    public interface ISepaTableModel
    {
        DataTable GetSepaTable();
    }
}
