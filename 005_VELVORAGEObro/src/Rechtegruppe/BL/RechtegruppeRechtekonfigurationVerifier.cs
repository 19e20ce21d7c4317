/*
 * Checks the name typed into the Rechtegruppe editor before saving and aborts with a
 * CancelException when it is empty, or when it is new for this group and another group already
 * uses it. ViewModel must be assigned before Verify runs, because it is read without a null check.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;
using VELVORA.GEObüro.DAL.Rechtegruppe.Models;

namespace VELVORA.GEObüro.Rechtegruppe.BL
{
  public class RechtegruppeRechtekonfigurationVerifier : IVerifier
  {
    private readonly RechtegruppeRepository repository;

    public RechtegruppeViewModel ViewModel { get; set; }

    public RechtegruppeRechtekonfigurationVerifier(RechtegruppeRepository repository)
    {
      this.repository = repository;
    }

    public void Verify()
    {
      if (string.IsNullOrEmpty(ViewModel.RechtekonfigurationName)) {
        throw new CancelException("Es wurde kein Rechtegruppe-Name eingegeben.");
      }

      if (repository.IsNameNew(ViewModel.CurrentId, ViewModel.RechtekonfigurationName) && repository.ExistsRechtegruppe(ViewModel.RechtekonfigurationName)) {
        throw new CancelException("Der Rechtegruppe-Name wurde bereits vergeben.\nBitte wählen Sie einen neuen.");
      }
    }
  }
}
