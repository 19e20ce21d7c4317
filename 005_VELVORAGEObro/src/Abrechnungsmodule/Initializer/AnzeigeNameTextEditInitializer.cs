/*
 * Binds a TextEdit to a calculation's AnzeigeName, shows its DefaultName as a prompt while the
 * text is empty, and limits input to 80 characters.
 */
using DevExpress.XtraEditors;

using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

internal class AnzeigeNameTextEditInitializer
{
    public AnzeigeNameTextEditInitializer(TextEdit textBox, AbrechnungsartBerechnung abrechnungsart)
    {
        textBox.Properties.NullValuePromptShowForEmptyValue = true;
        textBox.Properties.NullValuePrompt = abrechnungsart.DefaultName;
        // Removing the old bindings first lets the same TextEdit be rebound to another calculation
        // without adding a second binding to Text.
        textBox.DataBindings.Clear();
        textBox.DataBindings.Add("Text", abrechnungsart, "AnzeigeName");
        textBox.Properties.MaxLength = 80;
    }
}
