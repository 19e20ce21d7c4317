/*
 * Serializable holder for FTP target server, target directory, user name and password, exposed
 * through IFtpDaten; all four fields start as empty strings, and ToString joins server and
 * directory into a backslash path.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.Net;

namespace VELVORA.GEObüro.Net
{
	[System.Serializable]
	public class FTPDaten : IFtpDaten
	{
		#region IGEObüroFTPDaten Members

		public string Zielserver
		{
			get
			{
				return zielserver;
			}
			set
			{
				zielserver = value;
			}
		}

		public string Zielverzeichnis
		{
			get
			{
				return zielverzeichnis;
			}
			set
			{
				zielverzeichnis = value;
			}
		}

		public string Benutzername
		{
			get
			{
				return benutzername;
			}
			set
			{
				benutzername = value;
			}
		}

		[System.ComponentModel.TypeConverter(typeof(PasswortConverter))]
		public string Passwort
		{
			get
			{
				return passwort;
			}
			set
			{
				passwort = value;
			}
		}

		/// <summary>
		/// Server "srv" and directory "pub" give \\srv\pub; an empty server gives just \pub, and
		/// both empty give an empty string.
		/// </summary>
		public override string ToString()
		{
			string pfad = string.Empty;
			if (zielserver.Length > 0)
			{
				pfad += @"\\" + zielserver;
			}
			if (zielverzeichnis.Length > 0)
			{
				pfad += @"\" + zielverzeichnis;
			}
			return pfad;
		}
		#endregion

		private string zielserver = string.Empty;
		private string zielverzeichnis = string.Empty;
		private string benutzername = string.Empty;
		private string passwort = string.Empty;
	}
}
