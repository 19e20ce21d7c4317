namespace VELVORA.Core.Contracts.Phone
{
    /// <summary>
    /// This requests a call to the number.
    /// </summary>
    public interface ITapiCallRequester
	{
		/// <summary>
		/// Ruft die Nummer an
		/// </summary>
		/// <param name="number"></param>
		void Call(string number);
	}
}
