/*
 * Shows a DevExpress wait form for a shared WaitController and keeps its caption and description
 * in sync. One instance is built in the static constructor. The controller's ShowForm, CloseForm
 * and PropertyChanged events drive it. Every splash-screen change goes through Invoke, which
 * marshals onto ParentForm's thread when ParentForm is set and requires it. The controller gets a
 * callback reporting whether ParentForm is set.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraWaitForm;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using NLog;

namespace VELVORA.Core.Forms.Views
{
    public class WaitView : IView, INestedController
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private IWaitController waitController;

        public static readonly WaitView Instance;

        /// <summary>
        /// Casts back the controller of Instance, which is the WaitController created in the static
        /// constructor.
        /// </summary>
        public static IWaitController WaitController => (IWaitController)Instance.Controller;

        public IControllerBase Controller { get; }

        /// <summary>
        /// Owner of the wait form and target for thread marshaling; while it is null, actions run
        /// on the calling thread and the form has no owner.
        /// </summary>
        public static Form ParentForm = null;

        static WaitView()
        {
            Instance = new WaitView(new WaitController(() => ParentForm != null));
        }

        protected WaitView(IWaitController controller)
        {
            waitController = controller;
            Controller = waitController;

            waitController.CloseForm += WaitController_Close;
            waitController.ShowForm += WaitController_ShowForm;

            ((INotifyPropertyChanged)Controller).PropertyChanged += Notify_PropertyChanged;
        }

        private void Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes made while no wait form is shown are ignored; ShowWaitFormDirect copies the
            // current texts when the form appears.
            if (!IsFormVisible())
                return;

            if (e.PropertyName == nameof(IWaitController.Caption))
                SetWaitFormCaption();

            if (e.PropertyName == nameof(IWaitController.Description))
                SetWaitFormDescription();
        }

        private void SetWaitFormDescription()
        {
            Invoke(SetWaitFormDescriptionDirect);
        }

        private void SetWaitFormCaption()
        {
            Invoke(SetWaitFormCaptionDirect);
        }

        private void SetWaitFormCaptionDirect()
        {
            LogWriter.Trace(logger, this, "Caption: " + waitController.Caption, null);
            try
            {
                // InvalidOperationException from the splash manager is swallowed, so a failed
                // update leaves the form's text as it was.
                SplashScreenManager.Default?.SetWaitFormCaption(waitController.Caption);
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void SetWaitFormDescriptionDirect()
        {
            LogWriter.Trace(logger, this, "Caption: " + waitController.Description, null);
            try
            {
                if (CanShowWaitFormMessage())
                    SplashScreenManager.Default?.SetWaitFormDescription(waitController.Description);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Descriptions are pushed only when nothing is active or the active splash type name ends
        /// with the DemoWaitForm or GBWaitForm name.
        /// </summary>
        private bool CanShowWaitFormMessage()
        {
            return SplashScreenManager.Default == null || SplashScreenManager.Default.ActiveSplashFormTypeInfo == null || SplashScreenManager.Default.ActiveSplashFormTypeInfo.TypeName.EndsWith(typeof(DemoWaitForm).Name) || SplashScreenManager.Default.ActiveSplashFormTypeInfo.TypeName.EndsWith(typeof(GBWaitForm).Name);
        }

        private static bool IsFormVisible()
        {
            // With no default splash manager, the form counts as not visible.
            bool result = SplashScreenManager.Default?.IsSplashFormVisible ?? false;
            LogWriter.Trace<WaitView>(logger, string.Format("{0}", result));
            return result;
        }

        private void WaitController_ShowForm()
        {
            LogWriter.Debug(logger, this, (string)null, null);

            // A show request while the form is already visible only refreshes its texts instead of
            // opening a second form.
            if (IsFormVisible())
            {
                SetWaitFormCaption();
                SetWaitFormDescription();
            }
            else
                ShowWaitForm();
        }

        private void ShowWaitForm()
        {
            LogWriter.Debug(logger, this, (string)null, null);
            Invoke(ShowWaitFormDirect);
        }

        private void Invoke(Action action)
        {
            if (InvokeRequired())
            {
                LogWriter.Debug(logger, this, "InvokeRequired", null);
                // Control.Invoke blocks until the UI thread has run the action.
                ParentForm.Invoke(action);
            }
            else
            {
                LogWriter.Debug(logger, this);
                action();
            }
        }

        private bool InvokeRequired()
        {
            return ParentForm?.InvokeRequired ?? false;
        }

        private void ShowWaitFormDirect()
        {
            LogWriter.Debug(logger, this);
            // Opens a GBWaitForm owned by ParentForm, then pushes the current texts. Unlike the
            // update methods, this path neither catches InvalidOperationException nor checks
            // CanShowWaitFormMessage.
            SplashScreenManager.ShowForm(ParentForm, typeof(GBWaitForm), true, true, SplashFormStartPosition.Default);
            SplashScreenManager.Default.SetWaitFormCaption(waitController.Caption);
            SplashScreenManager.Default.SetWaitFormDescription(waitController.Description);
        }

        private void WaitController_Close()
        {
            LogWriter.Debug(logger, this);
            // Closing is skipped when no form is visible, and CloseWaitForm checks again on the UI
            // thread before closing.
            if (!IsFormVisible())
                return;

            Invoke(CloseWaitForm);
        }

        public void SymptomGEObüroIstImmerImVordergrund()
        {
            LogWriter.Debug(logger, this);
            // Runs after each close on the UI thread and clears ParentForm's TopMost only when it
            // is set.
            if (ParentForm?.TopMost ?? false)
                ParentForm.TopMost = false;
        }

        private void CloseWaitForm()
        {
            LogWriter.Debug(logger, this);
            if (IsFormVisible())
            {
                LogWriter.Debug(logger, this, "SplashScreenManager.CloseDefaultWaitForm");
                SplashScreenManager.CloseDefaultWaitForm();
            }

            SymptomGEObüroIstImmerImVordergrund();
        }


        public bool? Show()
        {
            LogWriter.Debug(logger, this);
            // Hands the controller its own current caption and description; the form appears only
            // if the controller raises ShowForm. The result is always null.
            waitController.Show(waitController.Caption, waitController.Description, null);
            return null;
        }
    }
}
