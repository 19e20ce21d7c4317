/*
 * Runs a two-step wizard in which each step control is resolved from its own child Autofac
 * lifetime scope. That scope is disposed together with the step. The scope travels with the step
 * in its Tag, so RemoveCurrentStep and Dispose can find it again. When the form closes, a positive
 * static AuftragID opens the MDI forms "Auftrag" and "Schriftverkehr" for that ID, and the value
 * is then reset to zero.
 */
using Autofac;
using VELVORA.GEObüro.ML;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms
{
    public class AuftragNeu : WizardBase
    {
        /// <summary>
        /// Shared by all instances: a value above zero at close makes OnFormClosed open the
        /// follow-up forms, and OnFormClosed clears it afterwards.
        /// </summary>
        public static int AuftragID;
        private System.ComponentModel.IContainer components;
        private readonly ILifetimeScope context;

        public AuftragNeu(ILifetimeScope context) : base(ml.ml_string(166, "Auftrag anlegen"))
        {
            this.context = context;
            InitializeComponent();

        }

        protected override Controls.WizardStep CreateWizardStepBy(Type type)
        {
            // Each step gets its own child scope, so the step's dependencies are released along
            // with that step rather than living as long as the wizard's scope.
            var scope = context.BeginLifetimeScope();
            var wizardStep = (Controls.WizardStep)scope.Resolve(type);
            // The scope is kept in Tag so that RemoveCurrentStep and Dispose can dispose it later.
            // Anything that overwrites a step's Tag breaks that.
            wizardStep.Tag = scope;
            return wizardStep;
        }

        /// <summary>
        /// WizardBase.RemoveStep calls this after the step has left Controls but before it is
        /// disposed and cleared, so CurrentStep still points to the leaving step here.
        /// </summary>
        protected override void RemoveCurrentStep()
        {
            base.RemoveCurrentStep();
            ((ILifetimeScope)CurrentStep.Tag).Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Only the step shown at close still holds a scope. Steps left earlier had theirs
                // disposed in RemoveCurrentStep.
                if (CurrentStep != null)
                {
                    ((ILifetimeScope)CurrentStep.Tag).Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragNeu));
            this.SuspendLayout();
            // 
            // AuftragNeu
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "AuftragNeu";
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Runs from the WizardBase constructor, before this class's constructor body has stored
        /// context, so it must not use context. The array order is the order the wizard walks
        /// through.
        /// </summary>
        protected override void InitSchritte()
        {
            _schritte = new Type[]
                            {
                                typeof (Controls.AuftragNeuAuftrag),
                                typeof (Controls.AuftragNeuAdressen)
                            };
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (AuftragNeu.AuftragID > 0)
            {
                var id = AuftragNeu.AuftragID.ToString();
                GEObüroMain.gbform.ShowMdiForm("Auftrag", id);
                GEObüroMain.gbform.ShowMdiForm("Schriftverkehr", id);
            }

            // Reset after use so that the next wizard does not reopen the same ID.
            AuftragNeu.AuftragID = 0;
            base.OnFormClosed(e);
        }
    }
}
