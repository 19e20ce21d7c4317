// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SpellCheckerCustomDictionary): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSpellChecker;

public class SpellCheckerCustomDictionary : SpellCheckerDictionaryBase {
    public string AlphabetPath { get; set; }
}
