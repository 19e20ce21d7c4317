using System;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// A database error told to the user in plain words; Sender is the control whose input caused
    /// it, so that the page holding that control can be shown.
    /// </summary>
    public class DataBaseException : ApplicationException
    {
        public DataBaseException(string message, Exception innerException, object sender)
            : base(message, innerException)
        {
            Sender = sender;
        }

        public object Sender { get; }
    }
}
