/*
 * Serves as the base for detail editors bound to the first table of the control's DataSet. The
 * first SetSelect binds child controls by matching their names to column names. Each load with
 * rows then sets ReadOnly from an archiviert column and syncs the hosting FormDetail's ID, a
 * lazily created navigator combo box and the history. CheckAll walks the children in tab order
 * looking for empty non-nullable fields, and HasErrors and HasChanges search nested GBControls.
 * SaveChanges saves changed nested GBControls, including those on floating dock panels, before the
 * base save and the AfterSaveChanges hook.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using VELVORA.Core;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Components;

using NLog;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBObjekt : GBControl
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        private System.ComponentModel.IContainer components;

        #region TabComparer
        /// <summary>
        /// Orders controls by ascending TabIndex; the difference is negative when a comes first.
        /// </summary>
        public class TabComparer : IComparer
        {
            public int Compare(Object a, Object b)
            {
                return ((Control)a).TabIndex - ((Control)b).TabIndex;
            }
        }
        #endregion

        #region Properties
        public virtual string Typ
        {
            get
            {
                if (Designer.DesignMode)
                {
                    return string.Empty;
                }
                // Drops the first two characters of the runtime type name, so GBNebenkosten gives
                // Nebenkosten; this value creates the navigator and types new records in Addnew.
                return GetType().Name.Substring(2);
            }
        }

        /// <summary>
        /// Backing field for Navigator, also read directly by ResetNavigator; it stays null until
        /// Navigator is first read outside design mode.
        /// </summary>
        [DefaultValue(null), Browsable(false)]
        protected Control navigator;

        [DefaultValue(null), Browsable(false)]
        public virtual GBComboBox Navigator
        {
            get
            {
                if (Designer.DesignMode)
                {
                    return null;
                }
                // Created once, and only when Typ is non-empty; a subclass overriding Navigator
                // bypasses this.
                if (navigator==null && !(string.IsNullOrEmpty(Typ)))
                {
                    navigator = GBComboBox.CreateComboBox(Typ);
                }
                // Yields null if the field holds a control that is not a GBComboBox.
                return navigator as GBComboBox;
            }
        }
        #endregion

        #region Constructors / Destructors
        public GBObjekt()
        {
            // In the designer, the flags and the ReadOnlyChanged handler are left unset.
            if (Designer.DesignMode) return;
            deleteable = true;
            notDeleteableIfGridFocused = true;

            // Each change of ReadOnly reapplies the columns' read-only state to the bound controls
            // through SetReadOnly.
            ReadOnlyChanged += delegate { SetReadOnly(); };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region SetSelect
        /// <summary>
        /// Makes BindControls run only on the first SetSelect; a second pass would subscribe
        /// GBObjekt_Selected again on child GBControls that have no bindings.
        /// </summary>
        private bool mustBind = true;

        public override void SetSelect(SelectEventArgs e)
        {
            // ds and its Tables[0] are read right after this call, so the base call must leave at
            // least one table in place.
            base.SetSelect(e);
            DataTable dt = ds.Tables[0];

            if (mustBind)
            {
                BindControls();
            }
            mustBind = false;


            // With no rows, ReadOnly, the form ID and the navigator keep their previous state.
            if (dt.Rows.Count > 0)
            {
                if (dt.Columns.Contains("archiviert"))
                {
                    // Archived records become read-only, which updates the controls through
                    // ReadOnlyChanged.
                    ReadOnly = (bool)dt.Rows[0]["archiviert"];
                }
                ResetId(e);
            }
        }

        protected void ResetId(SelectEventArgs e)
        {
            // Only controls that have a navigator push the ID to the form, the navigator and the
            // history.
            if (Navigator!=null)
            {
                FormDetail formDetail  = FindForm() as FormDetail;
                // Convert.ToInt32 turns a null ElementId into 0.
                int val = Convert.ToInt32(e.ElementId);

                if (formDetail != null)
                {
                    formDetail.SetID(val);
                }

                ReloadNavigator(val);
                AddToHistory(e.ElementTyp);
            }
        }

        protected void ReloadNavigator(int id)
        {
            // When nothing is selected, an id of 42 runs LoadComboList(42) and sets SelectedValue
            // to 42; an existing selection is left as it is.
            if ((Navigator as ComboBox)?.SelectedItem == null)
            {
                ((GEObüroComboBox)Navigator).LoadComboList(id);
                ((BaseComboBox)Navigator).SelectedValue = id;
            }
        }

        protected void AddToHistory(string elementTyp)
        {
            // Stores a copy of the selected navigator item in the history under the element type;
            // nothing is added when no item is selected.
            BaseComboBox.ComboItem ci = Navigator.SelectedItem as BaseComboBox.ComboItem;
            if (ci != null)
            {
                GEObüroMain.History.Add(elementTyp, new BaseComboBox.ComboItem(ci));
            }
        }
        #endregion

        #region Addnew
        protected override void Addnew()
        {
            // Inside a FormDetail, a new record is requested by setting the form's ID to -1;
            // elsewhere this control selects element -1 of its own Typ directly.
            FormDetail formDetail = FindForm() as FormDetail;
            if (formDetail != null)
            {
                formDetail.ID = "-1";
            }
            else
            {
                SelectEventArgs e = new SelectEventArgs(Typ, -1);
                SetSelect(e);
            }
            base.Addnew();
        }
        #endregion

        #region Requery
        protected override void Requery()
        {
            FormDetail formDetail = FindForm() as FormDetail;
            if (formDetail != null)
            {
                // Only the form's main object control takes the ID path; any other control
                // requeries through the base.
                if (formDetail.ObjektControl != this)
                {
                    base.Requery();
                }
                else
                {
                    // The ID is chosen in this order: id of the first loaded row, then the current
                    // element's id, then the controller's Id, else null.
                    if (ds?.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        object id = ds.Tables[0].Rows[0]["id"];//ruft den method Get()-aufruf auf.
                        formDetail.ID = id.ToString();  
                    }
                    else if (CurrentElem?.ElementId != null)
                    {
                        formDetail.ID = CurrentElem.ElementId.ToString();
                    }
                    else if (this.Controller != null)
                    {
                        // The controller is read through ItemController, which casts it to
                        // IDataRowItemController<int>.
                        formDetail.ID = ItemController.Id.ToString();
                    }
                    else
                    {
                        formDetail.ID = null;
                    }
                }
            }
        }

        protected IDataRowItemController<int> ItemController => (IDataRowItemController<int>)this.Controller;
        #endregion

        #region Delete
        protected override bool Delete()
        {
            bool ok = base.Delete();
            
            // After a successful delete, the navigator is cleared and focused.
            if (ok)
            {
                ResetNavigator();
            }
            return ok;
        }
        #endregion

        #region ResetNavigator
        protected void ResetNavigator()
        {
            // Reads the field, not the Navigator property, so no navigator is created just to be
            // reset.
            if (navigator != null)
            {
                navigator.ResetText();
                navigator.Focus();
            }
        }
        #endregion

        #region CheckAll
        public override bool CheckAll() //ist an allen elementaren Controls rekursiv aufzurufen
        {
            // True means an empty required field was found and reported; the control tree is
            // searched first, and the base check runs only when the tree finds nothing.
            return (CheckAll(this) || base.CheckAll());
        }

        /// <summary>
        /// Returns the control with the smallest TabIndex; on ties the earliest in the list wins
        /// because the comparison is strict.
        /// </summary>
        private static Control getMinTabIndexControl(ArrayList controlList)
        {
            Control control = null;
            foreach (Control c in controlList)
            {
                if (control == null || control.TabIndex > c.TabIndex)
                {
                    control = c;
                }
            }
            return control;
        }

        private static bool CheckAll(Control ctrl)//Komplettes Forms durchsuchen und gefundene optional unter Tabcontrol einordnen
        {
            // Working copy of the children; taking and removing the minimum each round visits them
            // in ascending tab order, so TabIndex 3, 1, 2 are checked as 1, 2, 3.
            ArrayList controls1 = new ArrayList(ctrl.Controls);
            int a = controls1.Count;
            for (int i = 0; i < a; i++)
            {
                Control c = getMinTabIndexControl(controls1);
                controls1.Remove(c);
                // A control's own bindings are checked before its children, and the search stops
                // at the first empty field.
                if (CheckEmpty(c))
                {
                    return true;
                }
                // Nested GBControls run their own CheckAll instead of being walked from here.
                if (c is GBControl)
                {
                    if (((GBControl)c).CheckAll())
                    {
                        return true;
                    }
                }
                else
                {
                    if (CheckAll(c))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool CheckEmpty(Control ctrl)
        {
            foreach (Binding b in ctrl.DataBindings)
            {
                // Only active bindings to a named column of a DataTable are considered, and only
                // when that column disallows DBNull.
                if ((!string.IsNullOrEmpty(b.BindingMemberInfo.BindingMember)) &&
                    b.DataSource is DataTable &&
                    b.IsBinding)
                {
                    if (!((DataTable)b.DataSource).Columns[b.BindingMemberInfo.BindingMember].AllowDBNull)
                    {//nicht gerade erlaubt
                        PropertyInfo prop;
                        // For these controls the bound property is looked up with return type
                        // object, selecting the object-typed member of that name.
                        if (b.Control is GBTextBox || b.Control is GBCheckBox || (b.Control is DevExpress.XtraEditors.TextEdit && b.PropertyName == "EditValue"))
                        {
                            prop = b.Control.GetType().GetProperty(b.PropertyName, typeof(object));
                        }
                        else
                        {
                            prop = b.Control.GetType().GetProperty(b.PropertyName);
                        }
                        object obj = prop.GetValue(ctrl, null);
                        // Only null or a zero-length string counts as empty; a single space, for
                        // example, passes.
                        if (obj == null || (obj is string && ((string)obj).Length == 0))
                        {//es ist nichts oder Leerstring im Field. Illegal!
                            // Shows an error naming the column and focuses the control, so the
                            // user lands on the first empty field in tab order.
                            CoreFactory.CreateUserCommunicator().Error(ml.ml_string(2210, "Fehler"), string.Format(ml.ml_string(2407, "Feld '{0}' darf nicht leer sein."), b.BindingMemberInfo.BindingMember));
                            ctrl.Focus();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion

        #region HasErrors
        public override bool HasErrors() //ist an allen elementaren Controls rekursiv aufzurufen
        {
            // Base errors are checked first; the control tree is searched only when the base
            // reports none.
            return (base.HasErrors() || HasErrors(this));
        }

        /// <summary>
        /// ruft an allen GBControls rekursiv die Methode HasErrors() auf. 
        /// </summary>
        private bool HasErrors(Control ctrl)
        {
            foreach (Control c in ctrl.Controls)//Komplettes Forms durchsuchen
            {
                // A nested GBControl answers for its whole subtree; its children are not visited
                // from here.
                if (c is GBControl) //und da, wo HasErrors implementiert ist
                {
                    if (((GBControl)c).HasErrors())//der wird abgefragt, ob er Errors hat
                    {
                        return true; //Ja, damit is der Drops gelutscht
                    }
                    else//sonst
                    {
                        continue; //weiter mit dem nächsten Control
                    }
                }
                if (HasErrors(c)) //oder am am rekursiven Control aufrufen.
                {
                    return true; //Ja, läuft: der rekursive Aufruf ist im Collection c gefunden worden, der nächste Elementaufruf wird nicht mehr gemacht.
                }
            }
            return false;//Nein
        }
        #endregion

        #region HasChanges
        public override bool HasChanges()
        {
            // When the base reports no changes, children are searched only if the binding manager
            // exists and has at least one row; a null _bm counts as unchanged.
            if (!base.HasChanges())
            {
                return _bm?.Count>0 && HasChanges(this);
            }
            return true;
        }

        /// <summary>
        /// ruft an allen GBControls rekursiv die Methode HasChanges() auf. 
        /// </summary>
        private bool HasChanges(Control ctrl)
        {
            foreach (Control c in ctrl.Controls)//Komplettes Forms durchsuchen
            {
                if (c is GBControl) //und da, wo HasChanges implementiert ist
                {
                    if (!((GBControl)c).HasChanges())
                    {
                        continue;
                    }//weiter mit nächsten control
                    // Logs at trace level which child holds changes, then stops at the first one.
                    LogWriter.Trace(Logger, this, c.Name + " enthält Änderungen", null, "HasChanges");
                    return true; //Ja, damit is der Drops gelutscht. 
                }
                if (HasChanges(c)) //oder am am rekursiven Control aufrufen.
                {
                    LogWriter.Trace(Logger, this, c.Name + " enthält Änderungen", null, "HasChanges");
                    return true; //Ja, läuft: der rekursive Aufruf ist im Collection c gefunden worden, der nächste Elementaufruf wird nicht mehr gemacht.
                }
            }
            return false;//Nein
        }
        #endregion

        #region SaveChanges
        public override void SaveChanges()
        {
            // Children are saved before this control's own base save, and the AfterSaveChanges
            // hook runs last.
            SaveChanges(Controls);
            SaveChangesFloatedDockPanels(this);

            base.SaveChanges();
            AfterSaveChanges();
        }

        /// <summary>
        /// Hook for subclasses, called after the base save; it does nothing here.
        /// </summary>
        protected virtual void AfterSaveChanges() { }

        /// <summary>
        /// ruft SaveChanges an allen verschachtelten Controls und am Control selbst auf.
        /// </summary>
        /// <param name="ctrl">an diesem Control wird rekursiv SaveChanges aufgerufen</param>
        private static void SaveChanges(Control ctrl)
        {
            // Recurses into the children first, so a GBControl is saved after everything below it.
            SaveChanges(ctrl.Controls);

            // A nested GBControl is saved only when it reports changes; its floating dock panels
            // are then saved as well.
            if (ctrl is GBControl gb && gb.HasChanges())
            {
                gb.SaveChanges();
                SaveChangesFloatedDockPanels(gb);
            }
        }

        private static void SaveChanges(Control.ControlCollection ctrls)
        {   //Komplettes Forms durchsuchen
            foreach (Control c in ctrls)
            {   //und da, wo SaveChanges implementiert ist
                SaveChanges(c);
                // Floating dock panels are reached through a GBControl's DockManager rather than
                // through the Controls collection.
                SaveChangesFloatedDockPanels(c);
            }
        }

        private static void SaveChangesFloatedDockPanels(Control c)
        {
            if (c is GBControl gbControl && gbControl.DockManager != null)
            {
                foreach (DockPanel panel in gbControl.DockManager.Panels)
                {
                    if (panel.Dock == DockingStyle.Float)
                    {
                        SaveChanges(panel.Controls);
                    }
                }
            }
        }
        #endregion

        #region BindControls
        protected virtual void BindControls()
        {
            BindControls(this);
        }

        /// <summary>
        /// binds reflectively to a DataSet (Member) .. 
        /// </summary>
        /// <param name="parent"></param>
        protected virtual void BindControls(Control parent) //
        {
            foreach (Control c in parent.Controls)
            {
                // Controls that already have bindings are skipped together with their children.
                if (c.DataBindings.Count <= 0)
                {//wird gemacht, wenn keine Bindung gemacht wurde
                    //rekursiv unterscheiden: bindbar || unbindbar
                    if (c is GBControl gbControl)
                    {
                        // Selections in child GBControls are passed on to this control's
                        // OnSelected through GBObjekt_Selected.
                        gbControl.Selected += GBObjekt_Selected;
                    }
                    if (c.HasChildren)
                    {
                        // Children are bound before their parent is matched against the columns.
                        BindControls(c);
                    }

                    //bindbare Membervariablen (bekommen e DataSet)
                    DataTable dataTable = ds.Tables[0]; //!Parameter says => the only one table in the DataSet
                    string uiControlName = c.Name.ToLower().Replace("_", ""); //!Parameter: is the UI's Control Name
                    foreach (DataColumn column in dataTable.Columns)
                    { //within a DataTable: 
                        // Lowercasing and dropping '#' and '_' matches, for example, control
                        // Auftrag_Nr and column #AuftragNr, which both become auftragnr.
                        string columnName = column.ColumnName.ToLower().Replace("#", "").Replace("_", ""); //!Parameter is the DC's name, independent of naming convention
                        if (columnName == uiControlName)
                        { // => thats our instance
                            // Each column whose normalized name matches is bound, so two columns
                            // such as #Auftrag and Auftrag both bind to one control.
                            BindControl(c, dataTable, column);
                        }
                    }
                }
            }
        }  

        protected void BindControl(Control control, DataTable dataTable, string columnName)
        {//Bindet die richtige Column aus der DataTable an das mitgegebene control
            // Resolves the column by name and then applies the same type rules as the DataColumn
            // overload.
            DataColumn column = dataTable.Columns[columnName];
            BindControl(control, dataTable, column);
        }


        protected void BindControl(Control control, DataTable dataTable, DataColumn column)
        {//Bindet die richtige Column aus der DataTable an das mitgegebene control
            // The first matching branch decides the binding, so the order of these type tests
            // matters.
            if (control is BaseComboBox)
            {
                BaseComboBox comboBox = control as BaseComboBox;
                // Columns starting with '#' bind SelectedValue; other columns bind Text and cap
                // its length.
                if (column.ColumnName[0] == '#')
                {
                    comboBox.DataBindings.Add("SelectedValue", dataTable, column.ColumnName);
                }
                else
                {
                    comboBox.DataBindings.Add("Text", dataTable, column.ColumnName);
                    // A MaxLength of -1 (unset) or 0 leaves the control's limit unchanged.
                    if (column.MaxLength > 0)
                    {
                        comboBox.MaxLength = column.MaxLength;
                    }
                }
                // Double-clicking a bound combo box runs Combo_Click.
                control.DoubleClick += Combo_Click;
            }
            else if (control is TextCompletionComboBox cb)
            {
                control.DataBindings.Add("Text", dataTable, column.ColumnName);
                if (column.MaxLength > 0)
                {
                    cb.MaxLength = column.MaxLength;
                }
            }
            else if (control is CustomPictureBox)
            {
                control.DataBindings.Add("Value", dataTable, column.ColumnName);
            }
            else if (control is PictureBox)
            {
                Binding binding = new Binding("Image", dataTable, column.ColumnName);
                // The Format handler converts the stored bytes into an image for display.
                binding.Format += BitmapfileToImage;
                control.DataBindings.Add(binding);
            }
            else if (control is GBCheckBox checkBox)
            {
                checkBox.DataBindings.Add("EditValue", dataTable, column.ColumnName);
                if (checkBox.DefaultValue != null)
                {
                    // The column default becomes true only when the checkbox default equals
                    // CheckState.Checked, so new rows start from the checkbox's default.
                    column.DefaultValue = CheckState.Checked.Equals(checkBox.DefaultValue);
                }
            }
            else if (control.GetType().Name.Contains("Html"))
            {
                // Tested before TextBox, so any control whose type name contains Html binds
                // BodyHtml, even if it is a TextBox.
                control.DataBindings.Add("BodyHtml", dataTable, column.ColumnName);
            }
            else if (control is TextBox textBox)
            {
                control.DataBindings.Add("Text", dataTable, column.ColumnName);
                if (column.MaxLength > 0)
                {
                    textBox.MaxLength = column.MaxLength;
                }
            }
            else if (control is ColorButton)
            {
                control.DataBindings.Add("Argb", dataTable, column.ColumnName);
            }
            else if (control is RtfTextBox)
            {
                control.DataBindings.Add("EditValue", dataTable, column.ColumnName, true, DataSourceUpdateMode.OnPropertyChanged);//sonst gehts nur beim Speichern
            }
            else if (control is TabPage)
            {
                // Tab pages get no binding.
                return;//hat kein Text
            }
            else//alle restlichen beziehen ihren Text
            {
                control.DataBindings.Add("Text", dataTable, column.ColumnName);
            }
        }

        private void BitmapfileToImage(object sender, ConvertEventArgs ce)
        {
            // Only conversions to Image are handled.
            if (ce.DesiredType != typeof(System.Drawing.Image))
            {
                return;
            }
            Image image;
            if (ce.Value is DBNull)
            {
                // DBNull shows the embedded keinFoto.gif placeholder.
                Stream stream = GetType().Assembly.GetManifestResourceStream("VELVORA.GEObüro.keinFoto.gif");
                ce.Value = new Bitmap(stream);
            }
            else
            {
                using (MemoryStream stream = new MemoryStream(ce.Value as byte[]))
                using (Image loaded = Image.FromStream(stream))
                {
                    // Copying into a new Bitmap lets both the stream and the loaded image be
                    // disposed, because an image from Image.FromStream needs its stream kept open.
                    image = new Bitmap(loaded);
                    stream.Close();
                    ce.Value = image;
                }
            }
        }

        private void ImageToBitmapfile(object sender, ConvertEventArgs ce)
        {
            // Performs the reverse of BitmapfileToImage: it encodes a Bitmap as BMP bytes and
            // turns null into DBNull.
            if (ce.DesiredType != typeof(byte[]))
            {
                return;
            }
            if (ce.Value == null)
            {
                ce.Value = DBNull.Value;
                return;
            }
            Bitmap bitmap = (Bitmap)ce.Value;
            Stream stream = new MemoryStream();
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Bmp);
            stream.Position = 0;
            byte[] result = new byte[stream.Length];
            stream.Read(result, 0, (int)stream.Length);
            ce.Value=result;
        }
        #endregion

        #region Event Handlers
        // top level fetching using GBOptions //
        public void GBObjekt_Selected(object sender, SelectEventArgs args)
        {
            // Re-raises a child GBControl's selection as this control's own.
            OnSelected(args);
        }
        #endregion

        #region Enter_Code
        public void OnDialoganpassen()
        {
            // Opens FormAnpassen for this control as a modal dialog owned by it.
            FormAnpassen anp = new FormAnpassen(this);
            anp.ShowDialog(this);
        }
        #endregion

        #region ReadOnly
        private void SetReadOnly()
        {
            if (ds != null)
            {
                // The archiviert column is made writable before the walk, so its own column flag
                // does not lock its bound control.
                DataColumn archiv = ds.Tables[0].Columns["archiviert"];
                if (archiv != null)
                {
                    archiv.ReadOnly = false;
                }
            }
            setReadOnly(this);
        }

        private void setReadOnly(Control ctrl)
        {
            if (ds != null)
            {
                if (ctrl.DataBindings.Count > 0)
                {
                    // Only controls whose first binding points at ds.Tables[0] change, and the
                    // bound column's ReadOnly flag decides their state.
                    if (ctrl.DataBindings[0].DataSource == ds.Tables[0])
                    {
                        bool readOnly = ds.Tables[0].Columns[ctrl.DataBindings[0].BindingMemberInfo.BindingMember].ReadOnly;
                        if (ctrl is GBComboBox)
                        {
                            ((ReadOnlyComboBox)(GBComboBox)ctrl).ReadOnly = readOnly;
                        }
                        else if (ctrl is TextBox)
                        {//damit auch aktuallisiert wird
                            ((TextBox)ctrl).ReadOnly = readOnly;
                        }
                        else if (ctrl.Name != "Archiviert" || (GEObüroMain.LizenzManager.Module.BSARCH && !GEObüroMain.meineRechte.Archivstatus))//Archiviert-Flag schalt ein wenig dazwischen
                        {
                            // The control named Archiviert is switched only when the BSARCH module
                            // is licensed and the user lacks the Archivstatus right; otherwise it
                            // keeps its Enabled state.
                            ctrl.Enabled = !readOnly;//ansonsten Enabled ausschalten
                        }
                    }
                }
            }
            // All descendants are visited, whether or not the parent itself changed.
            foreach (Control c in ctrl.Controls)
            {
                setReadOnly(c);
            }
        }
        #endregion
    }
}
