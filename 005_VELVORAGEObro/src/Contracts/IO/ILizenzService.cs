namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// The licence service of the licence dialog: shows the office's licence and fetches an
    /// updated licence file.
    /// </summary>
    public interface ILizenzService
    {
        void ShowLizenzInfo();

        /// <summary>
        /// True when a new licence file was stored (the program then has to be restarted).
        /// </summary>
        bool AktualisiereLizenz();
    }
}
