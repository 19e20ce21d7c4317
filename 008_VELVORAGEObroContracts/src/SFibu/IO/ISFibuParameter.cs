/*
 * Parameters and services passed to an export: the selected SFIBUFormat, three paths, a firm id,
 * FTP data and two settings objects. It also offers methods for print jobs, a bool query by text,
 * an error display, resetting and saving settings, and reading or writing named string values.
 */
using VELVORA.GEObüro.Contracts.Net;
using VELVORA.GEObüro.Contracts.SFibu.Data ;

namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public interface ISFibuParameter
	{
		SFIBUFormat SFibuFormat { get ; }

		string TempVerzeichnis { get ; }

		string FibuPfad { get ; }

		string DruckPfad { get ; }

		int FirmaId { get ; }

		IFtpDaten FtpDatenDef { get ; }

		IINFOMAEinstellungen SFibuInfomaEinstellungenDef { get ; }

		IINFOMADOPPIKEinstellungen SFibuInfomaDoppikEinstellungenDef { get ; }

		/// <summary>
		/// Typed object, so callers must cast it.
		/// </summary>
		object BüroAdresse { get ; }

		string CompanyName { get ; }

		string ProductName { get ; }

		string AssemblyProductVersion { get ; }

		int GetDruckAuftrag(string text, string dateiEndung) ;

		void AddDruckAuftrag( int doc , string fileName ) ;

		void AddDruckAuftrag(int doc, string fileName, string druckart, bool sofortLöschen);
		
		bool AskFor(string text) ;

		void ShowErrorMessage(string text, string title) ;

		void ResetEinstellungen() ;

		void SaveEinstellungen() ;

		string Read( string name , bool required ) ;

		void Write( string name , string val ) ;
	}
}
