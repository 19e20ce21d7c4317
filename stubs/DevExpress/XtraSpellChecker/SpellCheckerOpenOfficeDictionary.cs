// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SpellCheckerOpenOfficeDictionary): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSpellChecker;

public class SpellCheckerOpenOfficeDictionary : SpellCheckerDictionaryBase {
    public string GrammarPath { get; set; }
}
