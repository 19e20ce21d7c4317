namespace VELVORA.Core.Data.CodiaDmsService {
    using System.Xml.Serialization;
    using System;
    using System.ServiceModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://codia.de/", ConfigurationName="CodiaDmsService.CodiaDmsServiceSoap")]
    public interface CodiaDmsServiceSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetIdentifier", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetIdentifier();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetcodiaDmsVersion", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetcodiaDmsVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/Login", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool Login(string username, string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/Logout", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool Logout();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoVisibleState", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void DoVisibleState(bool bVisibleState);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoArchiveEx", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DoArchiveEx(string strDdc, string strDocFile, string strFieldsAndValues);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoArchiveEx2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        VELVORA.Core.Data.CodiaDmsService.DoArchiveEx2Response DoArchiveEx2(VELVORA.Core.Data.CodiaDmsService.DoArchiveEx2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/FindDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string FindDocument(string strDdc, string strFieldsAndValues, string strDocFile, string strIndexValues);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/StartSearch", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string StartSearch(string strDdc, string strFieldsAndValues);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/CloseSearch", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string CloseSearch(string strDdc, string strFieldsAndValues);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetNthDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetNthDocument(string strDdc, string strFieldsAndValues, int iIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetNthDocumentEx", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        VELVORA.Core.Data.CodiaDmsService.GetNthDocumentExResponse GetNthDocumentEx(VELVORA.Core.Data.CodiaDmsService.GetNthDocumentExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetNthIndexValues", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetNthIndexValues(string strDdc, string strFieldsAndValues, int iIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetNthDOKID", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetNthDOKID(string strDdc, string strFieldsAndValues, int iIndex);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/RunScript", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string RunScript(string strScriptName, string strParams);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/RunScriptSapAsync", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string RunScriptSapAsync(string strScriptName, string strParams);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoArchive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DoArchive(string strDdc, string strFieldsAndValues, string strDocFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoUpdate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        bool DoUpdate(string strDdc, string strDocID, string strFieldsAndValues, string strDocFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoUpdateEx", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        VELVORA.Core.Data.CodiaDmsService.DoUpdateExResponse DoUpdateEx(VELVORA.Core.Data.CodiaDmsService.DoUpdateExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetAllDDC", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetAllDDC();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetFields", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetFields(string strDdc);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/IsDocumentInArchive", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string IsDocumentInArchive(string strDdc, string strFieldsAndValues);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetDocument(string strDdc, string strDocID, ref string strDocFile);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetDocumentInfo", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        VELVORA.Core.Data.CodiaDmsService.DocumentInfo GetDocumentInfo(string strDocID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetDocumentEx", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        VELVORA.Core.Data.CodiaDmsService.GetDocumentExResponse GetDocumentEx(VELVORA.Core.Data.CodiaDmsService.GetDocumentExRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/CleanDirectory", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string CleanDirectory(string strDirectory);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/ExecStoredProc", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string ExecStoredProc(string strSpName, string strParams);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/GetErrorText", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string GetErrorText(long lErrorID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/EncryptPassword", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string EncryptPassword(string password);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoProcessJob", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DoProcessJob(string strFachverfahren, string strUser, string strJobAsXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoSendJob", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DoSendJob(string strFachverfahren, string strUser, string strJobAsXML);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://codia.de/DoSendJob2", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string DoSendJob2(string strFachverfahren, string strUser, string strJobAsXML, string strDdc, string archive);
    }
}
