// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SpellCheckMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSpellChecker;

public enum SpellCheckMode {
    OnDemand, AsYouType
}
