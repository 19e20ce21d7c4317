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
    [MessageContract(WrapperName = "DoArchiveEx2", WrapperNamespace = "http://codia.de/", IsWrapped = true)]
    public partial class DoArchiveEx2Request
    {
        [MessageBodyMember(Namespace = "http://codia.de/", Order = 0)]
        [XmlElement(DataType = "base64Binary")]
        public byte[] docbinaryarray;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 1)]
        public string strFilename;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 2)]
        public string strDdc;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 3)]
        public string strFieldsAndValues;

        [MessageBodyMember(Namespace = "http://codia.de/", Order = 4)]
        public string strDocID;

        public DoArchiveEx2Request()
        {
        }

        public DoArchiveEx2Request(byte[] docbinaryarray, string strFilename, string strDdc, string strFieldsAndValues, string strDocID)
        {
            this.docbinaryarray = docbinaryarray;
            this.strFilename = strFilename;
            this.strDdc = strDdc;
            this.strFieldsAndValues = strFieldsAndValues;
            this.strDocID = strDocID;
        }
    }
}
