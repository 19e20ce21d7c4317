/*
 * Saves a crew's day entries for a date range as one transactional unit and reports a failure to
 * the user. Save wraps the work in a delegate and passes it to the transaction executer with
 * ShowErrorMessage as the error callback. The work first checks whether field-service hours exist.
 * It then saves the day master records, the day lines and the additional costs, in that order, and
 * finishes with the day-sheet info. The two injected controllers hold the state these steps share.
 */
using System;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;

namespace VELVORA.GEObüro.BL.TruppEingeben;

public class TruppEingebenSaveController
{
    private readonly TruppEingebenTagezeileController tagezeileController;
    private readonly TruppEingebenTagestammController tagestammController;
    private readonly Lazy<IUserCommunicator> userCommunicator;
    private readonly TransactionExecuter transactionExecuter;

    public TruppEingebenSaveController(TruppEingebenTagezeileController tagezeileController,
        TruppEingebenTagestammController tagestammController,
        Lazy<IUserCommunicator> userCommunicator,
        TransactionExecuter transactionExecuter)
    {
        this.transactionExecuter = transactionExecuter;
        this.userCommunicator = userCommunicator;
        this.tagestammController = tagestammController;
        this.tagezeileController = tagezeileController;
    }

    /// <summary>
    /// The work and its error callback are handed to TransactionExecuter together, so a failure in
    /// any of the four save steps reaches ShowErrorMessage with the exception attached.
    /// </summary>
    public void Save(DateTime von, DateTime bis, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
    {
        Action<IDbConnector> save = connector => { SaveTruppeingabe(von, bis, feiertageÜberspringen, tageOhneSollstundenÜberspringen); };
        transactionExecuter.ExecuteTransaction(save, ShowErrorMessage);
    }

    private void ShowErrorMessage(Exception ex)
    {
        userCommunicator.Value.Error("Trupp eingeben", "Beim Speichern der Tagezettel trat ein Fehler auf.", ex);
    }

    private void SaveTruppeingabe(DateTime von, DateTime bis, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
    {
        // Evaluated before anything is written, so the flag reflects the day lines as the
        // controller holds them when Save is called.
        bool nurInnendienst = !ExistAußendienststunden();

        // Order matters here. The day-line step receives tagestammController.Items, so the master
        // records for the same range and skip flags are saved first.
        SaveTagestammVonBis(von, bis, nurInnendienst, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
        SaveTagezeileVonBis(von, bis, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
        // Additional costs take only the range, not the skip flags, so holidays and days without
        // target hours are not filtered here.
        SaveNebenkostenVonBis(von, bis);
        InfoTagezettel();
    }

    private bool ExistAußendienststunden()
    {
        return tagezeileController.ExistAußendienststunden();
    }

    private void InfoTagezettel()
    {
        tagezeileController.InfoTagezettel();
    }

    private void SaveTagestammVonBis(DateTime von, DateTime bis, bool nurInnendienst, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
    {
        tagestammController.SaveTagestammFor(von, bis, nurInnendienst, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
    }

    private void SaveTagezeileVonBis(DateTime von, DateTime bis, bool feiertageÜberspringen, bool tageOhneSollstundenÜberspringen)
    {
        tagezeileController.SaveTagezeilenFor(von, bis, tagestammController.Items, feiertageÜberspringen, tageOhneSollstundenÜberspringen);
    }

    private void SaveNebenkostenVonBis(DateTime von, DateTime bis)
    {
        tagezeileController.SaveNebenkostenFor(von, bis);
    }
}
