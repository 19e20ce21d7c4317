/*
 * Saves a ChartControl's layout as a string and restores it, in both directions through a
 * MemoryStream.
 */
using DevExpress.XtraCharts;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class ChartSettings : IControlSettings
    {
        private readonly ChartControl control;

        public Control Control { get { return control; } }

        public ChartSettings(ChartControl control)
        {
            this.control = control;
        }

        public string ReadSettings()
        {
            return GetSettings(control);
        }

        public void RestoreSettings(string xml)
        {
            RestoreSettings(control, xml);
        }

        private string GetSettings(ChartControl chartControl)
        {
            string xml;
            using (var ms = new MemoryStream())
            {
                ms.Seek(0, SeekOrigin.Begin);
                chartControl.SaveToStream(ms);
                // The position is reset after SaveToStream so the reader starts at the first byte.
                ms.Position = 0;
                using (StreamReader sr = new StreamReader(ms))
                {
                    xml = sr.ReadToEnd();
                }
            }
            return xml;
        }

        private void RestoreSettings(ChartControl chartControl, string xml)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (StreamWriter sw = new StreamWriter(ms))
                {
                    // AutoFlush pushes the written text into the stream before it is rewound;
                    // without it, LoadFromStream could find the stream still empty.
                    sw.AutoFlush = true;
                    sw.Write(xml);
                    ms.Position = 0;
                    chartControl.LoadFromStream(ms);
                };
            }
        }

    }
}
