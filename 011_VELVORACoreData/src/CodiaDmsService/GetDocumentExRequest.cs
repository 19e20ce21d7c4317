using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;

namespace VELVORA.Core.Data.CodiaDmsService
{
    /// <remarks/>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetDocumentEx", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class GetDocumentExRequest
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        public string strDocID;

        public GetDocumentExRequest()
        {
        }

        public GetDocumentExRequest(string strDocID)
        {
            this.strDocID = strDocID;
        }
    }
}
