namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	/// <summary>
	/// Master data settings for INFOMA. ToString is redeclared so implementers give their own text
	/// form.
	/// </summary>
	public interface IInfomaEinstellungStammdaten
	{
		/// <summary>
		/// ExterneKontonummer is the default, the first member of InfomaStammdatenFeld5.
		/// </summary>
		InfomaStammdatenFeld5 Feld5ExterneKontonummer { get ; set ; }

		bool AdressNummerAusgeben { get ; set ; }

		/// <summary>
		/// Switches master data output as a whole. The other settings matter only when it is on.
		/// </summary>
		bool Aktiv { get ; set ; }

		bool TitelAusgeben { get ; set ; }

		/// <summary>
		/// Decides whether first name and surname are written to separate fields.
		/// </summary>
		bool VorUndNachnameTrennen { get ; set ; }

		string DKBuchungsgruppe { get ; set ; }

		string GeschäftsBuchungsgruppe { get ; set ; }

		string ToString();

		bool AnredecodeAusgeben { get ; set ; }
	}
}
