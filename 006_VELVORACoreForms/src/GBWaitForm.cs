using DevExpress.XtraWaitForm;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// The program's wait form: a caption and a description of what it waits for.
    /// </summary>
    public class GBWaitForm : WaitForm
    {
    }
}
