// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.IRange): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Model;

/// <summary>A coloured stretch of a scale, from StartValue to EndValue.</summary>
public interface IRange {
    string Name { get; set; }
    float StartValue { get; set; }
    float EndValue { get; set; }
}
