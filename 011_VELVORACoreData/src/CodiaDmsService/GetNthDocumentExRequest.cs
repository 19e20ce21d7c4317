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
    [MessageContract(WrapperName = "GetNthDocumentEx", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class GetNthDocumentExRequest
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        public string strDdc;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 1)]
        public string strFieldsAndValues;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 2)]
        public int iIndex;

        public GetNthDocumentExRequest()
        {
        }

        public GetNthDocumentExRequest(string strDdc, string strFieldsAndValues, int iIndex)
        {
            this.strDdc = strDdc;
            this.strFieldsAndValues = strFieldsAndValues;
            this.iIndex = iIndex;
        }
    }
}
