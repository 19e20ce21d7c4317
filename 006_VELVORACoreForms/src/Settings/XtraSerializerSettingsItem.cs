/*
 * Turns a DevExpress layout-serializable object into a settings item. Saving returns the layout
 * XML produced by XtraSerializationHelper. Restoring removes any FindFilterText property from that
 * XML, reapplies the layout and raises Restored. Whether saving is allowed depends on the
 * visibility of the passed control or, failing that, of the object's own control or form.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils.Serializing;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts.Settings;

namespace VELVORA.Core.Forms.Settings;

public class XtraSerializerSettingsItem : ISettingsItem
{
    private readonly ISupportXtraSerializer serializationSupporter;
    private readonly Func<bool> isInitialized;

    public object Tag { get; set; }

    public string Name { get; private set; }

    public string Control { get; private set; }

    private readonly XtraSerializationHelper serializer = new();
    private Control control;
    private const Object DefaultSettingsNochNichtSpeichern = null;

    public XtraSerializerSettingsItem( ISupportXtraSerializer serializationSupporter, string name, Control control = null,
        Func<bool> isInitialized = null )
    {
        this.serializationSupporter = serializationSupporter;
        this.Name = name;
        this.isInitialized = isInitialized;
        this.control = control;
        // Without a control, Control holds the supporter's full type name; otherwise it holds the
        // control's ToString text.
        this.Control = control == null ? serializationSupporter.GetType().ToString() : control.ToString();
    }

    public void RestoreSettings( object data )
    {
        // The data is expected to be the XML string returned by SaveSettings.
        var restorableXMLContent = this.RemoveFindFilterText((string) data);
        this.serializer.RestoreLayout(this.serializationSupporter, restorableXMLContent);
        this.OnRestored();
    }

    private string RemoveFindFilterText(string xmlData)
    {
        if (!xmlData.Contains("FindFilterText"))
        {
            return xmlData;
        }
        // The lazy match with Singleline stops at the first closing tag, even across lines, and
        // trailing whitespace goes too. For example, '<property
        // name="FindFilterText">abc</property>' plus a newline is removed whole, so a saved search
        // text is never reapplied.
        var pattern = "<property name=\"FindFilterText\">.*?</property>\\s*";
        return Regex.Replace(xmlData, pattern, string.Empty, RegexOptions.Singleline);
    }

    public object SaveSettings()
    {
        // Comparing with false lets a missing callback count as initialized. While the callback
        // returns false, null is saved, which SettingsController treats as no data and uses to
        // remove the entry.
        if (this.isInitialized?.Invoke() == false)
        {
            return DefaultSettingsNochNichtSpeichern;
        }
        return this.serializer.GetXMLFromLayout(this.serializationSupporter);
    }

    public event EventHandler Restored;

    protected virtual void OnRestored()
    {
        this.Restored?.Invoke(this, EventArgs.Empty);
    }

    public bool CanSaveSettings()
    {
        // An explicit control decides alone. Otherwise the first matching type is used, in this
        // order: DockManager form, Control, GridView's GridControl, BarManager form.
        var gridviewlayout = this.control;
        if( gridviewlayout == null )
        {
            bool? visible = null;
            if (this.serializationSupporter is DockManager docking) // returns null also, if serializationSupporter is null!
            {
                visible = docking.Form.Visible;
            }
            if (visible == null)
            {
                if (this.serializationSupporter is Control supporterControl)
                {
                    visible = supporterControl.Visible;
                }
                if (visible == null)
                {
                    if (this.serializationSupporter is GridView gridView)
                    {
                        visible = gridView.GridControl.Visible;
                    }
                    if (visible == null)
                    {
                        if (this.serializationSupporter is BarManager manager) // returns null also, if serializationSupporter is null!
                        {
                            visible = manager.Form.Visible;
                        }

                        // Supporter types that match none of these are treated as visible.
                        return visible ?? true;
                    }
                    return visible.Value;
                }
                return visible.Value;
            }
            return visible.Value;
        }
        return gridviewlayout.Visible;
    }
}
