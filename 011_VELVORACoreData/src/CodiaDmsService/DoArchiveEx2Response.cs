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
    [MessageContract(WrapperName = "DoArchiveEx2Response", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class DoArchiveEx2Response
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        public string DoArchiveEx2Result;

        public DoArchiveEx2Response()
        {
        }

        public DoArchiveEx2Response(string DoArchiveEx2Result)
        {
            this.DoArchiveEx2Result = DoArchiveEx2Result;
        }
    }
}
