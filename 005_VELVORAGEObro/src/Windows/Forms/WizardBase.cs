/*
 * Base form for step-by-step wizards. Subclasses list step types in InitSchritte, and the form
 * shows one step control at a time, built by CreateWizardStepBy and docked beside a button panel.
 * Moving forward or back first asks the current step to Save. Only if that succeeds is the step
 * disposed and the new one built, so a step keeps nothing between visits except what Save stores.
 * Finish saves and closes; Abort closes without saving. The last constructed wizard is exposed
 * through a static property, and disposing any wizard clears it.
 */
using Autofac;
using DevExpress.XtraEditors;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class WizardBase : GBForm
    {
        private static WizardBase activeWizard;
        /// <summary>
        /// aktiver Wizard
        /// </summary>
        public static WizardBase ActiveWizard
        {
            get
            {
                return activeWizard;
            }
        }

        private GBPanel panel1;
        protected SimpleButton prev;
        protected SimpleButton next;
        protected SimpleButton finish;
        protected SimpleButton Abort;
        /// <summary>
        /// Container für Steps, die angezeigt werden sollen
        /// </summary>
        protected WizardStep _currentStep = null;
        /// <summary>
        /// Die Klassen, die als Steps geladen werden
        /// </summary>
        protected Type[] _schritte = new Type[] { };
        /// <summary>
        /// der Index zum aktuellen Step
        /// </summary>
        protected int _schritt = -1;
        /// <summary>
        /// Shown only for steps with SupportsAccept. While it is visible, RemoveStep calls the
        /// step's Accept before Save.
        /// </summary>
        protected SimpleButton Accept;
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        private WizardBase()
            : this(string.Empty)
        {
        }

        public WizardBase(string name) :
            base(name)
        {
            InitializeComponent();
            this.Name = name;
            // The subclass's InitSchritte runs here, inside the base constructor, before the
            // subclass constructor body. It is skipped at design time, leaving _schritte empty.
            if (!GEObüroMain.DesignTime)
            {
                InitSchritte();
            }
            activeWizard = this;
            this.HelpUri.CustomHelpUri += new EventHandler<HelpUriEventArgs>(HelpUri_CustomHelpUri);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clears the static reference, whichever wizard it points to.
                activeWizard = null;
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode f??r die Designerunterst??tzung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor ge??ndert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WizardBase));
            this.panel1 = new Core.Forms.GBPanel();
            this.Accept = new DevExpress.XtraEditors.SimpleButton();
            this.Abort = new DevExpress.XtraEditors.SimpleButton();
            this.finish = new DevExpress.XtraEditors.SimpleButton();
            this.next = new DevExpress.XtraEditors.SimpleButton();
            this.prev = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Accept);
            this.panel1.Controls.Add(this.Abort);
            this.panel1.Controls.Add(this.finish);
            this.panel1.Controls.Add(this.next);
            this.panel1.Controls.Add(this.prev);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // Accept
            // 
            resources.ApplyResources(this.Accept, "Accept");
            this.Accept.Name = "Accept";
            this.Accept.Click += new System.EventHandler(this.Accept_Click);
            // 
            // Abort
            // 
            resources.ApplyResources(this.Abort, "Abort");
            this.Abort.Name = "Abort";
            this.Abort.Click += new System.EventHandler(this.Abort_Click);
            // 
            // finish
            // 
            resources.ApplyResources(this.finish, "finish");
            this.finish.Name = "finish";
            this.finish.Click += new System.EventHandler(this.finish_Click);
            // 
            // next
            // 
            resources.ApplyResources(this.next, "next");
            this.next.Name = "next";
            this.next.Click += new System.EventHandler(this.next_Click);
            // 
            // prev
            // 
            resources.ApplyResources(this.prev, "prev");
            this.prev.Name = "prev";
            this.prev.Click += new System.EventHandler(this.prev_Click);
            // 
            // WizardBase
            // 
            this.AcceptButton = this.Accept;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "WizardBase";
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// aktueller Step
        /// </summary>
        public WizardStep CurrentStep
        {
            get
            {
                return _currentStep;
            }
        }

        /// <summary>
        /// Methode zum Initieren der Steps
        /// </summary>
        protected virtual void InitSchritte()
        { }

        /// <summary>
        /// Wird nach dem Schließen eines Steps aufgerufen um z.B. verknüpften Ressourcen freizugeben
        /// </summary>
        protected virtual void RemoveCurrentStep()
        { }

        /// <summary>
        /// Der Schritt wird aus dem Wizard entfernt. Dazu wird erst Save() aufgerufen, bei Erfolg wird
        /// das Element aus den Controls entfernt und disposed
        /// </summary>
        /// <returns></returns>
        private bool RemoveStep()
        {
            // Without a current step there is nothing to save, so the move is allowed.
            if (_currentStep != null)
            {
                try
                {
                    // Accept's visibility mirrors the step's SupportsAccept, as set in
                    // SetButtonsVisible. Its return value is ignored here; only Save decides.
                    if (Accept.Visible)
                    {
                        _currentStep.Accept();
                    }


                    // A false Save keeps the step shown and blocks the move, with no message.
                    if (!_currentStep.Save())
                    {
                        return false;
                    }

                    SaveSettings();
                }
                catch (Exception ex)
                {
                    // Exceptions from Accept, Save or SaveSettings are shown to the user and also
                    // block the move.
                    CoreFactory.CreateUserCommunicator(this).Error("Wizard", string.Format(ML.ml.ml_string(2779, "Daten konnten nicht gespeichert werden: {0}"), ex.Message ));
                    return false;
                }

                // Order matters. The step leaves Controls first. Then subclasses release related
                // resources in RemoveCurrentStep while _currentStep still points to the step. Only
                // then is it disposed and cleared.
                Controls.Remove(_currentStep);
                RemoveCurrentStep();
                _currentStep.Dispose();
                _currentStep = null;
            }
            return true;
        }

        /// <summary>
        /// der Schritt an Position i wird geladen
        /// </summary>
        /// <param name="i">Index, an dem der Schritt angezeigt wird</param>
        protected void LoadSchritt(int i)
        {
            // Moving back runs Save as well. An index past the end removes the current step but
            // loads nothing; an index of -1 (back on the first step) leaves the current step as it is.
            if (i < 0)
                return;

            bool ok = RemoveStep();
            int schritte = _schritte.GetLength(0);

            // _schritt only changes when a new step is created, so after a failed Save the index
            // still matches the shown step.
            if (ok && i < schritte)
            {
                _schritt = i;
                _currentStep = CreateWizardStep();

                // A null step leaves the wizard without a current step, and _schritt already holds
                // the new index.
                if (_currentStep == null)
                    return;

                InitControl(_currentStep);
                SettingsController.Restore();

                // Example: with 2 steps, index 1 gives 1 + 1 == 2, so the last step shows finish
                // instead of next.
                bool ende = _schritt + 1 == schritte;
                SetButtonsVisible(ende);
                SetAcceptButton(ende);

                _currentStep.Focus();
            }
        }

        private void SetAcceptButton(bool ende)
        {
            // Enter goes to Accept when the step supports it. Otherwise it goes to finish on the
            // last step and to next before it.
            AcceptButton = _currentStep.SupportsAccept ? Accept : ende ? finish : (IButtonControl)next;
        }

        private void SetButtonsVisible(bool ende)
        {
            Accept.Visible = _currentStep.SupportsAccept;
            next.Visible = !ende;
            finish.Visible = ende;
        }

        /// <summary>
        /// initialisiert den Schritt zum Anzeigen im Wizard
        /// </summary>
        /// <param name="control">Schritt</param>
        private void InitControl(WizardStep control)
        {
            control.Dock = DockStyle.Fill;
            this.Controls.Add(control);
            // Steps that set ShowButtons to false are shown without the wizard's button panel.
            panel1.Visible = control.ShowButtons;
            // Child index 0 puts the step at the front of the z-order, so with Dock Fill it takes
            // the space left by the already docked button panel.
            this.Controls.SetChildIndex(control, 0);
        }

        /// <summary>
        /// erzeugt den Schritt, der angezeigt werden soll
        /// </summary>
        /// <returns></returns>
        protected WizardStep CreateWizardStep()
        {
            Type type = _schritte[_schritt];
            return CreateWizardStepBy(type);
        }

        protected virtual WizardStep CreateWizardStepBy(Type type)
        {
            // The default path requires a public parameterless constructor. Without one,
            // GetConstructor returns null and the Invoke call fails.
            var ctor = type.GetConstructor(new Type[] { });
            var args = new object[] { };

            return (WizardStep)ctor.Invoke(args);
        }

        #region Button-Events

        private void next_Click(object sender, EventArgs e)
        {
            // Moving focus to next takes it off the step's editors first, so their validation runs
            // before the step is saved.
            if (!next.Focused)
            {
                this.next.Focus();
            }
            LoadSchritt(_schritt + 1);
        }

        private void prev_Click(object sender, EventArgs e)
        {
            LoadSchritt(_schritt - 1);
        }

        private void finish_Click(object sender, EventArgs e)
        {
            // Unlike RemoveStep, finish calls neither Accept nor SaveSettings. A false Save keeps
            // the wizard open.
            if (_currentStep != null)
            {
                if (_currentStep.Save())
                    Close();
            }
        }
        #endregion

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Only the first showing loads step 0; a step already present is kept.
            if (_currentStep == null)
            {
                LoadSchritt(0);
            }
        }

        private void Abort_Click(object sender, EventArgs e)
        {
            // Clearing the reference means no Save runs. The step control stays in Controls and
            // goes with the form.
            _currentStep = null;
            Close();
        }

        private void Accept_Click(object sender, EventArgs e)
        {
            // A successful Accept moves the Enter key to next; otherwise Enter stays on Accept.
            if (_currentStep.Accept())
            {
                AcceptButton = next;
            }
            else
            {
                AcceptButton = Accept;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // With no accept button, Enter on anything but a Button is turned into a Tab, which
            // moves focus to the next control.
            if (keyData == Keys.Return && AcceptButton == null && !(this.ActiveControl is Button))
            {
                SendKeys.SendWait("{TAB}");
                return true;
            }
            else
            {
                return base.ProcessCmdKey(ref msg, keyData);
            }
        }

        private void HelpUri_CustomHelpUri(object sender, HelpUriEventArgs e)
        {
            // Spaces in the step name become underscores. Example: a step named "A B" appends
            // "#A_B" to the help link.
            e.Uri = e.Uri + "#" + _currentStep.SchrittName.Replace(" ", "_");
        }
    }
}
