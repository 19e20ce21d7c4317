namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public enum InfomaStammdatenFeld5
	{
		/// <summary>
		/// ExterneKontonummer is the default value.
		/// </summary>
		ExterneKontonummer,
		ExterneBelegRechnungsnummer,
	}
}
