/*
 * Serves the Rechtegruppe editor as a thin layer over RechtegruppeRepository and
 * RechtekonfigurationsFactory, on top of the generic ItemController base. The factory turns an
 * item's stored Konfig string into a Rechtekonfiguration, which is then flattened into
 * DialogRechtItem rows for the grid. Document rights are loaded and serialized through the
 * repository. The verifier passed in is handed to the base as its Verifier.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.DAL.Rechtegruppe.Models;
using VELVORA.GEObüro.Rechtegruppe.Data;

namespace VELVORA.GEObüro.Rechtegruppe.BL
{
  public class RechtegruppeController : ItemController<RechtegruppeItem, IRechtegruppeItem, int>
  {
    private readonly RechtegruppeRepository repository;
    private readonly RechtekonfigurationsFactory rechtekonfigurationsFactory;

    public RechtegruppeController(RechtegruppeRepository repository, RechtekonfigurationsFactory rechtekonfigurationsFactory, RechtegruppeRechtekonfigurationVerifier verifier)
      : base(repository)
    {
      this.rechtekonfigurationsFactory = rechtekonfigurationsFactory;
      this.repository = repository;

      AllowCreatingNewRowAfterLoad = true;
      Verifier = verifier;
    }

    public Rechtekonfiguration CreateRechtekonfigurationFromVorlage(int rechtegruppeId)
    {
      return rechtekonfigurationsFactory.CreateRechtekonfiguration(rechtegruppeId);
    }

    public Rechtekonfiguration CreateNewRechtekonfiguration()
    {
      return rechtekonfigurationsFactory.CreateNewRechtekonfiguration();
    }

    /// <summary>
    /// Returns null for a null item or an empty Konfig, so callers must handle a missing
    /// configuration; otherwise the factory deserializes the stored string.
    /// </summary>
    public Rechtekonfiguration LoadRechtekonfigurationFromKonfigOrNull(IRechtegruppeItem item)
    {
      if (!ExistsKonfig(item)) {
        return null;
      }

      return rechtekonfigurationsFactory.CreateDeserializedRechtekonfiguration(item.Konfig);
    }

    private bool ExistsKonfig(IRechtegruppeItem item)
    {
      return !string.IsNullOrEmpty(item?.Konfig);
    }

    public BindingList<DialogRechtItem> LoadDialogRechteOrNull(Rechtekonfiguration rechtekonfiguration)
    {
      if (rechtekonfiguration == null) {
        return null;
      }

      // ToList runs the lazy GetDialogRechte sequence once, so the BindingList holds fixed rows
      // instead of re-running the iterator.
      return new(GetDialogRechte(rechtekonfiguration).ToList());
    }

    public string GetVorgangszugriff(IEnumerable<RechtegruppeVorgangsartItem> dokumentrechte)
    {
      return repository.GetVorgangszugriff(dokumentrechte);
    }

    public BindingList<RechtegruppeVorgangsartItem> LoadDokumentrechteOrNull(IRechtegruppeItem rechtegruppeItem)
    {
      if (rechtegruppeItem is null) {
        return null;
      }

      return repository.GetRechtegruppeVorgangsarten(rechtegruppeItem);
    }

    /// <summary>
    /// Entries with an empty ClassName are category headers: they yield no row and only set the
    /// category for the entries after them. Example: [header Stammdaten, Kunde, Artikel, header
    /// Druck, Liste] yields Kunde and Artikel under Stammdaten and Liste under Druck. Entries
    /// before the first header get an empty category.
    /// </summary>
    public IEnumerable<DialogRechtItem> GetDialogRechte(Rechtekonfiguration rechtekonfiguration)
    {
      string kategorieName = string.Empty;

      foreach (var zugriffsrecht in rechtekonfiguration.Zugriffsrechte) {
        if (string.IsNullOrEmpty(zugriffsrecht.ClassName)) {
          kategorieName = zugriffsrecht.Name;
          continue;
        }

        yield return new(zugriffsrecht, kategorieName);
      }
    }

    /// <summary>
    /// Reports a rename only when both the new name and the loaded item's name are non-empty and
    /// differ by ordinal comparison. Clearing the name, or having no item, counts as no change.
    /// </summary>
    public bool IsNameChanged(string name)
    {
      if (string.IsNullOrEmpty(name)) {
        return false;
      }

      if (string.IsNullOrEmpty(Item?.Name)) {
        return false;
      }

      return !string.Equals(Item.Name, name);
    }

    public bool IsRechtegruppeInUse(IRechtegruppeItem item)
    {
      return repository.IsRechtegruppeInUse(item.Id);
    }

    public void SetVorgangszugriff(int rechtegruppeId, IRechtegruppeItem item)
    {
      item.Vorgangszugriff = repository.GetRechtegruppeVorgangszugriff(rechtegruppeId);
    }
  }
}
