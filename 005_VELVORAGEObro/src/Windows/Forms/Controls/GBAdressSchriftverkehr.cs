/*
 * Lets the user pick an RTF template for the selected address, set date and author, and print or
 * preview it through a correspondence assistant. SetSelect has to run first: it stores the address
 * id, refreshes the address viewer, defaults the date to now and the author to the current user,
 * and syncs the detail form's navigator. DoPrint needs a chosen template and builds the assistant
 * from the current date, author and address before rendering the file. The template edit menu
 * entry is re-checked on every template change.
 */
using System;
using System.Windows.Forms;

using DevExpress.Utils;

using VELVORA.Core.Forms.Controls;

using VELVORA.GEObüro.Behaviors;
using VELVORA.GEObüro.Data.RTF;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;
using static VELVORA.Core.Forms.Controls.FileListComboBox;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public partial class GBAdressSchriftverkehr: SchriftverkehrsControl
{
  private readonly EditRtfTemplate editRtfTemplate;
  private Data.RTF.Symbols.Adresse adresse=new();
  public GBAdressSchriftverkehr(EditRtfTemplate editRtfTemplate)
  {
    this.editRtfTemplate=editRtfTemplate;
    InitializeComponent();
    comboVorlagen.Pfad="Adressen\\";
    comboVorlagen.Suchmuster="*.rtf";
    AdrDetails.anrede=true;
    AddVorlagenBearbeiten();
  }

  private void AddVorlagenBearbeiten()
  {
    // The helper gets the enable rule and a getter for the selected file, and calls both itself
    // whenever it is told to re-check.
    AddVorlageBearbeitenToMenu addVorlageBearbeiten = new(this, (file) => EnableVorlageBearbeiten(file), GetVorlagenDatei);
    comboVorlagen.SelectedIndexChanged += (_, _) => addVorlageBearbeiten.EditTemplateEnabledChanged();
  }


  /// <summary>
  /// Bereinigt die verwendeten Ressourcen.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (components != null) components.Dispose();
    }

    base.Dispose(disposing);
  }


  public override void SetSelect(SelectEventArgs e)
  {
    // Both fields receive the same id, and int.Parse runs first, so a non-numeric ElementId throws
    // before any field changes.
    adresse.ID=int.Parse(e.ElementId);
    _adressid=Convert.ToInt32(e.ElementId);
    UpdateAdressDetails();
    Datum.Value = DateTime.Now;
    comboErsteller.SelectedValue=GBForm.UserID;
    ResetId(e);
  }

  protected void ResetId(SelectEventArgs e)
  {
    // Only a FormDetail host has its navigator combo updated; on any other host nothing happens.
    if (FindForm() is FormDetail f)
    {
      int currentID=Convert.ToInt32(e.ElementId);
      f.LoadIdIntoNavigatorCombobox(currentID);
    }
  }

  private void ButtonVorlage_Click(object sender, EventArgs e)
  {
    if (comboVorlagen.SelectedItem==null)
    {
      return;
    }
    string vorlage = ((DateiInformation)comboVorlagen.SelectedItem).Datei;
    editRtfTemplate.Edit(vorlage);
  }

  protected override void DoPrint(bool voransicht)
  {
    if (comboVorlagen.SelectedIndex>-1)
    {
      base.DoPrint(voransicht);
      string pfad = ((DateiInformation)comboVorlagen.SelectedItem).Datei;

      using var schv = CreateAssistent(pfad);
      schv.DoRtfFile(pfad, voransicht);
      // After a real print the selection is reset to -1, so the next print needs a new template
      // choice; a preview keeps it.
      if (!voransicht)
      {
        comboVorlagen.SelectedIndex=-1;
      }
    }
    else
    {
      ErrorMessage(ml.ml_string(2038, "Die Vorlage wurde nicht angegeben."));
    }
  }

  GBSchriftverkehrAssistent CreateAssistent(string path)
  {
    if (path!=null)
    {
      var vorlage=getNewSchriftverkehrsAssistent(true);
      vorlage.Datum=(DateTime)Datum.Value;
      // The search path is the combo's folder followed by the configured template path, joined
      // with a semicolon, e.g. "Adressen\;" plus that path.
      vorlage.Suchpfad=comboVorlagen.Pfad+";"+GEObüroMain.GBEinstellungen.Vorlagenpfad;
      vorlage.Show();
      vorlage.Benutzer.ID=(int)comboErsteller.SelectedValue;
      vorlage.Adresse.ID=Convert.ToInt32(_adressid);
      return vorlage;
    }
    return null;
  }


  /// <summary>
  /// Übergibt den Parameter an das Kontaktdaten-Control
  /// </summary>
  private void UpdateAdressDetails()
  {
    AdrDetails.SetSelect(new SelectEventArgs("Adresse", _adressid));
  }

  private void ButtonClose_Click(object sender, EventArgs e)
  {
    FindForm().Close();
  }

  private void comboErsteller_Changed(object sender, EventArgs e)
  {
    // If the author text is emptied, it is refilled with the current user name, so the field does
    // not stay blank after a selection change.
    if (comboErsteller.Text=="")
    {
      comboErsteller.Text = GEObüroMain.UserName;
    }
  }

  private string GetVorlagenDatei()
  {
    if (comboVorlagen.SelectedItem is DateiInformation select)
    {
      return select.Datei;
    }

    // With no DateiInformation selected, null is returned, which EnableVorlageBearbeiten treats as
    // not editable.
    return null!;
  }

  private bool EnableVorlageBearbeiten(string file)
  {
    return !string.IsNullOrEmpty(file) && DokumentenManagement.IsFileAccessible(file);

  }
}
