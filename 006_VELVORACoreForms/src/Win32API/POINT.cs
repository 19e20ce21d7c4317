namespace VELVORA.Core.Forms.Win32API
{
    /// <summary>
    /// A point in screen or client coordinates, as the API passes it.
    /// </summary>
    public struct POINT
    {
        public int x;
        public int y;
    }
}
