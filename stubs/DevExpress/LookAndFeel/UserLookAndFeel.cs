// Stand-in for DevExpress (DevExpress.LookAndFeel.UserLookAndFeel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.LookAndFeel;

public class UserLookAndFeel {
    public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
    public LookAndFeelStyle Style { get; set; }
    public string SkinName { get; set; }
    public string ActiveSkinName => SkinName;
    public bool CompactUIModeForced { get; private set; }
    /// <summary>Keeps the skin name and raises StyleChanged when it changes.</summary>
    public void SetSkinStyle(string skinName) { if (SkinName == skinName) return; SkinName = skinName; StyleChanged?.Invoke(this, EventArgs.Empty); }
    public static void ForceCompactUIMode(bool force, bool updateSkin) { if (Default.CompactUIModeForced == force) return; Default.CompactUIModeForced = force; if (updateSkin) Default.StyleChanged?.Invoke(Default, EventArgs.Empty); }
    /// <summary>Goes back to the default look: no skin of its own.</summary>
    public void Reset() => SetSkinStyle(null);
    public event EventHandler StyleChanged;
}
