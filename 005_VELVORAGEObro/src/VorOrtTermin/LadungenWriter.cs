/*
 * Prints Ladung documents through a Schriftverkehr assistant that is created for one call and
 * disposed at the end of it. PrintItems first checks whether any recipients were given; with none,
 * it asks the user and then makes a single document with no address. Otherwise each item's address
 * is written into the assistant before each RTF run. The assistant always gets the Ladung, the
 * Auftrag, the parent Vorgang and the owner form before any document is made, and it is closed
 * after the last run.
 */
using System.Collections.Generic;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Schriftverkehr;
using System;
using System.Windows.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin
{
  public class LadungenWriter(
    System.Lazy<IUserCommunicator> userCommunicator,
    SchriftverkehrsManager schriftverkehrsManager,
    LadungenForm owner) : ILadungenWriter
  {
    public void PrintItems(List<ILadungenItem> printableItems, bool voransicht, Ladung ladung, string vorlage, bool useAdressTypen, DateTime? datum)
    {
      // An empty list means no recipient was chosen; if the user declines the question, nothing is
      // created or shown.
      var createList = !printableItems.Any();
      if (createList && !AskCreateList())
      {
        return;
      }

      using var schriftverkehrsAssistent = schriftverkehrsManager.GetNewSchriftverkehrsAssistent(false, owner);
      InitSchriftverkehrAssistent(schriftverkehrsAssistent, ladung, datum);
      if (createList)
      {
        CreateList(voransicht, vorlage, schriftverkehrsAssistent);
      }
      else
      {
        // If ProcessItems stops early, control still returns here, so Close below still runs.
        ProcessItems(voransicht, vorlage, useAdressTypen, printableItems, schriftverkehrsAssistent);
      }

      schriftverkehrsAssistent.Close();
    }

    /// <summary>
    /// Example: with three items, no preview, and a failure on the second, the first item is reset,
    /// the second is not, and the third is never processed.
    /// </summary>
    private void ProcessItems(bool voransicht, string vorlage, bool useAdressTypen, List<ILadungenItem> printableItems, GBSchriftverkehrAssistent schriftverkehrsAssistent)
    {
      foreach (var item in printableItems)
      {
        SetItemToSchriftverkehrAssistent(item, schriftverkehrsAssistent, useAdressTypen);

        var success = schriftverkehrsAssistent.DoRtfFile(vorlage, voransicht);
        if (voransicht)
        {
          // A preview shows only the first item's document, and that item is not reset.
          break;
        }

        if (!success)
        {
          return;
        }
        // Reset runs only after a successful, non-preview run.
        item.Reset();
      }
    }

    private void CreateList(bool voransicht, string vorlage, GBSchriftverkehrAssistent schriftverkehrsAssistent)
    {
      schriftverkehrsAssistent.DoRtfFile(vorlage, voransicht);
    }

    private bool AskCreateList()
    {
      return userCommunicator.Value.Question("Kein Adressat gewählt", "Kein Adressat gewählt\nDokument trotzdem erzeugen?");
    }

    private void InitSchriftverkehrAssistent(GBSchriftverkehrAssistent schriftverkehrsAssistent, Ladung ladung, DateTime? datum)
    {
      // The optional date replaces the assistant's date only when one is given.
      schriftverkehrsAssistent.AddObjekt(ladung);
      schriftverkehrsAssistent.Auftrag.ID = ladung.AuftragID;
      schriftverkehrsAssistent.Vorgangübergeordnet = ladung.GrenzterminVorgangID;
      if (datum.HasValue)
      {
        schriftverkehrsAssistent.Datum = datum.Value;
      }
      schriftverkehrsAssistent.Owner = owner;
      schriftverkehrsAssistent.Show();
    }

    private void SetItemToSchriftverkehrAssistent(ILadungenItem item, GBSchriftverkehrAssistent schriftverkehrsAssistent, bool useAdressTypen)
    {
      schriftverkehrsAssistent.Adresse.PersonAuswahl = item.Person;
      schriftverkehrsAssistent.Adresse.ID = item.AdresseId;
      // The useAdressTypen flag picks the item's Adresstypen value; without it, the item's single
      // Adresstyp is used.
      schriftverkehrsAssistent.Adresstyp = useAdressTypen ? item.Adresstypen : item.Adresstyp;
    }
  }
}
