using System.IO;
using System.Text;
using VELVORA.GEObüro.ManagementCockpit.Models;

namespace VELVORA.GEObüro.ManagementCockpit
{
    /// <summary>
    /// Hands the layout of one dashboard to the designer and takes the edited layout back.
    /// </summary>
    public class DashboardEditorController
    {
        private readonly IDashboard dashboard;

        public DashboardEditorController(IDashboard dashboard, IScope scope)
        {
            this.dashboard = dashboard;
            Scope = scope;
        }

        public IScope Scope { get; }

        /// <summary>
        /// The stored layout, or null while the dashboard has none. The caller owns the stream.
        /// </summary>
        public Stream GetXmlStreamOrNull()
        {
            return string.IsNullOrEmpty(dashboard.Xml) ? null : new MemoryStream(Encoding.UTF8.GetBytes(dashboard.Xml));
        }

        public void Save(string xml)
        {
            dashboard.Xml = xml;
        }
    }
}
