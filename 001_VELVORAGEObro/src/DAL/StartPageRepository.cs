/*
 * Serves the start page. It downloads the raw HTML from UpdateCheckIni.InfoURL on a worker thread,
 * and it reads and writes a per-user start page Guid in GBBenutzer for the UserID taken from the
 * parameters. A missing URL and a failed download both give null instead of an exception.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.IO;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.DAL
{
	public class StartPageRepository : IStartPageRepository
	{
		private readonly IDbConnector connector;
		private readonly UpdateCheckIni checkIni;
		private readonly IGEObüroParameter parameter;
		
		public StartPageRepository(IDbConnector connector, UpdateCheckIni checkIni, IGEObüroParameter parameter)
		{
			this.connector = connector;
			this.checkIni = checkIni;
			this.parameter = parameter;
		}

		/// <summary>
		/// Returns the HTML-Raw Data from <see cref="UpdateCheckIni.InfoURL"/>
		/// </summary>
		public Task<string> GetHtmlAsync()
		{
			return Task.Run(() =>
			{
				if (string.IsNullOrEmpty(checkIni.InfoURL))
					return null;

				// Any exception from the download, such as an unreachable host, ends in null, so
				// callers must treat null as no content.
				try
				{
					var htmlAsString = new string(GetHtmlasCharArray());
					var htmlAsBytes = Encoding.UTF8.GetBytes(htmlAsString);

					return Encoding.UTF8.GetString(htmlAsBytes);
				}
				catch (Exception)
				{
					return null;
				}
			});
		}

		private char[] GetHtmlasCharArray()
		{
			Encoding responseEncoding = Encoding.GetEncoding("utf-8");
			using (WebClient client = new WebClient())
				using (Stream stream = client.OpenRead(checkIni.InfoURL))
					using (StreamReader reader = new StreamReader(stream, responseEncoding, true))
					{
						char[] buffer = reader.ReadToEnd().ToCharArray();
						return buffer;
					}
		}

		public Guid? GetGuid()
		{
			var exeString = string.Format(@"/* StartPageRepository->GetGuid */
SELECT _StartpageGuid
FROM GBBenutzer
WHERE ID={0}
", parameter.UserID);
			return connector.ExecuteScalar<Guid?>(exeString);
		}

		public void SetGuid(Guid guid)
		{
			var exeString = string.Format(@"
UPDATE GBBenutzer
SET _StartpageGuid='{0}'
WHERE ID={1}
", guid, parameter.UserID);
			// The UPDATE is sent through ExecuteScalar, and its scalar result is discarded.
			connector.ExecuteScalar<Guid?>(exeString);
		}
	}
}
