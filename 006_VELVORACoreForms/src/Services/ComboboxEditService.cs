/*
 * Prompts for a string in a modal DevExpress combo box dialog owned by the form that the owner
 * callback returns. Both the owner and the item list come from callbacks on every Input call, so
 * they reflect the current state. The chosen value is returned only when the dialog ends with OK;
 * any other result gives null.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.Core.Contracts.Services;

namespace VELVORA.Core.Forms.Services;

public class ComboboxEditService : IInputService<string>
{
    private readonly Func<string[]> values;
    private readonly Func<Form> owner;
    private readonly Action openValuesForm;

    public ComboboxEditService( Func<Form> owner, Func<string [ ]> values, Action openValuesForm )
    {
        this.openValuesForm = openValuesForm;
        this.owner = owner;
        this.values = values;
    }

    public string Input( string title, string text, bool force = false, string defaultValue = null )
    {
        ComboBoxEdit editor = new ComboBoxEdit();
        var col = editor.Properties.Items;
        col.AddRange( values() );

        ComboboxEditProvider p = new ComboboxEditProvider( editor )
        {
            Value = defaultValue
        };

        using var form = new XtraControlBox<string>( text, p, force, false );
        var f = owner();
        form.Text = title;
        form.Icon = f.Icon;

        // A double-click hands off to openValuesForm and closes the prompt.
        editor.DoubleClick += (_, _) =>
        {
            openValuesForm();
            form.Close();
        };

        if( form.ShowDialog( f ) == DialogResult.OK )
        {
            return p.Value;
        }

        return null;
    }
}
