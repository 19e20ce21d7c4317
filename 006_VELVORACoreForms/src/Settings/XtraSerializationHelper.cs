#region

using System;
using System.IO;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

#endregion

namespace VELVORA.Core.Forms.Settings;

/// <summary>
/// Converts DevExpress layouts to and from XML text or bytes, with special handling for grids, dock
/// managers and tabbed views.
/// </summary>
public class XtraSerializationHelper
{
    private static readonly global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

    public event EventHandler Restored;

    public string GetXMLFromLayout( ISupportXtraSerializer serializationSupporter )
    {
        using var stream = this.GetStreamFromLayout( serializationSupporter );
        using var sr = new StreamReader( stream );
        return sr.ReadToEnd();
    }

    public byte[] GetByteArrayFromLayout( ISupportXtraSerializer serializationSupporter )
    {
        using var stream = this.GetStreamFromLayout( serializationSupporter );
        return stream.ToArray();
    }

    /// <param name="xml">Not a file path!</param>
    public void RestoreLayout( ISupportXtraSerializer serializationSupporter, string xml )
    {
        // Null or empty XML leaves the layout unchanged and Restored is not raised.
        if( !string.IsNullOrEmpty( xml ) )
        {
            using var stream = new MemoryStream();
            using var sw = new StreamWriter( stream );
            // AutoFlush pushes the text into the MemoryStream before it is read; without it the
            // stream would still be empty.
            sw.AutoFlush = true;
            sw.Write( xml );
            this.RestoreLayoutFromStream( serializationSupporter, stream );
        }
    }

    public void RestoreLayout( ISupportXtraSerializer serializationSupporter, byte [ ] bytes )
    {
        using var stream = new MemoryStream( bytes );
        this.RestoreLayoutFromStream( serializationSupporter, stream );
    }

    private MemoryStream GetStreamFromLayout( ISupportXtraSerializer serializationSupporter )
    {
        var stream = new MemoryStream();

        // A grid without a main view falls through to the generic SaveLayoutToStream call.
        if( serializationSupporter is GridControl gridcontrol && gridcontrol.MainView != null )
        {
            // wenn die Einstellungen im GridControl gespeichert werden sollen,
            // müssen die VisualOptions als Userspezifisch deklariert werden,
            // sonst bleibt immer der alte Zustand erhalten.
            this.StoreOnlyUserSettings( gridcontrol );

            SerializeStreamWithPrintableOption( stream, gridcontrol ); // stream enthält den Text
        }
        else if( serializationSupporter is TabbedView view )
        {
            // Area Left and Area Right are the same
            view.SaveLayoutToStream( stream, false );
        }
        else
        {
            serializationSupporter.SaveLayoutToStream( stream );
        }

        // Rewound so callers read from the start of what was written.
        stream.Position = 0;
        return stream;
    }

    private void SerializeStreamWithPrintableOption( MemoryStream stream, GridControl gridcontrol )
    {
        var gridView = gridcontrol.MainView;

        // sonst gehen die Share-Status der Columns verloren!
        var serializer = new PrintableXmlSerializer();
        // The grid is serialized with PrintableXmlSerializer; the save and restore paths must use
        // the same serializer so the format matches.
        serializer.SerializeObject( gridView, stream, "View", gridView.OptionsLayout );
    }

    /// <summary>
    ///     Stores the necessary VisualOptions of the grid's views in order to restore user-deifned settings only.
    /// </summary>
    /// <param name="gridcontrol">An instance of it must be a <see cref="XtraGrid.GridControl" />.</param>
    /// <remarks>
    ///     Attention: It is not possible to store the visual setting ( e.g. colored setting of a column ) in a storage
    ///     manageable by a user.
    /// </remarks>
    private void StoreOnlyUserSettings( GridControl gridcontrol )
    {
        // must be explicitly defined, even if there is only a single view
        foreach( BaseView view in gridcontrol.Views )
        {
            if( view.OptionsLayout is OptionsLayoutGrid optionsLayoutGrid )
            {
                // Visual options are excluded so only user-changeable layout is stored and
                // restored.
                optionsLayoutGrid.StoreVisualOptions = false;
            }
        }
    }

    private void RestoreLayoutFromStream( ISupportXtraSerializer serializationSupporter, MemoryStream stream )
    {
        // Align Streampointer zum letzten mal im Streams gesetztem Wert, sonst werden keine Werte aus dem
        // Stream übertragen!!
        stream.Position = 0;
        try
        {
            if( serializationSupporter is GridControl gridcontrol && gridcontrol.MainView != null )
            {
                // siehe StoreLayoutToStream()!
                this.StoreOnlyUserSettings( gridcontrol );

                var serializer = new PrintableXmlSerializer(); // sonst gehen die Share-Status der Columns verloren!
                this.DeserializeWithPrintableOption( stream, serializer, gridcontrol ); // stream enthält den Text
            }
            else if( serializationSupporter is DockManager dockManager )
            {
                // Panels are made visible before restoring so that saved-hidden panels do not come
                // back hidden.
                this.SetPanelsToVisible( dockManager );
                serializationSupporter.RestoreLayoutFromStream( stream );
            }
            else if( serializationSupporter is TabbedView tabbedView )
            {
                // Area Left and Area Right are the same
                tabbedView.RestoreLayoutFromStream( stream, false );
            }
            else
            {
                serializationSupporter.RestoreLayoutFromStream( stream );
            }
        }
        catch( Exception exp )
        {
            // Restore errors are only traced and Restored is still raised, so a corrupt layout
            // leaves the control partly restored without an exception.
            LogWriter.Trace(Logger, this, (string)null, exp, nameof( RestoreLayoutFromStream ) );
        }
        this.OnRestored( this, EventArgs.Empty );
    }

    /// <param name="dockManager">
    ///     Wird normalerweise vor dem Restore-Aufruf auf false gesetzt. Beim Restore ist daher sichergestellt,
    ///     dass die Panel beim Restore sichtbar gesetzt sind.
    /// </param>
    private void SetPanelsToVisible(DockManager dockManager)
        // Falls die Panels vorher "ausgeblendet" gespeichert wurden kommen sie ausgeblendet zurück
        // deshalb hier alle Panels wieder auf "sichtbar" setzen.
    {
        foreach( var panel in dockManager.Panels.ToArray() )
        {
            panel.Visibility = DevExpress.XtraBars.Docking.DockVisibility.Visible;
        }
    }

    private void DeserializeWithPrintableOption( MemoryStream stream, PrintableXmlSerializer serializer, GridControl gridcontrol )
    {
        var gridView = gridcontrol.MainView;
        serializer.DeserializeObject( gridView, stream, "View", gridView.OptionsLayout );
    }

    protected virtual void OnRestored( object sender, EventArgs e )
    {
        Restored?.Invoke( sender, e );
    }
}
