// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SpellCheckerDictionaryBase): plain Windows Forms, no look and feel of its own.
using System.Globalization;

namespace DevExpress.XtraSpellChecker;

public abstract class SpellCheckerDictionaryBase {
    public string DictionaryPath { get; set; }
    public CultureInfo Culture { get; set; }
    public bool CaseSensitive { get; set; }
}
