namespace VELVORA.GEObüro.Contracts.SFibu.IO
{
	public enum InfomaStammdatenFeld5
	{
		/// <summary>
		/// Standard is the default value.
		/// </summary>
		Standard,
		Externe_Belegnummer,
	}
}
