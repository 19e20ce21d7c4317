/*
 * Adds a "Vorgang" section with five commands: editing an E-Rechnung, editing the Vorgang,
 * starting a planned Vorgang, showing its Vor-Ort-Termin and sharing it. Their predicates and
 * parameters come from small helpers that read the selection through nameValue at the moment they
 * are called. These helpers treat missing or wrongly typed values as false, null, -1 or empty
 * text. Every command is gated by the shared canExecute, and the E-Rechnung command additionally
 * requires an XRechnung or ZUGFeRD Vorgangsart.
 */
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using System.Windows.Forms;
using System;
using System.Windows.Input;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.Core.Contracts.Services;
using System.Data;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class AddVorgangMenuItems : BaseAddMenuItems
    {
        private readonly IExecutor executor;
        private readonly INameValue nameValue;
        private readonly Func<object, bool> canExecute;
        private readonly VorgangsManager vorgangsManager;
        private readonly Action<int> editXRechnung;
        private readonly ITeilenService teilenService;

        public AddVorgangMenuItems(IExecutor executor, Func<object, bool> canExecute, INameValue nameValue, VorgangsManager vorgangsManager, Action<int> editXRechnung, ITeilenService teilenService)
        {
            this.teilenService = teilenService;
            this.editXRechnung = editXRechnung;
            this.vorgangsManager = vorgangsManager;
            this.canExecute = canExecute;
            this.executor = executor;
            this.nameValue = nameValue;
        }

        protected override ICommand[] CreateItems(ContextMenu contextMenu)
        {
            ContextMenuExtention.AddSeparator(contextMenu, "Vorgang");
            // The Vorgangsart check is given to the factory and repeated in the CanExecute lambda.
            // As a result, the entry is disabled for other Vorgangsarten even when canExecute
            // allows it.
            var xRechnungCommmand = new DefaultCommand(ERechnungBearbeiten.CreateCommand(editXRechnung, IsXRechnungVorgangsart), o=> canExecute(o) && IsXRechnungVorgangsart());
            var cmd = new DefaultCommand(VorgangBearbeiten.CreateCommand(executor, IsArchiviert, IsFibuVorgang), canExecute);
            // The start command gets the Fibu flag, the planned date from GetGeplantValue, and
            // StartVorgang as the action that starts a row.
            var startCmd = new DefaultCommand(VorgangGeplantStarten.CreateCommand(IsFibuVorgang, GetGeplantValue, StartVorgang), canExecute);
            var showVorOrtTerminCmd = new DefaultCommand(VorOrtTerminAnzeigen.CreateCommand(executor, IsVorOrtTermin), canExecute);
            // The share command is keyed "GBVorgang" and gets the name and description as
            // callbacks, so both are built from the selection at execution time.
            var tellenCmd = new DefaultCommand(TeilenCommand.CreateCommand(teilenService, "GBVorgang",()=>GetVorgangsName(), () => GetVorgangsDescrption()), canExecute);

            ContextMenuExtention.AddCommand(contextMenu, ERechnungBearbeiten.Text, ERechnungBearbeiten.Icon, xRechnungCommmand, o => GetDokumentId());
            ContextMenuExtention.AddCommand(contextMenu, VorgangBearbeiten.Text, VorgangBearbeiten.Icon, cmd, o => GetVorgangsId());
            // Unlike the other entries, this one passes all selected rows rather than a single
            // value.
            ContextMenuExtention.AddCommand(contextMenu, VorgangGeplantStarten.Text, VorgangGeplantStarten.Icon, startCmd, o => nameValue.SelectedRows);
            ContextMenuExtention.AddCommand(contextMenu, VorOrtTerminAnzeigen.Text, VorOrtTerminAnzeigen.Icon, showVorOrtTerminCmd, o => GetVorOrtTerminParameter());
            ContextMenuExtention.AddCommand(contextMenu, TeilenCommand.Text, TeilenCommand.Icon, tellenCmd, o => GetVorgangsId());
            return new ICommand[]{ xRechnungCommmand,cmd, startCmd, showVorOrtTerminCmd, tellenCmd };
        }

        private string GetVorgangsName()
        {
            string name = nameValue.GetValue("DisplayName_Vorgangsart") as string;
            // A missing or non-string display name gives just "Vorgang: ".
            return "Vorgang: " + (name ?? string.Empty);
        }
        private string GetVorgangsDescrption()
        {
            // Example: with a Datum and no Frist, the text is "Datum: " plus the date in
            // current-culture format, then a line break, then "Frist: ".
            return "Datum: " + (GetDatumOrNull()?.ToString() ?? string.Empty) + "\r\nFrist: " + (GetFristOrNull()?.ToString() ?? string.Empty);
        }

        private object GetVorOrtTerminParameter()
        {
            // Returns event args only when a date, an int ID and an int Vorgangsart are all
            // present; any gap gives null.
            var datum = GetDatumOrNull();
            if (datum != null)
            {
                var vorgangsId = nameValue.GetValue("ID");
                if (vorgangsId is int)
                {
                    var orgId = (int)vorgangsId;
                    var vorgangsart = nameValue.GetValue("#Vorgangsart");
                    if (vorgangsart is int)
                    {
                        var vorgangsartId = (int)vorgangsart;
                        return new Windows.Forms.Controls.GrenztermineSelectEventArgs(datum.Value, orgId, vorgangsartId);
                    }
                }
            }

            return null;
        }

        private DateTime? GetDatumOrNull()
        {
            // Precedence is EditDatum, then Datum, then Geplant. For example, a row with no
            // EditDatum or Datum but a Geplant date returns the Geplant date.
            var editDatum = nameValue.GetValue("EditDatum");
            if (editDatum is DateTime)
            {
                return (DateTime)editDatum;
            }

            var datum = nameValue.GetValue("Datum");
            if (datum is DateTime)
            {
                return (DateTime)datum;
            }

            var geplant = nameValue.GetValue("Geplant");
            if (geplant is DateTime)
            {
                return (DateTime)geplant;
            }

            return null;
        }

        private DateTime? GetFristOrNull()
        {
            var frist = nameValue.GetValue("Frist");
            if (frist is DateTime)
            {
                return (DateTime)frist;
            }

            return null;
        }

        private object GetGeplantValue()
        {
            // A row that already has a Datum yields null. Otherwise the raw Geplant value is
            // returned, which may itself be null or another type.
            var datum = nameValue.GetValue("Datum");
            if (datum is DateTime)
                return null;
            else
                return nameValue.GetValue("Geplant");
        }

        private void StartVorgang(object row)
        {
            // Accepts a DataRowView or a DataRow; any other row type fails at the cast below.
            var drv = row as DataRowView;
            if (drv != null) row = drv.Row;
            vorgangsManager.StarteVorgang((DataRow)row);
        }

        private bool IsXRechnungVorgangsart()
        {
            int vorgangsartId = GetVorgangsartId();
            return vorgangsartId == (int)Contracts.Vorgangsart.XRechnung||vorgangsartId == (int)Contracts.Vorgangsart.ZUGFeRD;
        }

        private int GetVorgangsartId()
        {
            // A missing or non-int Vorgangsart becomes -1 before the comparison.
            return (nameValue.GetValue("#Vorgangsart") as int?).GetValueOrDefault(-1);
        }

        private bool IsFibuVorgang()
        {
            // A missing or non-bool flag counts as false; the same holds for the two flags below.
            return (nameValue.GetValue("IsFibuVorgang") as bool?).GetValueOrDefault() ;
        }

        private bool IsArchiviert()
        {
            return (nameValue.GetValue("archiviert") as bool?).GetValueOrDefault();
        }

        private bool IsVorOrtTermin()
        {
            return (nameValue.GetValue("VorOrtTermin") as bool?).GetValueOrDefault();
        }

        private object GetVorgangsId()
        {
            // Returned raw, so the command receives whatever nameValue holds for "ID", including
            // null.
            return nameValue.GetValue("ID");
        }

        private object GetDokumentId()
        {
            return nameValue.GetValue("#Dokument");
        }
    }
}
