/*
 * Maps chart captions to data source names for the active dashboard. It subscribes to the
 * controller's ActiveDashboardChanged and rebuilds the map from the dashboard XML on each change,
 * and GetDataSourceName reads the current map.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace VELVORA.GEObüro.ManagementCockpit
{
    public class AnsichtenDrillSourceCaptionStorage
    {
        private readonly AnsichtenController ansichtenController;
        private readonly Dictionary<string, string> captionDataSources;
        
        public AnsichtenDrillSourceCaptionStorage(AnsichtenController ansichtenController)
        {
            this.ansichtenController = ansichtenController;
            this.captionDataSources = new Dictionary<string, string>();

            this.ansichtenController.ActiveDashboardChanged += ansichtenController_ActiveDashboardChanged;
        }

        /// <summary>
        /// Returns null for a caption that is not in the map, including every caption while no
        /// dashboard is active.
        /// </summary>
        public string GetDataSourceName(string caption)
        {
            string dataSourceName;
            this.captionDataSources.TryGetValue(caption, out dataSourceName);

            return dataSourceName;
        }

        void ansichtenController_ActiveDashboardChanged(object sender, System.EventArgs e)
        {
            // The map is cleared on every change, so it never holds entries from a previous
            // dashboard.
            this.captionDataSources.Clear();

            if (this.ansichtenController.ActiveDashboard != null)
            {
                string xmlString = new StreamReader(this.ansichtenController.GetXml()).ReadToEnd();

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xmlString);

                // Only Chart elements under /Dashboard/Items count; the Name attribute is the key
                // and DataSource the value.
                foreach (XmlNode node in xmlDocument.SelectNodes("/Dashboard/Items/Chart"))
                {
                    string key = node.Attributes["Name"].Value;
                    string value = node.Attributes["DataSource"]?.Value;
                    // The first chart with a given name wins, and charts without a DataSource
                    // attribute are skipped.
                    if (!captionDataSources.ContainsKey(key) && value != null)
                    {
                        this.captionDataSources.Add(key, value);
                    }
                }
            }
        }
    }
}
