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
    [MessageContract(WrapperName = "DoUpdateEx", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class DoUpdateExRequest
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        [XmlElement(DataType = "base64Binary")]
        public byte[] docbinaryarray;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 1)]
        public string fileName;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 2)]
        public string strDdc;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 3)]
        public string strDocID;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 4)]
        public string strFieldsAndValues;

        public DoUpdateExRequest()
        {
        }

        public DoUpdateExRequest(byte[] docbinaryarray, string fileName, string strDdc, string strDocID, string strFieldsAndValues)
        {
            this.docbinaryarray = docbinaryarray;
            this.fileName = fileName;
            this.strDdc = strDdc;
            this.strDocID = strDocID;
            this.strFieldsAndValues = strFieldsAndValues;
        }
    }
}
