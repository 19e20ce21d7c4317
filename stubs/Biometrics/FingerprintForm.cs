// Stands in for VELVORA.Biometrics.FingerprintForm, the window that asks for a finger on the reader; no reader is
// attached, so it is never shown.
using System.Windows.Forms;

namespace VELVORA.Biometrics
{
    public class FingerprintForm : Form, IFingerprintUi
    {
    }
}
