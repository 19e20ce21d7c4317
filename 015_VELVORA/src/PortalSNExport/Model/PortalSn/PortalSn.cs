using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace PortalSNExport.Model.PortalSn {
}
