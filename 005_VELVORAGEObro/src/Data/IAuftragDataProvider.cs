/*
 * Moves a value between a control and the order data; writing a value is keyed on ValidFields.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Data
{
    public interface IAuftragDataProvider
    {
        object GetValueFromControl();

        void SetValueToControl(AuftragDataAdapter.ValidFields spaltenName, object value);
    }
}
