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
    [MessageContract(WrapperName = "DoUpdateExResponse", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class DoUpdateExResponse
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        public bool DoUpdateExResult;

        public DoUpdateExResponse()
        {
        }

        public DoUpdateExResponse(bool DoUpdateExResult)
        {
            this.DoUpdateExResult = DoUpdateExResult;
        }
    }
}
