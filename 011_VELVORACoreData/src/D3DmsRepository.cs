/*
 * Client for a document management web service reached over SOAP, with message size limits raised
 * to int.MaxValue and a login in the constructor. Search parameters travel as "key=value" pairs
 * joined with "#". Results are fetched one index at a time between StartSearch and CloseSearch.
 * Find parses the returned index values back into dictionaries, while the remaining methods pass
 * documents and ids through to the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using VELVORA.Core.Data.CodiaDmsService;
using VELVORA.Core.IO;

namespace VELVORA.Core.Data
{
	public class D3DmsRepository
	{
		private CodiaDmsServiceSoapClient service;
		private readonly string username, password;

		public D3DmsRepository(string url, string username, string password)
		{
			this.password = password;
			this.username = username;

			var binding = new BasicHttpBinding
			{
				MaxBufferSize = int.MaxValue,
				MaxReceivedMessageSize = int.MaxValue
			};
			var endPoint = new EndpointAddress(url);
			service = new CodiaDmsServiceSoapClient(binding, endPoint);
			Login();
		}

		private bool Login()
		{
			return service.Login(username, password);
		}

		private bool Logout()
		{
			return service.Logout();
		}
		private string GetParameterText(Dictionary<string, string> parameterDict)
		{
			// Keys and values are trimmed, so {"A":" 1 ", "B":"x"} becomes "A=1#B=x"; an empty
			// dictionary gives an empty string.
			if (parameterDict.Count > 0)
			{
				return parameterDict.AsEnumerable().
					Select(parameter => parameter.Key.Trim() + "=" + parameter.Value.Trim()).
					Aggregate((current, next) => current + "#" + next);
			}
			return string.Empty;
		}

		public string[] GetDocIds(string ddc, Dictionary<string, string> parameterDict)
		{
			Func<string, string, int, string> valueOf =
				 (string ddc_, string parameter, int i) =>
				 {
					 return service.GetNthDOKID(ddc_, parameter, i);
				 };
			return GetValues(ddc, parameterDict, valueOf).ToArray();
		}

		private List<string> GetValues(
			string ddc, 
			Dictionary<string, string> parameterDict,
			Func<string, string, int, string> getValue)
		{
			string parameterText = GetParameterText(parameterDict);
			string resultCount = service.StartSearch(ddc, parameterText);
			
			// The service reports the hit count as text; null or empty means 0, and other
			// non-numeric text makes Convert throw FormatException.
			int count = string.IsNullOrEmpty(resultCount) ?
				0 : (Convert.ToInt32(resultCount));
				
			List<string> result = new List<string>();
			
			// getValue runs with the same parameter text for indexes 0 to count-1, so a count of 3
			// fetches indexes 0, 1 and 2.
			for (int i = 0; i < count; i++)
			{
				result.Add(getValue(ddc, parameterText, i));
			}
			// The search is closed with the same ddc and parameter text it was started with.
			service.CloseSearch(ddc, parameterText);
			
			return result;
		}

		public void WriteFileFromDms(string docId, string file)
		{
			byte[] dmsDocument = service.GetDocumentEx(docId);
			System.IO.File.WriteAllBytes(file, dmsDocument);
		}

		public bool UpdateFields(string docId, Dictionary<string, string> parameterDict)
		{
			string parameter = GetParameterText(parameterDict);
			return service.DoUpdate("", docId, parameter, "");
		}

		public List<Dictionary<string, string>> Find(string ddc, Dictionary<string, string> suchParameter)
		{

			Func<string, string, int, string> func =
				 (string ddc_, string parameter, int i) =>
				 {
					 return service.GetNthIndexValues(ddc_, parameter, i);
				 };
			var values = GetValues(ddc, suchParameter, func);
			var result = new List<Dictionary<string, string>>();
			
			foreach (var value in values)
			{
				// Each value is split on "#" into "key=value" pairs, the same shape
				// GetParameterText sends.
				var valuePair = value.Split('#');
				result.Add(CreateDictionaryFrom(valuePair));
			}
			return result;
		}

		private Dictionary<string, string> CreateDictionaryFrom(String[] valuePairs)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			
			foreach (var pairs in valuePairs)
			{
				var valuePair = pairs.Split('=');
				// Only the text between the first and second "=" becomes the value. A pair without
				// "=" throws IndexOutOfRangeException, and a repeated key throws
				// ArgumentException.
				result.Add(valuePair[0], valuePair[1]);
			}
			
			return result;
		}

		public DocumentInfo GetDocumentInfo(string docId)
		{
			return service.GetDocumentInfo(docId);
		}

		public string SaveToDms(string ddc, Dictionary<string, string> parameterDict, string file, string docId = "")
		{
			string parameter = GetParameterText(parameterDict);
			byte[] bytes = FileEx.ReadAllBytes(file);
			string dmsDokumnetId = service.DoArchiveEx2(bytes, file, ddc, parameter, docId);
				
			// An empty id from the service becomes an exception whose message asks the user to
			// check the D3 mapping.
			if(string.IsNullOrEmpty(dmsDokumnetId)) throw new Exception("Dokument wurde nicht an D3 übergeben. Kontrollieren Sie das D3 Mapping.");
				
			return dmsDokumnetId;
		}
	}
}
