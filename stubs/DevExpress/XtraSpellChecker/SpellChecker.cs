// Stand-in for DevExpress (DevExpress.XtraSpellChecker.SpellChecker): plain Windows Forms, no look and feel of its own.
// A spelling engine is not rebuilt: the stand-in keeps its settings and marks no word.
using System.Globalization;

namespace DevExpress.XtraSpellChecker;

public class SpellChecker : Component {
    public SpellCheckMode SpellCheckMode { get; set; }
    public CheckAsYouTypeOptions CheckAsYouTypeOptions { get; } = new CheckAsYouTypeOptions();
    public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;
    /// <summary>The container whose text editors are checked while typing.</summary>
    public Control ParentContainer { get; set; }
    public List<SpellCheckerDictionaryBase> Dictionaries { get; } = new List<SpellCheckerDictionaryBase>();
}
