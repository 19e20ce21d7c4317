using VELVORA.Core.Data;

namespace VELVORA.Core.Data.CodiaDmsService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CodiaDmsServiceSoapClient : System.ServiceModel.ClientBase<CodiaDmsServiceSoap>, CodiaDmsServiceSoap {
        
        public CodiaDmsServiceSoapClient() {
        }
        
        public CodiaDmsServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CodiaDmsServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CodiaDmsServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CodiaDmsServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string GetIdentifier() {
            return base.Channel.GetIdentifier();
        }
        
        public string GetcodiaDmsVersion() {
            return base.Channel.GetcodiaDmsVersion();
        }
        
        public bool Login(string username, string password) {
            return base.Channel.Login(username, password);
        }
        
        public bool Logout() {
            return base.Channel.Logout();
        }
        
        public void DoVisibleState(bool bVisibleState) {
            base.Channel.DoVisibleState(bVisibleState);
        }
        
        public string DoArchiveEx(string strDdc, string strDocFile, string strFieldsAndValues) {
            return base.Channel.DoArchiveEx(strDdc, strDocFile, strFieldsAndValues);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DoArchiveEx2Response CodiaDmsServiceSoap.DoArchiveEx2(DoArchiveEx2Request request) {
            return base.Channel.DoArchiveEx2(request);
        }
        
        public string DoArchiveEx2(byte[] docbinaryarray, string strFilename, string strDdc, string strFieldsAndValues, string strDocID) {
            DoArchiveEx2Request inValue = new DoArchiveEx2Request();
            inValue.docbinaryarray = docbinaryarray;
            inValue.strFilename = strFilename;
            inValue.strDdc = strDdc;
            inValue.strFieldsAndValues = strFieldsAndValues;
            inValue.strDocID = strDocID;
            DoArchiveEx2Response retVal = ((CodiaDmsServiceSoap)(this)).DoArchiveEx2(inValue);
            return retVal.DoArchiveEx2Result;
        }
        
        public string FindDocument(string strDdc, string strFieldsAndValues, string strDocFile, string strIndexValues) {
            return base.Channel.FindDocument(strDdc, strFieldsAndValues, strDocFile, strIndexValues);
        }
        
        public string StartSearch(string strDdc, string strFieldsAndValues) {
            return base.Channel.StartSearch(strDdc, strFieldsAndValues);
        }
        
        public string CloseSearch(string strDdc, string strFieldsAndValues) {
            return base.Channel.CloseSearch(strDdc, strFieldsAndValues);
        }
        
        public string GetNthDocument(string strDdc, string strFieldsAndValues, int iIndex) {
            return base.Channel.GetNthDocument(strDdc, strFieldsAndValues, iIndex);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetNthDocumentExResponse CodiaDmsServiceSoap.GetNthDocumentEx(GetNthDocumentExRequest request) {
            return base.Channel.GetNthDocumentEx(request);
        }
        
        public byte[] GetNthDocumentEx(string strDdc, string strFieldsAndValues, int iIndex) {
            GetNthDocumentExRequest inValue = new GetNthDocumentExRequest();
            inValue.strDdc = strDdc;
            inValue.strFieldsAndValues = strFieldsAndValues;
            inValue.iIndex = iIndex;
            GetNthDocumentExResponse retVal = ((CodiaDmsServiceSoap)(this)).GetNthDocumentEx(inValue);
            return retVal.GetNthDocumentExResult;
        }
        
        public string GetNthIndexValues(string strDdc, string strFieldsAndValues, int iIndex) {
            return base.Channel.GetNthIndexValues(strDdc, strFieldsAndValues, iIndex);
        }
        
        public string GetNthDOKID(string strDdc, string strFieldsAndValues, int iIndex) {
            return base.Channel.GetNthDOKID(strDdc, strFieldsAndValues, iIndex);
        }
        
        public string RunScript(string strScriptName, string strParams) {
            return base.Channel.RunScript(strScriptName, strParams);
        }
        
        public string RunScriptSapAsync(string strScriptName, string strParams) {
            return base.Channel.RunScriptSapAsync(strScriptName, strParams);
        }
        
        public string DoArchive(string strDdc, string strFieldsAndValues, string strDocFile) {
            return base.Channel.DoArchive(strDdc, strFieldsAndValues, strDocFile);
        }
        
        public bool DoUpdate(string strDdc, string strDocID, string strFieldsAndValues, string strDocFile) {
            return base.Channel.DoUpdate(strDdc, strDocID, strFieldsAndValues, strDocFile);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DoUpdateExResponse CodiaDmsServiceSoap.DoUpdateEx(DoUpdateExRequest request) {
            return base.Channel.DoUpdateEx(request);
        }
        
        public bool DoUpdateEx(byte[] docbinaryarray, string fileName, string strDdc, string strDocID, string strFieldsAndValues) {
            DoUpdateExRequest inValue = new DoUpdateExRequest();
            inValue.docbinaryarray = docbinaryarray;
            inValue.fileName = fileName;
            inValue.strDdc = strDdc;
            inValue.strDocID = strDocID;
            inValue.strFieldsAndValues = strFieldsAndValues;
            DoUpdateExResponse retVal = ((CodiaDmsServiceSoap)(this)).DoUpdateEx(inValue);
            return retVal.DoUpdateExResult;
        }
        
        public string GetAllDDC() {
            return base.Channel.GetAllDDC();
        }
        
        public string GetFields(string strDdc) {
            return base.Channel.GetFields(strDdc);
        }
        
        public string IsDocumentInArchive(string strDdc, string strFieldsAndValues) {
            return base.Channel.IsDocumentInArchive(strDdc, strFieldsAndValues);
        }
        
        public string GetDocument(string strDdc, string strDocID, ref string strDocFile) {
            return base.Channel.GetDocument(strDdc, strDocID, ref strDocFile);
        }
        
        public DocumentInfo GetDocumentInfo(string strDocID) {
            return base.Channel.GetDocumentInfo(strDocID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDocumentExResponse CodiaDmsServiceSoap.GetDocumentEx(GetDocumentExRequest request) {
            return base.Channel.GetDocumentEx(request);
        }
        
        public byte[] GetDocumentEx(string strDocID) {
            GetDocumentExRequest inValue = new GetDocumentExRequest();
            inValue.strDocID = strDocID;
            GetDocumentExResponse retVal = ((CodiaDmsServiceSoap)(this)).GetDocumentEx(inValue);
            return retVal.GetDocumentExResult;
        }
        
        public string CleanDirectory(string strDirectory) {
            return base.Channel.CleanDirectory(strDirectory);
        }
        
        public string ExecStoredProc(string strSpName, string strParams) {
            return base.Channel.ExecStoredProc(strSpName, strParams);
        }
        
        public string GetErrorText(long lErrorID) {
            return base.Channel.GetErrorText(lErrorID);
        }
        
        public string EncryptPassword(string password) {
            return base.Channel.EncryptPassword(password);
        }
        
        public string DoProcessJob(string strFachverfahren, string strUser, string strJobAsXML) {
            return base.Channel.DoProcessJob(strFachverfahren, strUser, strJobAsXML);
        }
        
        public string DoSendJob(string strFachverfahren, string strUser, string strJobAsXML) {
            return base.Channel.DoSendJob(strFachverfahren, strUser, strJobAsXML);
        }
        
        public string DoSendJob2(string strFachverfahren, string strUser, string strJobAsXML, string strDdc, string archive) {
            return base.Channel.DoSendJob2(strFachverfahren, strUser, strJobAsXML, strDdc, archive);
        }
    }
}
