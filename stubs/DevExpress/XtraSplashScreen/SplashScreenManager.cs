// Stand-in for DevExpress (DevExpress.XtraSplashScreen.SplashScreenManager): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraWaitForm;

namespace DevExpress.XtraSplashScreen;

public class SplashScreenManager {
    static Form form;
    public static SplashScreenManager Default { get; private set; }
    /// <summary>Shows a wait or splash form of the given type without blocking.</summary>
    public static void ShowForm(Form parentForm, Type formType, bool useFadeIn, bool useFadeOut, SplashFormStartPosition startPosition) {
        CloseDefaultWaitForm();
        form = (Form)Activator.CreateInstance(formType);
        form.StartPosition = parentForm == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
        form.Show(parentForm);
        Default = new SplashScreenManager { ActiveSplashFormTypeInfo = new TypeInfo(formType.FullName) };
    }
    public static void CloseDefaultWaitForm() { form?.Close(); form = null; Default = null; }
    public static void ShowFluentSplashScreen(FluentSplashScreenOptions options) {
        CloseDefaultWaitForm();
        form = new FluentSplashScreenForm(options);
        form.Show();
        Default = new SplashScreenManager { ActiveSplashFormTypeInfo = new TypeInfo(form.GetType().FullName) };
    }
    public static void CloseForm() => CloseDefaultWaitForm();
    /// <summary>Update shows the options' subtitle on the fluent splash form.</summary>
    public void SendCommand(Enum cmd, object arg) { if (form is FluentSplashScreenForm fluent && Equals(cmd, FluentSplashScreenCommand.Update)) fluent.Apply((FluentSplashScreenOptions)arg); }
    public TypeInfo ActiveSplashFormTypeInfo { get; private set; }
    public bool IsSplashFormVisible => form?.Visible == true;
    public void SetWaitFormCaption(string caption) => (form as WaitForm)?.SetCaption(caption);
    public void SetWaitFormDescription(string description) => (form as WaitForm)?.SetDescription(description);
}
