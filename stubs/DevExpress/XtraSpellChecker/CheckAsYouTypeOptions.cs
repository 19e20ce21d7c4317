// Stand-in for DevExpress (DevExpress.XtraSpellChecker.CheckAsYouTypeOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraSpellChecker;

public class CheckAsYouTypeOptions {
    public bool CheckControlsInParentContainer { get; set; }
}
