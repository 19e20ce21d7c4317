using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace VELVORA.Core.Data.CodiaDmsService
{
    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetDocumentExResponse", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class GetDocumentExResponse
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        [XmlElement(DataType = "base64Binary")]
        public byte[] GetDocumentExResult;

        public GetDocumentExResponse()
        {
        }

        public GetDocumentExResponse(byte[] GetDocumentExResult)
        {
            this.GetDocumentExResult = GetDocumentExResult;
        }
    }
}
