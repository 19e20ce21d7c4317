namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// Window message numbers.
    /// </summary>
    public static class WMessages
    {
        public const int WM_PASTE = 0x0302;
        public const int WM_MOUSEWHEEL = 0x020A;
    }
}
