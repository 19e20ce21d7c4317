// Stand-in for DevExpress (DevExpress.Dialogs.Core.Localization.DialogsStringId): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Dialogs.Core.Localization;

public enum DialogsStringId {
    NewFolder,
    BrowseFolderButtonOK,
    BrowseFolderButtonCancel
}
