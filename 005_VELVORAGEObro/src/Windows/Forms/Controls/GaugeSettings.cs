/*
 * Saves and restores a DevExpress gauge layout as a string for IControlSettings by passing it
 * through an in-memory stream.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraGauges.Win;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GaugeSettings : IControlSettings
    {
        private GaugeControl gaugeControl;

        public Control Control
        {
            get
            {
                return gaugeControl;
            }
        }

        public GaugeSettings(GaugeControl gaugeControl)
        {
            this.gaugeControl = gaugeControl;
        }

        public string ReadSettings()
        {
            return this.GetSettings(gaugeControl);
        }

        public void RestoreSettings(string xml)
        {
            this.RestoreSettings(gaugeControl, xml);
        }

        private void RestoreSettings(GaugeControl gaugeControl, string xml)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // AutoFlush pushes the text into the stream before it is rewound, so
                // RestoreLayoutFromStream reads the whole layout from the start.
                using (StreamWriter sw = new StreamWriter(stream))
                {
                    sw.AutoFlush = true;
                    sw.Write(xml);
                    stream.Position = 0;
                    gaugeControl.RestoreLayoutFromStream(stream);
                    return;
                }
            }
        }

        private string GetSettings(GaugeControl gauges)
        {
            string tempXML;
            using (MemoryStream layoutStream = new MemoryStream())
            {
                layoutStream.Seek(0, SeekOrigin.Begin);
                // The layout is written, the stream rewound to 0 and read back as text; without
                // the rewind the reader would return an empty string.
                gauges.SaveLayoutToStream(layoutStream);
                layoutStream.Position = 0;
                using (StreamReader sw = new StreamReader(layoutStream))
                {
                    tempXML = sw.ReadToEnd();
                    return tempXML;
                }
            }
        }
    }
}
