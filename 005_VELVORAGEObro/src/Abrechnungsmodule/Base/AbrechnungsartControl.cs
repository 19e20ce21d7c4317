/*
 * Base user control for the input panels in an Abrechnungsart dialog; it ties one
 * AbrechnungsartBerechnung to the child controls it contains. Setting Abrechnungsart renames the
 * control. Init then passes that calculation to every nested IBerechnungControl and rebuilds
 * autoBinding against it. For newly added entries, Init also calls the LoadInitDataIntoControl
 * hook. Saved settings go through settingsStoreProvider1, and OnSettingsSet reads the added flag
 * that only Init sets, so Init must run before the settings are applied for
 * AssignSettingsForAddedAbrechnungsart to fire. The group helpers follow a dotted tag path by
 * reflection to a sub-calculation and expand the group when that calculation holds data or is the
 * main item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Components;
using NLog;
using DevExpress.XtraEditors;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base {
    /// <summary>
    /// Diese Basisklasse ist in allen Controls, die im Dialog einer Abrechnungsart als Wegzeiteneingabe usw. benutzt werden.
    /// </summary>
    public class AbrechnungsartControl : XtraUserControl, ISettings {
        /// <summary>
        /// Set by Init and read by OnSettingsSet, so saved input values are restored only for
        /// entries that were just added.
        /// </summary>
        private bool added;

        protected AufteilungsExtender aufteilungsExtender;
        protected AutoBinding autoBinding;
        private System.ComponentModel.IContainer components;
        public SettingsStoreProvider settingsStoreProvider1;
        /// <summary>
        /// Backing field for Abrechnungsart; the getter hides it in design mode.
        /// </summary>
        private AbrechnungsartBerechnung abrechnungsart;
        protected readonly IUserCommunicator userCommunicator;

        /// <summary>
        /// Returns null in design mode, and also when the hosting form is not an
        /// AbrechnungsartDetailForm, because the as cast yields null.
        /// </summary>
        public AbrechnungsartDetailForm Form
        {
            get
            {
                if (Designer.DesignMode)
                    return null;

                return FindForm() as AbrechnungsartDetailForm;
            }
        }

        [System.ComponentModel.DefaultValue(null)]
        public DataRow Row { get; set; }

        [System.ComponentModel.DefaultValue(null)]
        public AbrechnungsartBerechnung Abrechnungsart {
            get
            {
                if (Designer.DesignMode)
                    return null;

                return this.abrechnungsart;
            }
            set
            {
                if (Designer.DesignMode)
                    return;

                this.abrechnungsart = value;
                // Name is built from the module short name, an underscore, and the default name
                // with spaces turned into underscores; e.g. Kurzname "AB" and DefaultName "Neue
                // Leistung" give "AB_Neue_Leistung".
                Name = this.abrechnungsart.Abrechnungsmodul.Kurzname + "_" + this.abrechnungsart.DefaultName.Replace(" ", "_");
            }
        }

        public AbrechnungsartControl() {
            this.InitializeComponent();

            // Design-time instances stop here, so they get no userCommunicator and no Load
            // handler.
            if (Designer.DesignMode)
                return;

            userCommunicator = CoreFactory.CreateUserCommunicator(this);
            Load += AbrechnungsartControl_Load;
        }

        /// <summary>
        /// Attaches a LayoutAutoResetInitializer only when the first child is a DevExpress
        /// LayoutControl, then unsubscribes itself so the handler cannot run a second time.
        /// </summary>
        private void AbrechnungsartControl_Load(object sender, EventArgs e) {
            if (Controls.Count > 0 && Controls[0] is DevExpress.XtraLayout.LayoutControl) {
                new LayoutAutoResetInitializer((DevExpress.XtraLayout.LayoutControl)Controls[0]);
            }

            Load -= AbrechnungsartControl_Load;
        }

        /// <summary>
        /// Order matters: the calculation reaches the child controls first, then the bindings are
        /// rebuilt, and only for added entries does the initial-data hook run after binding.
        /// </summary>
        public virtual void Init(bool added, IEnumerable<AbrechnungsartBerechnung> currentBerechnungen) {
            this.added = added;

            this.initBerechnungsControls(this);

            // Clearing first means a repeated Init starts from no bindings instead of adding a
            // second set.
            this.autoBinding.ClearBindings();
            this.autoBinding.BindControls(this.Abrechnungsart);

            if (added)
                LoadInitDataIntoControl();
        }

        /// <summary>
        /// Empty hook that derived controls override to fill starting values for a newly added
        /// entry.
        /// </summary>
        public virtual void LoadInitDataIntoControl() {
        }

        /// <summary>
        /// Depth-first walk over the whole control tree, starting with this control itself; every
        /// IBerechnungControl at any depth receives the same Abrechnungsart.
        /// </summary>
        private void initBerechnungsControls(Control control) {
            if (control is IBerechnungControl)
                ((IBerechnungControl)control).SetBerechnung(this.Abrechnungsart);

            if (control.HasChildren) {
                foreach (Control childcontrol in control.Controls) {
                    this.initBerechnungsControls(childcontrol);
                }
            }
        }

        /// <summary>
        /// Reports this control and its calculation when IsHauptLeistung is set; otherwise it
        /// returns null and control stays null. Derived controls may override it.
        /// </summary>
        public virtual AbrechnungsartBerechnung GetHauptLeistung(out Control control) {
            control = null;

            if (this.Abrechnungsart.IsHauptLeistung) {
                control = this;
                return this.Abrechnungsart;
            }

            return null;
        }

        public virtual void AcceptChanges() {
        }

        /// <summary>
        /// A null tag shows an info message and keeps the group collapsed. An empty or whitespace
        /// tag is not treated as an error and resolves to the control's own Abrechnungsart.
        /// </summary>
        protected virtual bool ShouldExpandGroup(string tag, string gruppenName) {
            if (tag == null) {
                // Fehlermeldung laufzeit
                userCommunicator.Info("Erstellen des Leistungsdialogs", string.Format(ml.ml_string(4377, "Der Gruppe '{0}' wurde kein Tag festgelegt."), gruppenName));
                return false;
            }

            AbrechnungsartBerechnung berechnung = getBerechnung(tag);
            return ShouldExpandGroup(berechnung);
        }

        protected virtual bool ShouldExpandGroup(AbrechnungsartBerechnung berechnung) {
            // Expands when the calculation has content or is the main item, even if it is empty.
            return !berechnung.IsEmpty() || berechnung.IsHauptLeistung;
        }

        /// <summary>
        /// An empty or whitespace tag returns Abrechnungsart itself; otherwise the trimmed tag is
        /// followed as a property path starting at Abrechnungsart.
        /// </summary>
        protected AbrechnungsartBerechnung getBerechnung(string tag) {
            AbrechnungsartBerechnung o = this.Abrechnungsart;

            tag = tag?.Trim();

            if (!string.IsNullOrWhiteSpace(tag)) {
                o = getPropertyValue(o, tag);
            }

            return o;
        }

        /// <summary>
        /// Follows a dotted path one segment per recursion: for "A.B" it reads property A of o,
        /// then calls itself with "B" on that value. Only the final value is cast to
        /// AbrechnungsartBerechnung; values in between may be of any type.
        /// </summary>
        private AbrechnungsartBerechnung getPropertyValue(object o, string propertyName) {
            string[] value = propertyName.Split(".".ToCharArray());
            o = o.GetType().GetProperty(value[0]).GetValue(o, null);

            if (value.Length > 1) {
                // Drops the first segment and its dot, e.g. "A.B.C" becomes "B.C".
                propertyName = propertyName.Substring(value[0].Length + 1);
                o = getPropertyValue(o, propertyName);
            }
            return (AbrechnungsartBerechnung)o;
        }

        /// <summary>
        /// Die noch verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (this.components != null) {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AbrechnungsartControl));
            this.settingsStoreProvider1 = new SettingsStoreProvider();
            this.aufteilungsExtender = new AufteilungsExtender(this.components);
            this.autoBinding = new AutoBinding();
            this.SuspendLayout();

            this.settingsStoreProvider1.Ident = "B253006E-936C-4548-B4DE-9878C9755C39";

            this.autoBinding.AutoBindControl = this;

            resources.ApplyResources(this, "$this");

            this.Name = "AbrechnungsartControl";

            this.ResumeLayout(false);
        }

        #endregion Komponenten-Designer generierter Code

        /// <summary>
        /// Den Settingsstore der Clientklassen referenzieren. Der Settingsstore muss immer eindeutig identifizierbar sein (CLSID).
        /// </summary>
        public virtual object Settings {
            set {
                // Values that are not ControlSettings, including null, are ignored and the
                // previous settings stay in place.
                if (value is ControlSettings)
                    this.settingsStoreProvider1.ControlSettings = (ControlSettings)value;
            }
            get {
                return this.settingsStoreProvider1.ControlSettings;
            }
        }

        /// <summary>
        /// Beim Initialisieren der Settings das Event OnSettingsSet aufrufen.
        /// </summary>
        public virtual void OnSettingsSet() {
            // Füllen der gespeicherten Eingabedaten nur beim Hinzufügen, ansonsten Grids einen Tag zu spät.
            if (this.added)
                AssignSettingsForAddedAbrechnungsart();
        }

        /// <summary>
        /// Einzelne Felder bei der Abrechnungsart/Unterlage die die gespeicherten Werte zuordnen.
        /// </summary>
        protected virtual void AssignSettingsForAddedAbrechnungsart() {
        }
    }
}
