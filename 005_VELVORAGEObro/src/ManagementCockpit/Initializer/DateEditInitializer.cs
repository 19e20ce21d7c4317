/*
 * Makes a date editor reject empty input, so the user cannot clear its date.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    class DateEditInitializer
    {
        public DateEditInitializer(DateEdit edit)
        {
            edit.Properties.AllowNullInput = DefaultBoolean.False;
        }
    }
}
