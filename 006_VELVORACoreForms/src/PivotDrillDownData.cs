/*
 * Exposes one pivot drill-down row through IDrillDownData, passing each field lookup by name
 * straight to the wrapped row.
 */
using DevExpress.XtraPivotGrid;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Forms {
    public class PivotDrillDownData : IDrillDownData {
        private readonly PivotDrillDownDataRow row;

        public PivotDrillDownData(PivotDrillDownDataRow row) {
            this.row = row;
        }
        public object this[string fieldName] {
            get {
                return row[fieldName];
            }
        }
    }
}
