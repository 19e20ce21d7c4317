// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SharedDictionaryStorage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSpellChecker;

public class SharedDictionaryStorage : Component {
    public List<SpellCheckerDictionaryBase> Dictionaries { get; } = new List<SpellCheckerDictionaryBase>();
}
