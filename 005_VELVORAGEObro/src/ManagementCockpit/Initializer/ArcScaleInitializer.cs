/*
 * Sets up a circular gauge scale with two ranges split at a critical value and keeps the scale's
 * maximum growing with the shown value. The constructor reshapes the ranges once. After that,
 * every ValueChanged recomputes the maximum as the next power of ten above the value and moves the
 * split point, clamping it to that maximum.
 */
using DevExpress.XtraGauges.Core.Model;
using DevExpress.XtraGauges.Win.Gauges.Circular;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace VELVORA.GEObüro.ManagementCockpit.Initializer
{
    public class ArcScaleInitializer
    {
        private readonly ArcScaleComponent scale;
        private readonly float criticalValue;
        private readonly Size gaugeControlSize;

        public ArcScaleInitializer(ArcScaleComponent scale, Size gaugeControlSize, float criticalValue, string formatting = "0")
        {
            this.scale = scale;
            this.criticalValue = criticalValue;
            this.gaugeControlSize = gaugeControlSize;

            ChangeVisualLayout(formatting);

            this.scale.ValueChanged += (object sender, EventArgs args) => RefreshMaxValue();
        }

        private void RefreshMaxValue()
        {
            // Examples: 42.3 rounds to 42, which has two digits, so the maximum becomes 100. 99.6
            // rounds to 100, giving 1000. A value of zero or below falls back to 10.
            scale.MaxValue = scale.Value > 0 ? GetNextDecade(scale.Value) : 10;
            // With a critical value of 50 and a maximum of 100, the ranges are 0–50 and 50–100.
            // With a critical value of 500, both ranges end at 100, which leaves the second one
            // empty.
            scale.Ranges[0].EndValue = scale.MaxValue > criticalValue ? criticalValue : scale.MaxValue;
            scale.Ranges[1].StartValue = scale.MaxValue > criticalValue ? criticalValue : scale.MaxValue;
            scale.Ranges[1].EndValue = scale.MaxValue;
        }
        private float GetNextDecade(float value)
        {
            var integerPart = Convert.ToInt32(value);
            var digits = integerPart.ToString();
            return Convert.ToSingle(Math.Pow(10, digits.Length));
        }

        private void ChangeVisualLayout(string formatting)
        {
            // The scale must start with at least three ranges. After the second is removed, the
            // former third becomes Ranges[1], and the two remaining ranges are set to 0–critical
            // and critical–2×critical.
            scale.Ranges.Remove(scale.Ranges[1]);
            scale.Ranges[0].StartValue = 0;
            scale.Ranges[0].EndValue = criticalValue;
            scale.Ranges[1].StartValue = criticalValue;
            scale.Ranges[1].EndValue = criticalValue * 2;
            scale.MaxValue = criticalValue * 2;
        }
    }
}
