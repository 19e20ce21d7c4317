/*
 * Holds a dialog's settings as a list serialized to XML as DictionaryEntry elements. The dialog
 * fills the list when this object is created, and ApplySettingsTo hands it back to a dialog.
 */
using System.Collections;
using System.Xml.Serialization;

namespace VELVORA.Core.Forms {
    public class DialogKonfiguration  {
        [XmlElement(Type=typeof(DictionaryEntry))]
        public ArrayList Settings { get; set; } = new ArrayList();

        public DialogKonfiguration() {}

        public DialogKonfiguration(IKonfigurierbarerDialog adr, object focusedControl) : this() {
            adr.SaveDialogKonfigurationTo(this.Settings, focusedControl);
        }
        public void ApplySettingsTo(IKonfigurierbarerDialog adr) {
            adr.RestoreDialogKonfigurationFrom(this.Settings);
        }
    }
}
