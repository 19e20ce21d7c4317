/*
 * Looks up the entered postal code, town and street in a postcode table and writes the matched
 * values back into the bound address model. CheckPLZ and CheckPostfachPlz trim the current model
 * values and pass them to Find, which queries Postleitzahlen. Find takes a single result row
 * directly and hands several rows to the injected chooser callback. SetBindingManager must run
 * before either check, because Adresse stays null until it creates the model.
 */
using System;
using VELVORA.Core.Data.Extensions;
using VELVORA.GEObüro.Adresse.Models;
using VELVORA.GEObüro.IO;
using System.Data;

namespace VELVORA.GEObüro.Adresse;

internal class AdresseController
{
    /// <summary>
    /// Gets the lookup result table and returns the index of the row to use; -1 or lower means no
    /// row was chosen, and the lookup then fails.
    /// </summary>
    private readonly Func<DataTable, int> plzRowChooser;
    public Models.Adresse Adresse { get; private set; }
    private Postleitzahlen postleitzahlen = new Postleitzahlen();

    private const string fieldNameOrt = "ORT_NAME";
    private const string fieldNamePlz = "POSTLEITZAHL";
    private const string fieldNameStr = "STRASSE_NAME";
    private const string fieldNameOrtsteil = "ORTSTEIL_NAME";

    public AdresseController(Func<DataTable, int> plzRowChooser)
    {        
        this.plzRowChooser = plzRowChooser;
    }

    public void SetBindingManager(System.Windows.Forms.BindingManagerBase bindingManager)
    {
        Adresse = new Models.Adresse(bindingManager);
    }

    public bool CheckPLZ(ref string? ortsteil)
    {
        var plz = Trim(Adresse.Plz);
        var ort = Trim(Adresse.Ort);
        var strasse = Trim(Adresse.Strasse ?? string.Empty);

        // Find overwrites only these local copies, so on a failed lookup the model keeps what was
        // typed; ortsteil is updated through the ref either way once a row matches.
        if (Find(ref ort, ref plz, ref strasse, ref ortsteil))
        {
            Adresse.Plz = plz;
            Adresse.Ort = ort;
            Adresse.Strasse = strasse;
            return true;
        }

        return false;
    }

    private string Trim(string text)
    {
        // A null value becomes an empty string, so the lookup never receives null.
        return text?.Trim() ?? string.Empty;
    }

    private bool Find(ref string ort, ref string plz, ref string strasse, ref string? ortsteil)
    {
        DataTable table = postleitzahlen.Find(ort, plz, strasse);
        DataRow? row = null;

        // With 0 rows the chooser is not called and Find returns false; with 1 row that row is
        // used without asking; with, say, 3 rows the chooser decides.
        if (table.Rows.Count == 1)
            row = table.Rows[0];
        else if (table.Rows.Count > 0)
        {
            int indexRow = plzRowChooser.Invoke(table);
            if (indexRow > -1)
                row = table.Rows[indexRow];
        }

        if (row != null)
            TransferDataRowTo(row, ref ort, ref plz, ref strasse, ref ortsteil);


        return row != null;
    }

    private void TransferDataRowTo(DataRow row, ref string ort, ref string plz, ref string strasse, ref string? ortsteil)
    {
        ort = row.GetValue<string>(fieldNameOrt);
        plz = row.GetValue<string>(fieldNamePlz);
        // A row with no street keeps the caller's street, but a row with no district clears
        // ortsteil to null rather than keeping the earlier value.
        strasse = !row.IsNull(fieldNameStr) ? row.GetValue<string>(fieldNameStr) : strasse;
        ortsteil = !row.IsNull(fieldNameOrtsteil) ? row.GetValue<string>(fieldNameOrtsteil) : null;
    }

    public bool CheckPostfachPlz()
    {
        string? ortsteil = null;
        var postfachOrt = Trim(Adresse.PostfachOrt);
        var postfachPlz = Trim(Adresse.PostfachPlz);
        var strasse = Trim(Adresse.Strasse ?? string.Empty);

        // The street takes part in the lookup, but only the PO box postcode and town are written
        // back; the street and district results are discarded.
        if (Find(ref postfachOrt, ref postfachPlz, ref strasse, ref ortsteil))
        {
            Adresse.PostfachPlz = postfachPlz;
            Adresse.PostfachOrt = postfachOrt;
            return true;
        }

        return false;
    }
}
