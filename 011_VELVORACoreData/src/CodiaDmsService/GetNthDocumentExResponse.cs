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
    [MessageContract(WrapperName = "GetNthDocumentExResponse", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class GetNthDocumentExResponse
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        [XmlElement(DataType = "base64Binary")]
        public byte[] GetNthDocumentExResult;

        public GetNthDocumentExResponse()
        {
        }

        public GetNthDocumentExResponse(byte[] GetNthDocumentExResult)
        {
            this.GetNthDocumentExResult = GetNthDocumentExResult;
        }
    }
}
