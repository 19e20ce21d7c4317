// Stand-in for DevExpress (DevExpress.Dialogs.Core.Localization.DialogsLocalizer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Dialogs.Core.Localization;

public class DialogsLocalizer {
    public virtual string GetLocalizedString(DialogsStringId id) => id.ToString();
}
