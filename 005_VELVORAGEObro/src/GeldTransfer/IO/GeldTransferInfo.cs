/*
 * Gives the export classes access to the transfer data and settings of the current form and of the
 * program. The transfer kind comes from the radio button, and the transfer table from the
 * control's data set. The office address, creditor ID and export folder come from the global
 * settings, and missing values raise localized exceptions.
 */
using System;
using System.Data;
using System.IO;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.GeldTransfer.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
  class GeldTransferInfo : IGeldTransferInfo
  {
    readonly GBControl control;
    readonly GeldTransferHelper helper;
    readonly GBRadioButton radioButtonÜberweisung;

    public GeldTransferInfo(GBControl control,
                            GBRadioButton radioButtonÜberweisung,
                            GeldTransferHelper helper)
    {
      this.helper = helper;
      this.radioButtonÜberweisung = radioButtonÜberweisung;
      this.control = control;
    }

    public int BüroAdresse
    {
      get
      {
        // Throws when no office address is set, or when it is stored as something other than an
        // int.
        if (!(GEObüroMain.GBEinstellungen.Büroadresse is int))
          throw new Exception(ml.ml_string(2037, "Bitte definieren sie zunächst eine Büroadresse"));
        return (int) GEObüroMain.GBEinstellungen.Büroadresse;
      }
    }

    public string GläubigerId => GEObüroMain.GBEinstellungen.GläubigerId;

    public string ExportPath
    {
      get
      {
        if (string.IsNullOrEmpty(GEObüroMain.GBEinstellungen.Fibupfad))
          throw new Exception(ml.ml_string(4862, "Bitte definieren sie zunächst einen Zielordner für die Finanzbuchhaltung\n")
                                + ml.ml_string(4863, "in den GEObüro - Einstellungen."));

        // The UEBERW subfolder is appended by plain string concatenation. It is created on first
        // access, so reading ExportPath can create a directory.
        string exportPath = GEObüroMain.GBEinstellungen.Fibupfad + "UEBERW\\";

        if (!Directory.Exists(exportPath))
        {
          Directory.CreateDirectory(exportPath);
        }
        return exportPath;
      }
    }

    #region IGeldTransferInfo Members

    public GeldTransferArten TransferArt
    {
      get
      {
        // Any state other than the transfer button being checked counts as direct debit.
        return radioButtonÜberweisung.Checked
                 ? GeldTransferArten.Überweisung
                 : GeldTransferArten.Lastschrift;
      }
    }

    public DataTable GetTransferTable()
    {
      // Returns the first table of the control's data set. The exporters change its Ausgeführt
      // column in place.
      return control.DataSet.Tables[0];
    }

    public string GetAdresse(int id, string formater)
    {
      string adresse;

      if (id > 0)
      {
        adresse = new global::VELVORA.GEObüro.Data.RTF.Symbols.Adresse {ID = id}.Format(formater);
      }
      else
      {
        adresse = ml.ml_string(4864, "Keine Adresse gefunden");
      }

      // Line breaks are turned into ", " so a multi-line address fits on one line.
      return adresse.Replace("\n", ", ");
    }

    public string GetGBAdressDaten(string formater)
    {
      // Büroadresse ist die Absenderadresse

      string adresse = "";

      adresse = GetAdresse(BüroAdresse, formater);

      // 54 characters are two 27-character DTAUS name fields.
      if (adresse.Length > 54)
      {
        adresse = adresse.Substring(0, 54);
      }

      return adresse;
    }

   public IKontoInfo GetKontoInfo(int adressId)
    {
      return new KontoInfo(this, adressId, helper);
    }

    #endregion
  }
}
