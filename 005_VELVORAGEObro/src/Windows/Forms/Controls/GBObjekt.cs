/*
 * Connects a detail control's child controls to a data source and to the hosting form's navigator.
 * GBObjekt binds child controls to columns of the first table in ds by matching control names to
 * column names. It walks the control tree in tab order for required fields, and walks it for
 * errors, changes and saving, including floating dock panels. It moves the form's ID and navigator
 * to whichever record is selected, saved or deleted. GBObjektView swaps the DataSet path for a
 * view model whose commands load, validate, save, reset and delete. It keeps _currentelem in step
 * with the view model's CurrentId and lets subclasses switch navigator updates on.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Contracts.Views;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using NLog;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using VELVORA.Core.Commands;
using TextBox = System.Windows.Forms.TextBox;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBObjekt : GBControl
{
    /// <summary>
    /// Cached navigator control; AuswahlComboBox fills it from the NavigatorManager's combo box or
    /// creates one from Typ.
    /// </summary>
    [DefaultValue( null )]
    [Browsable( false )]
    protected Control navigator;
    private IContainer components;
    private static NLog.Logger Logger = LogManager.GetCurrentClassLogger();

    [DefaultValue( null )]
    [Browsable( false )]
    public virtual GBComboBox AuswahlComboBox
    {
        // Returns null in design mode. Otherwise it prefers the manager's control when it is a
        // GBComboBox and caches it. It falls back to a combo box created from Typ, built only
        // while navigator is null, so later calls reuse that instance.
        get
        {
            if ( Designer.DesignMode )
            {
                return null;
            }

            GBComboBox navigatorControl = NavigatorManager?.NavigatorControl as GBComboBox;
            if ( navigatorControl != null )
            {
                navigator = navigatorControl;
            }

            if ( navigator == null && !string.IsNullOrEmpty( Typ ) )
            {
                navigator = GBComboBox.CreateComboBox( Typ );
            }

            // The as-cast yields null when navigator holds a control that is not a GBComboBox.
            return navigator as GBComboBox;
        }
    }

    /// <summary>
    /// The manager's control wins whatever its type; only when it is null does the combo box,
    /// possibly created from Typ, become the navigator.
    /// </summary>
    public virtual Control NavigatorControl => NavigatorManager?.NavigatorControl ?? AuswahlComboBox;

    public virtual Control FocusableNavigator => NavigatorControl;

    /// <summary>
    /// The Leave handler below acts only while this is true; it starts false, so a subclass has to
    /// set it.
    /// </summary>
    protected bool IsLeaveFiredByUser { get; set; } = false;

    /// <summary>
    /// After base registration, hooks the navigator's Leave event. When the user moves focus from
    /// the navigator to another control on the same ready form, loadAction runs, unless the form
    /// already shows the selected id.
    /// </summary>
    public override void RegisterForNavigatorChange( Action loadAction )
    {
        base.RegisterForNavigatorChange( loadAction );

        if ( !ExistNavigator() )
        {
            return;
        }

        // The handler is attached to the navigator instance found at registration time.
        NavigatorControl.Leave += LeaveAction;
        return;

        void LeaveAction( object _, EventArgs __ )
        {
            LogWriter.Debug( Logger, this, (string)null, null, "RegisterForNavigatorChange" );

            if ( BaseDataRowViewModel.UserActionBlocked )
            {
                return;
            }

            if ( !IsLeaveFiredByUser )
            {
                return;
            }

            // These guards come before BeginInvoke, which needs a created, undisposed window
            // handle to post to.
            FormDetail form = FormDetail;
            {
                if ( form == null )
                {
                    return;
                }

                if ( !form.IsHandleCreated )
                {
                    return;
                }

                if ( form.IsDisposed )
                {
                    return;
                }

                if ( !form.IsFormReadyToUse() )
                {
                    return;
                }

                // Deferring the check until after the focus change has finished means
                // ContainsFocus and Focused describe the control the user moved to, not the
                // navigator that is still losing focus.
                form.BeginInvoke(
                    new Action( () =>
                    {
                        LogWriter.Trace( Logger, this, () => $"ContainsFocus:{form.ContainsFocus}", null, "RegisterForNavigatorChange", [] );
                        LogWriter.Trace( Logger, this, () => $"FocusableNavigator.Focused:{FocusableNavigator.Focused}", null, "RegisterForNavigatorChange", [] );
                        // Loads only if focus stayed inside the form, is no longer on the
                        // navigator, and the form's ID differs from the navigator selection.
                        if ( form.ContainsFocus && !FocusableNavigator.Focused && !ObjektBereitsMitIdGeladen( form ) )
                        {
                            LogWriter.Debug( Logger, this, "Versuche Daten zu laden", null, "RegisterForNavigatorChange" );
                            loadAction();
                        }
                    } ) );
            }
        }
    }

    private bool ObjektBereitsMitIdGeladen( FormDetail form )
    {
        // Compares the string form of both values. ID "42" with selected value 42 gives "42" ==
        // "42", so nothing is reloaded. A null ID always counts as not loaded.
        return form.ID != null && form.ID.Equals( form.NavigatorSelectedValue?.ToString() );
    }

    /// <summary>
    /// BindControls runs on the first SetSelect only; later selections reuse the bindings.
    /// </summary>
    private bool mustBind = true;
    /// <summary>
    /// Lets subclasses keep the navigator and form ID unchanged after a delete.
    /// </summary>
    protected bool shouldResetNavigatorAfterDelete = true;

    public GBObjekt()
    {
        if ( Designer.DesignMode )
        {
        }
        else
        {
            deleteable = true;
            notDeleteableIfGridFocused = true;
            // Each ReadOnly change is pushed down to the archiviert column and to the bound
            // controls.
            ReadOnlyChanged += delegate { SetReadOnly(); };
        }
    }

    protected override void Dispose( bool disposing )
    {
        if ( disposing && components != null )
        {
            components.Dispose();
        }

        base.Dispose( disposing );
    }

    /// <summary>
    /// After the base selection, works on the first table of ds. Controls are bound once, archived
    /// rows switch the control to read-only, and the navigator is moved when the form shows a
    /// different single id.
    /// </summary>
    public override void SetSelect( SelectEventArgs e )
    {
        base.SetSelect( e );
        DataTable baseData = ds.Tables[0];
        if ( mustBind )
        {
            BindControls();
        }

        mustBind = false;
        if ( baseData.Rows.Count > 0 )
        {
            if ( baseData.Columns.Contains( "archiviert" ) )
            {
                ReadOnly = ( bool ) baseData.Rows[0]["archiviert"];
            }

            // A comma list such as "3,7" is skipped because ResetId converts the id with
            // Convert.ToInt32. A null ElementId does get through and converts to 0.
            if ( FormDetail != null && FormDetail.ID != e.ElementId && !( e.ElementId?.Contains( "," ) ?? false ) )
            {
                ResetId( e );
            }
        }
    }

    /// <summary>
    /// Requires a navigator. Loads the numeric id into the form's navigator combo box, then syncs
    /// the form ID or reloads the navigator, then records the selection in the history.
    /// </summary>
    protected void ResetId( SelectEventArgs e )
    {
        if ( !ExistNavigator() )
        {
            return;
        }

        // Convert.ToInt32 throws FormatException for any non-numeric id.
        int id = Convert.ToInt32( e.ElementId );
        FormDetail?.LoadIdIntoNavigatorCombobox( id );
        ReloadNavigator( id );

        AddToHistory( e.ElementTyp );
    }

    /// <summary>
    /// Reads form.ID without a null check, so FormDetail must be set. With id 5 and form.ID "7",
    /// setting ID to "5" does the work. With form.ID already "5", the navigator is reloaded
    /// explicitly instead.
    /// </summary>
    protected void ReloadNavigator( int id )
    {
        string newId = id.ToString();
        FormDetail form = FormDetail;
        {
            if ( form.ID != newId )
            {
                form.ID = newId;
            }
            else
            {
                FormDetail?.ReloadNavigator();
            }
        }
    }

    protected void AddToHistory( string elementTyp )
    {
        // History gets an entry only when the manager supplies an item.
        object item = NavigatorManager?.GetHistoryItem();
        if ( item != null )
        {
            GEObüroMain.History.Add( elementTyp, item );
        }
    }

    /// <summary>
    /// Marks the form with "-1" before the base load; GetIdToReload treats "-1" as no id.
    /// </summary>
    protected override void LoadWithNewId()
    {
        FormDetail form = FormDetail;
        if ( form != null && ExistNavigator() )
        {
            NewByNavigator( form );
        }

        base.LoadWithNewId();
    }

    private bool ExistNavigator() => NavigatorControl != null;

    private void NewByNavigator( FormDetail form )
    {
        form.ID = "-1";
    }

    /// <summary>
    /// When this control is the form's ObjektControl, the whole form is reloaded with an id chosen
    /// by GetIdToReload; otherwise the base requery runs.
    /// </summary>
    protected override void Requery()
    {
        FormDetail form = FormDetail;
        if ( form != null )
        {
            if ( form.ObjektControl != this )
            {
                base.Requery();
            }
            else
            {
                string idToReload = GetIdToReload();
                ReloadForm( form, idToReload );
            }
        }
    }

    protected override void afterDeleted()
    {
        base.afterDeleted();
        // Dereferences NavigatorManager directly, so a FormDetail with a manager is expected here.
        NavigatorManager.ResetNavigator();
    }

    /// <summary>
    /// Defaults to the first row of the first table. It creates _currentelem from that row's ID,
    /// cast to int, only when no current element exists; an existing one is kept.
    /// </summary>
    protected void ResetCurrentElement( DataRow dataRow = null )
    {
        if ( dataRow == null )
        {
            dataRow = ds.Tables[0].Rows[0];
        }

        if ( _currentelem == null )
        {
            _currentelem = new SelectEventArgs( Typ, ( int ) dataRow["ID"] );
        }
    }

    private void ReloadForm( FormDetail form, string reloadId )
    {
        form.Reload( reloadId );
    }

    /// <summary>
    /// Picks the first usable id in this order: the form ID unless empty or "-1", then a single
    /// CurrentElem id, then the controller's Id. For example, form ID "-1" with CurrentElem "12"
    /// gives "12". Returns null when none applies.
    /// </summary>
    private string GetIdToReload()
    {
        string id = null;
        if ( !string.IsNullOrEmpty( FormDetail.ID ) && FormDetail.ID != "-1" )
        {
            id = FormDetail.ID;
        }
        else if ( CurrentElem?.ElementId != null && !CurrentElem.ElementId.Contains( "," ) )
        {
            id = CurrentElem.ElementId.ToString();
        }
        else if ( Controller != null )
        {
            // ItemController casts Controller, so a controller that does not implement
            // IDataRowItemController<int> throws InvalidCastException here.
            id = ItemController.Id.ToString();
        }

        return id;
    }

    protected IDataRowItemController<int> ItemController => ( IDataRowItemController<int> ) Controller;

    protected INavigatorManager NavigatorManager => FormDetail?.NavigatorManager;

    /// <summary>
    /// After a successful base delete, the navigator is reset and the form ID cleared, so the form
    /// no longer points at the removed record.
    /// </summary>
    protected override bool Delete()
    {
        bool result = base.Delete();
        
        if ( result && shouldResetNavigatorAfterDelete )
        {
            NavigatorManager.ResetNavigator();
            FormDetail.ID = null;
        }

        return result;
    }

    /// <summary>
    /// True means a problem was found. The required-field walk of the child tree runs first;
    /// base.CheckAll runs only when that walk finds nothing.
    /// </summary>
    public override bool CheckAll()
    {
        return CheckAll( this ) || base.CheckAll();
    }

    /// <summary>
    /// Returns the control with the lowest TabIndex. On ties the earlier one in the list wins, and
    /// an empty list gives null.
    /// </summary>
    private static Control getMinTabIndexControl( ArrayList controlList )
    {
        Control down = null;
        foreach ( Control item in controlList )
        {
            if ( down == null || down.TabIndex > item.TabIndex )
            {
                down = item;
            }
        }

        return down;
    }

    /// <summary>
    /// Visits children in ascending TabIndex by repeatedly taking and removing the minimum, so the
    /// first empty required field in tab order gets the message and focus. Children with TabIndex
    /// 3, 1 and 2 are visited as 1, 2, 3. A nested GBControl answers through its own CheckAll;
    /// other containers are recursed into.
    /// </summary>
    private static bool CheckAll( Control ctrl )
    {
        ArrayList arrayList = new ArrayList( ctrl.Controls );
        // The loop count is fixed from the initial list, and each pass removes one control, so
        // every child is visited exactly once.
        int lastIndex = arrayList.Count - 1;
        for ( int i = 0; i <= lastIndex; i++ )
        {
            Control minTabIndexControl = getMinTabIndexControl( arrayList );
            arrayList.Remove( minTabIndexControl );
            if ( CheckEmpty( minTabIndexControl ) )
            {
                return true;
            }

            GBControl gBControl;
            if ( (gBControl = minTabIndexControl as GBControl) != null )
            {
                if ( gBControl.CheckAll() )
                {
                    return true;
                }
            }
            else if ( CheckAll( minTabIndexControl ) )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Checks only bindings that target a DataTable column with AllowDBNull false. A null or
    /// empty-string value shows an error naming the column, focuses the control and stops at the
    /// first failure.
    /// </summary>
    private static bool CheckEmpty( Control ctrl )
    {
        foreach ( Binding dataBinding in ctrl.DataBindings )
        {
            if ( !string.IsNullOrEmpty( dataBinding.BindingMemberInfo.BindingMember ) && dataBinding.DataSource is DataTable && dataBinding.IsBinding && !( ( DataTable ) dataBinding.DataSource ).Columns[dataBinding.BindingMemberInfo.BindingMember].AllowDBNull )
            {
                PropertyInfo property;
                // Giving typeof(object) as the return type picks the object-typed property,
                // because GetProperty by name alone throws AmbiguousMatchException when more than
                // one property of that name exists.
                if ( dataBinding.Control is GBTextBox || dataBinding.Control is GBCheckBox || (dataBinding.Control is TextEdit && dataBinding.PropertyName == "EditValue") )
                {
                    property = dataBinding.Control.GetType().GetProperty( dataBinding.PropertyName, typeof( object ) );
                }
                else
                {
                    property = dataBinding.Control.GetType().GetProperty( dataBinding.PropertyName );
                }

                object value = property.GetValue( ctrl );
                if ( value == null || (value is string && (( string ) value).Length == 0) )
                {
                    CoreFactory.CreateUserCommunicator().Error( ml.ml_string( 2210, "Fehler" ), string.Format( ml.ml_string( 2407, "Feld '{0}' darf nicht leer sein." ), dataBinding.BindingMemberInfo.BindingMember ) );
                    ctrl.Focus();
                    return true;
                }
            }
        }

        return false;
    }

    public override bool HasErrors()
    {
        return base.HasErrors() || HasErrors( this );
    }

    /// <summary>
    /// The child tree is checked only when the binding manager _bm has at least one entry.
    /// </summary>
    public override bool HasChanges()
    {
        return base.HasChanges() || ( _bm is { Count: > 0 } && HasChanges( this ) );
    }

    /// <summary>
    /// Depth-first, stopping at the first error; a nested GBControl answers for its own subtree.
    /// </summary>
    private bool HasErrors( Control ctrl )
    {
        foreach ( Control control in ctrl.Controls )
        {
            GBControl gBControl;
            if ( (gBControl = control as GBControl) != null )
            {
                if ( gBControl.HasErrors() )
                {
                    return true;
                }
            }
            else if ( HasErrors( control ) )
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same walk as HasErrors. It traces the name of the first control that reports changes and
    /// stops there.
    /// </summary>
    private bool HasChanges( Control ctrl )
    {
        foreach ( Control control in ctrl.Controls )
        {
            GBControl gBControl;
            if ( (gBControl = control as GBControl) != null )
            {
                if ( gBControl.HasChanges() )
                {
                    LogWriter.Trace( Logger, this, gBControl.Name + " enthält Änderungen", null, "HasChanges" );
                    return true;
                }
            }
            else if ( HasChanges( control ) )
            {
                LogWriter.Trace( Logger, this, control.Name + " enthält Änderungen", null, "HasChanges" );
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Saves changed nested GBControls depth-first, then floating dock panels, then this control's
    /// own data through the base class, and finally the AfterSaveChanges hook.
    /// </summary>
    public override void SaveChanges()
    {
        SaveChanges( Controls );
        SaveChangesFloatedDockPanels( this );
        base.SaveChanges();

        AfterSaveChanges();
    }

    protected virtual void AfterSaveChanges()
    {
    }

    /// <summary>
    /// Children are saved before their parent. A GBControl is saved only when its HasChanges is
    /// true, and its floating panels follow it.
    /// </summary>
    private static void SaveChanges( Control ctrl )
    {
        SaveChanges( ctrl.Controls );
        if ( ctrl is GBControl gBControl && gBControl.HasChanges() )
        {
            gBControl.SaveChanges();
            SaveChangesFloatedDockPanels( gBControl );
        }
    }

    private static void SaveChanges( Control.ControlCollection ctrls )
    {
        foreach ( Control ctrl in ctrls )
        {
            SaveChanges( ctrl );
            SaveChangesFloatedDockPanels( ctrl );
        }
    }

    /// <summary>
    /// Floating panels are reached through DockManager.Panels rather than through Controls; docked
    /// panels are skipped here.
    /// </summary>
    private static void SaveChangesFloatedDockPanels( Control c )
    {
        if ( c is GBControl gBControl2 && gBControl2.DockManager != null )
        {
            var panels = gBControl2.DockManager.Panels;
            foreach ( DockPanel panel in panels )
            {
                if ( panel.Dock == DockingStyle.Float )
                {
                    SaveChanges( panel.Controls );
                }
            }
        }
    }

    protected virtual void BindControls()
    {
        BindControls( this );
    }

    /// <summary>
    /// For each child without bindings, it subscribes GBControl selections and recurses. It then
    /// matches the lowercased name, without underscores, against column names lowercased without
    /// '#' and '_'. A control "Plz_Ort" matches column "#PLZ_Ort". Already bound controls are
    /// skipped along with their children.
    /// </summary>
    protected virtual void BindControls( Control parent )
    {
        foreach ( Control control in parent.Controls )
        {
            if ( control.DataBindings.Count <= 0 )
            {
                if ( control is GBControl gbControl )
                {
                    gbControl.Selected += GBObjekt_Selected;
                }

                if ( control.HasChildren )
                {
                    BindControls( control );
                }

                DataTable table = ds.Tables[0];
                string name = control.Name.ToLower().Replace( "_", "" );
                foreach ( DataColumn column in table.Columns )
                {
                    if ( column.ColumnName.ToLower().Replace( "#", "" ).Replace( "_", "" ) == name )
                    {
                        BindControl( control, table, column );
                    }
                }
            }
        }
    }

    protected void BindControl( Control control, DataTable dataTable, string columnName )
    {
        DataColumn column = dataTable.Columns[columnName];
        BindControl( control, dataTable, column );
    }

    /// <summary>
    /// Picks the bound property by control type, and the first matching branch wins. A GBCheckBox
    /// or an Html control that is also a TextBox is therefore never bound through Text.
    /// </summary>
    protected void BindControl( Control control, DataTable dataTable, DataColumn column )
    {
        if ( control is BaseComboBox gbControl )
        {
            // Columns whose name starts with '#' bind the combo box's SelectedValue; all others
            // bind Text and take the column's MaxLength.
            if ( column.ColumnName[0] == '#' )
            {
                gbControl.DataBindings.Add( "SelectedValue", dataTable, column.ColumnName );
            }
            else
            {
                gbControl.DataBindings.Add( "Text", dataTable, column.ColumnName );
                // DataColumn.MaxLength is -1 when unlimited, so only a positive limit is copied.
                if ( column.MaxLength > 0 )
                {
                    gbControl.MaxLength = column.MaxLength;
                }
            }

            control.DoubleClick += Combo_Click;
        }
        else if ( control is TextCompletionComboBox textCompletionCombo )
        {
            control.DataBindings.Add( "Text", dataTable, column.ColumnName );
            if ( column.MaxLength > 0 )
            {
                textCompletionCombo.MaxLength = column.MaxLength;
            }
        }
        else if ( control is CustomPictureBox )
        {
            control.DataBindings.Add( "Value", dataTable, column.ColumnName );
        }
        else if ( control is PictureBox )
        {
            Binding binding2 = new( "Image", dataTable, column.ColumnName );
            // The Format handler turns stored bytes into an Image. No Parse handler is attached.
            binding2.Format += BitmapfileToImage;
            control.DataBindings.Add( binding2 );
        }
        else if ( control is GBCheckBox checkBox )
        {
            checkBox.DataBindings.Add( "EditValue", dataTable, column.ColumnName );
            if ( checkBox.DefaultValue != null )
            {
                // New rows default to true when the checkbox's DefaultValue equals
                // CheckState.Checked, and to false otherwise.
                column.DefaultValue = CheckState.Checked.Equals( checkBox.DefaultValue );
            }
        }
        else if ( control.GetType().Name.Contains( "Html" ) )
        {
            control.DataBindings.Add( "BodyHtml", dataTable, column.ColumnName );
        }
        else
        {
            if ( control is TextBox textBox )
            {
                control.DataBindings.Add( "Text", dataTable, column.ColumnName );
                if ( column.MaxLength > 0 )
                {
                    textBox.MaxLength = column.MaxLength;
                }
            }
            else if ( control is ColorButton )
            {
                control.DataBindings.Add( "Argb", dataTable, column.ColumnName );
            }
            else if ( control is RtfTextBox )
            {
                // Formatting is on, and OnPropertyChanged writes every edit to the row at once
                // instead of on validation.
                control.DataBindings.Add( "EditValue", dataTable, column.ColumnName, true, DataSourceUpdateMode.OnPropertyChanged );
            }
            else if (! (control is TabPage) )
            {
                control.DataBindings.Add( "Text", dataTable, column.ColumnName );
            }
        }
    }

    /// <summary>
    /// DBNull shows the embedded placeholder image. Other values are decoded from the byte array
    /// and copied into a new Bitmap, because GDI+ needs the source stream open for the whole life
    /// of an image loaded from it.
    /// </summary>
    private void BitmapfileToImage( object sender, ConvertEventArgs ce )
    {
        if ( ce.DesiredType != typeof( Image ) )
        {
            return;
        }

        if ( ce.Value is DBNull )
        {
            Stream manifestResourceStream = GetType().Assembly.GetManifestResourceStream( "VELVORA.GEObüro.keinFoto.gif" );
            ce.Value = new Bitmap( manifestResourceStream );
        }
        else
        {
            using MemoryStream memoryStream = new( ce.Value as byte[] );
            using Image loaded = Image.FromStream( memoryStream );
            Image value = new Bitmap( loaded );

            memoryStream.Close();
            ce.Value = value;
        }
    }

    /// <summary>
    /// The reverse conversion writes the Bitmap as BMP bytes, turns null into DBNull and expects
    /// the value to be a Bitmap.
    /// </summary>
    private void ImageToBitmapfile( object sender, ConvertEventArgs ce )
    {
        if ( ce.DesiredType != typeof( byte[] ) )
        {
            return;
        }

        if ( ce.Value == null )
        {
            ce.Value = DBNull.Value;
            return;
        }

        Bitmap bitmap = ( Bitmap ) ce.Value;
        Stream stream = new MemoryStream();
        bitmap.Save( stream, ImageFormat.Bmp );
        stream.Position = 0L;
        byte[] bytes = new byte[stream.Length];
        stream.Read( bytes, 0, ( int ) stream.Length );
        ce.Value = bytes;
    }

    /// <summary>
    /// Orders controls by TabIndex: negative when a comes first, zero on equal indexes.
    /// </summary>
    public class TabComparer : IComparer
    {
        public int Compare( object a, object b )
        {
            Control controlA = ( Control ) a;
            Control controlB = ( Control ) b;
            return controlA.TabIndex - controlB.TabIndex;
        }
    }

    /// <summary>
    /// Selections from nested GBControls are re-raised as this control's own selection.
    /// </summary>
    public void GBObjekt_Selected( object sender, SelectEventArgs args )
    {
        OnSelected( args );
    }

    public void OnDialoganpassen()
    {
        using var f = new FormAnpassen(this);
        f.ShowDialog( this );
    }

    /// <summary>
    /// The archiviert column is made writable before the walk, so controls bound to it are not
    /// locked along with the rest.
    /// </summary>
    private void SetReadOnly()
    {
        if ( ds != null )
        {
            DataColumn dataColumn = ds.Tables[0].Columns["archiviert"];
            if ( dataColumn != null )
            {
                dataColumn.ReadOnly = false;
            }
        }

        setReadOnly( this );
    }

    /// <summary>
    /// Only a control whose first binding targets ds.Tables[0] is changed, and it mirrors the bound
    /// column's ReadOnly. Combo boxes and text boxes use ReadOnly; others use Enabled. The control
    /// named "Archiviert" is toggled only when the BSARCH module is licensed and the user lacks the
    /// Archivstatus right. All children are visited either way.
    /// </summary>
    private void setReadOnly( Control ctrl )
    {
        if ( ds != null && ctrl.DataBindings.Count > 0 && ctrl.DataBindings[0].DataSource == ds.Tables[0] )
        {
            bool dataSourceReadOnly = ds.Tables[0].Columns[ctrl.DataBindings[0].BindingMemberInfo.BindingMember].ReadOnly;
            if ( ctrl is GBComboBox )
            {
                ( ( ReadOnlyComboBox ) ( ctrl as GBComboBox ) ).ReadOnly = dataSourceReadOnly;
            }
            else if ( ctrl is TextBox )
            {
                ( ( TextBox ) ctrl ).ReadOnly = dataSourceReadOnly;
            }
            else if ( ctrl.Name != "Archiviert" || ( GEObüroMain.LizenzManager.Module.BSARCH && !GEObüroMain.meineRechte.Archivstatus ) )
            {
                ctrl.Enabled = !dataSourceReadOnly;
            }
        }

        foreach ( Control item in ctrl.Controls )
        {
            setReadOnly( item );
        }
    }
}

public abstract partial class GBObjektView<TViewModel, TId> : GBObjekt, IDetailSettingsView, IViewModelProvider
    where TViewModel : IIdViewModel
{
    /// <summary>
    /// Created in the constructor, like the settings control manager, and left null in design mode.
    /// </summary>
    protected readonly VELVORA.GEObüro.Forms.Settings.SettingsRestoreAndSaveManager settingsRestoreManager;

    /// <summary>
    /// Throws by default, so either a view model is passed in or a subclass overrides it.
    /// </summary>
    protected virtual TViewModel CreateViewModel()
    {
        throw new NotImplementedException( "Bitte noch ein ViewModel definieren" );
    }

    public TViewModel ViewModel { get; private set; }

    object IViewModelProvider.ViewModel => ViewModel;

    public Control MainControl { get; private set; }

    public VELVORA.GEObüro.Forms.Settings.SettingsControlManager SettingsControlManager { get; }

    private UpdateController saveStatusController;

    /// <summary>
    /// True while SaveCommand runs, between its Executing and Executed events.
    /// </summary>
    public override bool? IsSpeichernd() => saveStatusController.IsUpdating();

    public event Action<INotifyPropertyChanged> OnInitDataBinding;

    protected GBObjektView( TViewModel viewModel = default, Control mainControl = null )
    {
        // The designer creates the control without a view model, so all wiring and settings
        // managers are skipped there.
        if ( Designer.DesignMode )
        {
            return;
        }

        MainControl = mainControl;
        AddControl( MainControl );
        ViewModel = viewModel != null ? viewModel : CreateViewModel();
        // Binding setup waits for the window handle; the handler removes itself so it runs only
        // once.
        HandleCreated += GBObjektView_HandleCreated_InitBinding;
        if ( ViewModel is INotifyPropertyChanged notifyPropertyChanged )
        {
            notifyPropertyChanged.PropertyChanged += ViewModel_PropertyChanged_syncCurrentElementWithViewModel;
        }

        // Before the view model loads another record, pending changes are offered for saving
        // through the parent form.
        ViewModel.OnSaveChangesBeforeLoad = TryToSaveChangesByFormDetail;

        // IsSpeichernd reports true while the save command runs.
        saveStatusController = new UpdateController();
        ViewModel.SaveCommand.Executing += ( _, __ ) => saveStatusController.BeginUpdate();
        ViewModel.SaveCommand.Executed += ( _, __ ) => saveStatusController.EndUpdate();
        // LoadCommand is wrapped with the BeginUpdate and EndUpdate hooks.
        DisableUpdateWhileExecute( ViewModel.LoadCommand );

        // Both settings managers get the same identifier string. The restore manager is tied to
        // LoadCommand; the control manager gets a callback that checks whether the parent is a
        // StoreSettingsForm.
        SettingsControlManager = new VELVORA.GEObüro.Forms.Settings.SettingsControlManager( this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8", () => IsControlOnTabPage() );
        settingsRestoreManager = new VELVORA.GEObüro.Forms.Settings.SettingsRestoreAndSaveManager( SettingsControlManager, this, ViewModel.LoadCommand, "2F50EFC5-84C1-4006-AA95-7237D55471D8" );
    }

    /// <summary>
    /// Loads the record with the given id; null loads an empty view model.
    /// </summary>
    protected virtual void LoadViewModel( int? id )
    {
        Command.Execute( ViewModel.LoadCommand, id );
    }

    /// <summary>
    /// Change tracking comes entirely from the view model, not from the control tree.
    /// </summary>
    public override bool HasChanges() => ViewModel.HasChanges;

    /// <summary>
    /// Returns true when cancelled: a base result of true is kept, and a failed validation forces
    /// true.
    /// </summary>
    public override bool CheckAll()
    {
        // The required-field walk runs first, and ValidateCommand runs even when it already
        // failed.
        bool cancelled = base.CheckAll();
        try
        {
            Command.Execute( ViewModel.ValidateCommand );
        }
        catch ( VELVORA.Core.Exceptions.CancelException cex )
        {
            // An empty message cancels without showing anything.
            if ( !string.IsNullOrEmpty( cex.Message ) )
            {
                ErrorMessage( cex.Message );
            }

            cancelled = true;
        }
        catch ( Exception ex )
        {
            ErrorMessage( ex.Message );
            cancelled = true;
        }

        return cancelled;
    }

    /// <summary>
    /// The base save is not called; only SaveCommand runs. With AutoUpdateNavigator on, the
    /// navigator then moves to the saved CurrentId.
    /// </summary>
    public override void SaveChanges()
    {
        Command.Execute( ViewModel.SaveCommand );
        if ( AutoUpdateNavigator )
        {
            UpdateNavigator( ViewModel.CurrentId );
        }
    }

    public override void Reset()
    {
        base.Reset();
        Command.Execute( ViewModel.ResetCommand );
    }

    /// <summary>
    /// _bm becomes the binding manager for the view model, so it exists only after the handle has
    /// been created.
    /// </summary>
    private void GBObjektView_HandleCreated_InitBinding( object sender, EventArgs e )
    {
        this.HandleCreated -= GBObjektView_HandleCreated_InitBinding;

        if ( ViewModel is INotifyPropertyChanged notifyPropertyChanged )
        {
            InitDataBinding( notifyPropertyChanged );
            OnInitDataBinding?.Invoke( notifyPropertyChanged );
        }
        _bm = this.BindingContext[ViewModel];
    }

    /// <summary>
    /// Initialisiere die <see cref="INotifyPropertyChanged"/> Ereignisse bei einem Binding von Datencontrols
    /// </summary>
    /// <param name="notify">Der DataContext, der dem DataContext der View für die Datencontrols übergeben wird</param>
    protected virtual void InitDataBinding( INotifyPropertyChanged notify ) { }

    /// <summary>
    /// Only commands implementing IDefaultCommand get the hooks; others are ignored.
    /// </summary>
    private void DisableUpdateWhileExecute( params ICommand[] commands )
    {
        foreach ( ICommand command in commands )
        {
            if ( command is IDefaultCommand defaultCommand )
            {
                defaultCommand.Executing += ( _, __ ) => BeginUpdate();
                defaultCommand.Executed += ( _, __ ) => EndUpdate();
            }
        }
    }

    protected virtual void BeginUpdate() { }
    protected virtual void EndUpdate() { }

    /// <summary>
    /// Prüft, ob das aktuelle Control auf einer TabPage liegt
    /// </summary>
    private bool IsControlOnTabPage() => !( Parent is GEObüro.Forms.StoreSettingsForm );

    private void TryToSaveChangesByFormDetail( CancelEventArgs e )
    {
        // A cancellation already requested by an earlier handler is left alone without asking the
        // form.
        if ( e.Cancel )
        {
            return;
        }

        GEObüro.Windows.Forms.FormDetail.TryToSaveChangesByFormDetail( ParentForm, e );
    }

    protected void AddControl( Control control )
    {
        if ( control != null )
        {
            control.Dock = DockStyle.Fill;
            Controls.Add( control );
        }
    }

    /// <summary>
    /// Mirrors CurrentId into _currentelem. A CurrentId of 17 gives (Typ, 17), and 0 gives an
    /// element with a null id. A non-int value leaves _currentelem unchanged.
    /// </summary>
    private void ViewModel_PropertyChanged_syncCurrentElementWithViewModel( object sender, PropertyChangedEventArgs e )
    {
        if ( e.PropertyName == "CurrentId" )
        {
            if ( ViewModel.CurrentId is int currentId )
            {
                if ( currentId == 0 )
                {
                    _currentelem = new SelectEventArgs( Typ, null );
                }
                else
                {
                    _currentelem = new SelectEventArgs( Typ, currentId );
                }
            }
        }
    }

    protected bool NewCommandCanceledAfterLoadingNewId { get; set; } = false;

    protected override void Addnew()
    {
        ViewModel.NewCommand.Execute( null );
    }

    public override bool HasErrors() => ViewModel.HasErrors;

    /// <summary>
    /// Binding counts as initialized once the base says so or a binding manager for the view model
    /// exists.
    /// </summary>
    protected override bool IsBindingInitialized() => base.IsBindingInitialized() || BindingContext[ViewModel] != null;

    protected override void rejectChanges()
    {
        Command.Execute( ViewModel.RejectChangesCommand );
    }

    /// <summary>
    /// Replaces the base DataSet path: it stores the selection, loads the view model with the
    /// parsed id, and optionally moves the navigator.
    /// </summary>
    public override void SetSelect( SelectEventArgs e )
    {
        _currentelem = e;

        int? id = GetCurrentId( e );
        LoadViewModel( id );

        if ( AutoUpdateNavigator )
        {
            UpdateNavigator( id );
        }
    }

    /// <summary>
    /// Falls back to _currentelem when no argument is given. "15" gives 15, while "0", "3,7",
    /// "abc", an empty string and null all give null.
    /// </summary>
    protected virtual int? GetCurrentId( SelectEventArgs selectEventArgs = null )
    {
        var selectEvent = selectEventArgs ?? _currentelem;
        if ( string.IsNullOrEmpty( selectEvent?.ElementId ) )
        {
            return null;
        }

        if ( !int.TryParse( selectEvent.ElementId, out int id ) )
        {
            return null;
        }

        if ( id == 0 )
        {
            return null;
        }

        return id;
    }

    protected override void Requery()
    {
        int? currentId = GetCurrentId();
        // A missing id reloads the form with null.
        FormDetail?.Reload( currentId.HasValue ? currentId.Value.ToString() : null );
    }

    /// <summary>
    /// Runs DeleteCommand instead of the base delete. The navigator is reset only through
    /// UpdateNavigator, and only when AutoUpdateNavigator is on; passing a null id skips the
    /// reload.
    /// </summary>
    protected override bool Delete()
    {
        bool result = Command.Execute( ViewModel.DeleteCommand );

        if ( result && shouldResetNavigatorAfterDelete )
        { 
            FormDetail.ID = null;
        }


        if ( result && AutoUpdateNavigator )
        {
            UpdateNavigator( null, true );
        }

        return result;
    }

    /// <summary>
    /// A null NavigatorManager compares unequal to false, so the form ID is set only when a manager
    /// reports its navigator as disabled.
    /// </summary>
    private void LoadDataIfOnlyOneItem( GEObüro.Windows.Forms.FormDetail formDetail )
    {
        if ( formDetail.NavigatorManager?.IsNavigatorEnabled() == false )
        {
            formDetail.ID = formDetail.NavigatorManager.SelectedValue?.ToString();
        }
    }

    protected override void OnPrevNext( bool rückwärts )
    {
        base.OnPrevNext( rückwärts );
        if ( rückwärts )
        {
            Command.Execute( ViewModel.PrevNavigationCommand );
        }
        else
        {
            Command.Execute( ViewModel.NextNavigationCommand );
        }
    }

    /// <summary>
    /// A print preview with print values skips the base printing; every other case prints through
    /// the base.
    /// </summary>
    protected override void DoPrint( bool voransicht )
    {
        object values = GetPrintValues();
        if ( !voransicht || values == null )
        {
            base.DoPrint( voransicht );
        }
    }

    protected virtual object GetPrintValues()
    {
        return null;
    }

    /// <summary>
    /// Off by default; AktiviereNavigatorSteuerung turns it on for SetSelect, SaveChanges and
    /// Delete.
    /// </summary>
    protected bool AutoUpdateNavigator { get; set; } = false;

    protected void AktiviereNavigatorSteuerung()
    {
        AutoUpdateNavigator = true;
    }

    /// <summary>
    /// Does nothing without a NavigatorManager. An optional reset runs first, then the navigator
    /// reloads only when the id parses as an int.
    /// </summary>
    private void UpdateNavigator( object id, bool reset = false )
    {
        if ( CanUpdateNavigator() )
        {
            if ( reset )
            {
                NavigatorManager.ResetNavigator();
            }

            if ( id != null && int.TryParse( id.ToString(), out int intId ) )
            {
                ReloadNavigator( intId );
            }
        }
    }

    private bool CanUpdateNavigator()
    {
        return NavigatorManager != null;
    }

    /// <summary>
    /// With AutoUpdateNavigator on, the base reload is skipped.
    /// </summary>
    protected override void ReloadAfterSave()
    {
        if ( !AutoUpdateNavigator )
        {
            base.ReloadAfterSave();
        }
    }
}
