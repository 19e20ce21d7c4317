/*
 * Dialog form for entering one line of text. The constructor builds the designer layout and passes
 * the two empty space items beside the buttons to CenterLayoutItemInitializer. The static Show
 * sets up a text provider and delegates to a generic control box.
 */
using System.Windows.Forms;
using VELVORA.Core.Forms.Initializer;

namespace VELVORA.Core.Forms;

 public partial class XtraInputBox : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// XtraInputBox initialisieren.
        /// </summary>
        public XtraInputBox()
        {
            InitializeComponent();

            // The returned instance is not kept.
            _ = new CenterLayoutItemInitializer(this, emptySpaceItem1, emptySpaceItem2);
        }

        #region Überladungen


        public static string Show(Form owner, string title, string text, string eingabe = null)
        {
            // The optional preset text becomes the provider's starting value, and what
            // XtraControlBox<string>.Show returns is passed back unchanged.
            TextEditProvider provider = new(false)
            {
                Value = eingabe
            };

            return XtraControlBox<string>.Show(owner, title, text, provider, false);
        }

        #endregion

    }
