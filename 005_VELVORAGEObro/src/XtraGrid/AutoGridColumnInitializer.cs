using DevExpress.XtraGrid;
using System.ComponentModel;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.XtraGrid
{
    /// <summary>
    /// The grid column initializer of the program: its column manager knows the program's editors
    /// (Editors.IoC), and the grid it is given gets the shared grid behaviour, with copy and paste
    /// through <see cref="Clipboard"/>.
    /// </summary>
    public class AutoGridColumnInitializer : AutoGridColumnInitializerCore
    {
        public AutoGridColumnInitializer()
        {
            if (System.Windows.Forms.Designer.DesignMode)
                return;

            Editors.IoC.Register(AutoGridColumnManager.ContainerBuilder);
        }

        /// <summary>
        /// The clipboard the grid copies rows through; PrepareDataObject lets a caller change the
        /// copied rows before they reach the clipboard.
        /// </summary>
        [Browsable(false)]
        public IClipboard Clipboard { get; } = new ClipboardAccess();

        [DefaultValue(null)]
        public new GridControl GridControl
        {
            get { return base.GridControl; }
            set
            {
                base.GridControl = value;
                if (value == null || System.Windows.Forms.Designer.DesignMode)
                    return;

                new GridControlInitializer(value, () => LoadData(true), Clipboard, GEObüroMain.gbform?.GridFont,
                    view => AutoGridColumnManager.GetByView(view), () => AutoGridColumnManager.Context);
            }
        }
    }
}
