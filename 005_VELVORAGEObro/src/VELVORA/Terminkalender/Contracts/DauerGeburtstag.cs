namespace VELVORA.Terminkalender.Contracts
{
	/// <summary>
	/// How long a virtual birthday appointment lasts: the whole day or one hour.
	/// </summary>
	public enum DauerGeburtstag
	{
		Ganztägig,
		EineStunde,
	}
}
