/*
 * Turns a phone call notification into user actions. Each public DefaultCommand casts its
 * parameter to PhoneCallInfo and calls one method: it opens or prefills a form, calls back, copies
 * the number, adds a bookmark, starts a mail or pushes a new appointment message. Form and
 * appointment actions first check the access rights passed to the constructor, and a missing right
 * shows one info message instead of acting. An AdressID of -1 marks a caller without a known
 * address; it disables several commands and makes OpenOrCreateAdress create a new address. Every
 * form is opened through ShowView, which first brings the main window to the front.
 */
using System;
using System.Linq;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.IO.Phone;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Phone.Models;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Terminkalender.Contracts;

namespace VELVORA.GEObüro.Phone
{
	public class PhoneCallNotificationController
	{
		private readonly GBZugriffsrecht adresseZugriffsrecht;
		private readonly GBZugriffsrecht auftragZugriffsrecht;
		private readonly BookmarkRepository bookmarkRepository;
		/// <summary>
		/// Called on each CreateVorgang, so the default Vorgangsart is read at that moment rather
		/// than at construction.
		/// </summary>
		private readonly Func<int> GetDefaultVorgangsartId;
		private readonly int mitarbeiterId;
		private readonly PhoneCallNotificationManager notificationManager;
		private readonly IProcessMessageManager processMessageManager;
		private readonly TapiCallRequester tapiCallRequester;
		private readonly GBZugriffsrecht terminkalenderZugriffsrecht;
		private readonly IUserCommunicator userCommunicator;
		private readonly GBZugriffsrecht vorgangZugriffsrecht;

		public DefaultCommand AddBookmarkCommand { get; private set; }

		public DefaultCommand CallBackCommand { get; private set; }

		public DefaultCommand CopyCallerNumberCommand { get; private set; }

		public DefaultCommand CreateTerminCommand { get; private set; }

		public DefaultCommand OpenOrCreateAdressCommand { get; private set; }

		public DefaultCommand OpenOrCreateVorgangCommand { get; private set; }

		public DefaultCommand OpenRecentAuftragCommand { get; private set; }

		public DefaultCommand SendMailCommand { get; private set; }

		public PhoneCallNotificationController(
			PhoneCallNotificationManager notificationManager,
			TapiCallRequester tapiCallRequester,
			BookmarkRepository bookmarkRepository,
			IUserCommunicator userCommunicator,
			GBZugriffsrecht adresseZugriffsrecht,
			GBZugriffsrecht auftragZugriffsrecht,
			GBZugriffsrecht vorgangZugriffsrecht,
			GBZugriffsrecht terminkalenderZugriffsrecht,
			bool isTerminkalenderLizensiert,
			IProcessMessageManager processMessageManager,
			int mitarbeiterId,
			Func<int> GetDefaultVorgangsartId)
		{
			this.tapiCallRequester = tapiCallRequester;
			this.terminkalenderZugriffsrecht = terminkalenderZugriffsrecht;
			this.vorgangZugriffsrecht = vorgangZugriffsrecht;
			this.auftragZugriffsrecht = auftragZugriffsrecht;
			this.mitarbeiterId = mitarbeiterId;
			this.processMessageManager = processMessageManager;
			this.GetDefaultVorgangsartId = GetDefaultVorgangsartId;
			this.adresseZugriffsrecht = adresseZugriffsrecht;

			this.bookmarkRepository = bookmarkRepository;
			this.notificationManager = notificationManager;
			this.userCommunicator = userCommunicator;

			// No condition is given here, because the method itself handles both cases: known
			// address opens it, AdressID -1 creates a new one.
			OpenOrCreateAdressCommand = new DefaultCommand(
				new Action<object>(o => OpenOrCreateAdress((PhoneCallInfo)o)));
			// Needs a known address, because the most recent Auftrag is looked up by AdressID.
			OpenRecentAuftragCommand = new DefaultCommand(
				new Action<object>(o => OpenRecentAuftrag((PhoneCallInfo)o)),
				new Func<object, bool>(o => ((PhoneCallInfo)o).AdressID != -1));
			AddBookmarkCommand = new DefaultCommand(
				new Action<object>(o => AddBookmark((PhoneCallInfo)o)),
				new Func<object, bool>(o => ((PhoneCallInfo)o).AdressID != -1));
			// Enabled only when the call carried a caller number.
			CallBackCommand = new DefaultCommand(
				new Action<object>(o => CallBack((PhoneCallInfo)o)),
				new Func<object, bool>(o => !string.IsNullOrEmpty(((PhoneCallInfo)o).CallerNumber)));
			OpenOrCreateVorgangCommand = new DefaultCommand(
				new Action<object>(o => CreateVorgang((PhoneCallInfo)o)),
				new Func<object, bool>(o => ((PhoneCallInfo)o).AdressID != -1));

			// The licence flag is captured once by the lambda, so this command's enabled state
			// stays fixed for the controller's lifetime.
			CreateTerminCommand = new DefaultCommand(
				new Action<object>(o => CreateTermin((PhoneCallInfo)o)),
				new Func<object, bool>(o => isTerminkalenderLizensiert));
			// No condition is given for mail and clipboard, so these do not depend on a known
			// address or caller number.
			SendMailCommand = new DefaultCommand(
				new Action<object>(o => SendMail((PhoneCallInfo)o)));
			CopyCallerNumberCommand = new DefaultCommand(
				new Action<object>(o => CopyCallerNumberToClipboard((PhoneCallInfo)o)));
		}

		public void AddBookmark(PhoneCallInfo notification)
		{
			// The -1 guard repeats the command condition for direct callers; the Exist check keeps
			// one bookmark per address, so later calls from the same address add nothing.
			if (notification.AdressID != -1 && !bookmarkRepository.Exist("GBAdresse", notification.AdressID))
			{
				string name = $"Anruf vom {notification.IncommingDate}";

				bookmarkRepository.Add(name, "GBAdresse", notification.AdressID);
			}
		}

		public void CallBack(PhoneCallInfo info)
		{
			tapiCallRequester.Call(info.CallerNumber);
		}

		public void CopyCallerNumberToClipboard(PhoneCallInfo info)
		{
			CopyToClipboard(info.CallerNumber);
		}

		public void CreateVorgang(PhoneCallInfo info)
		{
			if (HasRechte(vorgangZugriffsrecht.Aufrufen, vorgangZugriffsrecht.Neu))
			{
				// Id -1 opens an empty Vorgang form; its control is cast to IPresetVorgang to fill
				// it, so that cast throws InvalidCastException if the form's control does not
				// implement the interface.
				var vorgangForm = (IPresetVorgang)ShowView("Vorgang", -1).ObjektControl;
				int defaultVaId = GetDefaultVorgangsartId();

				// Presets the default type, the caller's address, the call time as date and an
				// "Anruf vom" text built from that time.
				vorgangForm.PresetNewVorgang(defaultVaId, info.AdressID, info.IncommingDate, $"Anruf vom {info.IncommingDate}");
			}
		}

		private void OpenOrCreateAdress(PhoneCallInfo info)
		{
			// Which rights are needed depends on whether the address exists; see
			// HasRechteToOpenOrCreateAdress.
			if (HasRechteToOpenOrCreateAdress(info))
			{
				if (info.AdressID == -1)
				{
					// The caller number is handed to the empty form so the new address starts with
					// it.
					OpenNewAdress(info.CallerNumber);
				}
				else
				{
					OpenAdress(info.AdressID);
				}
			}
		}

		public void OpenRecentAuftrag(PhoneCallInfo info)
		{
			if (HasRechte(auftragZugriffsrecht.Aufrufen))
			{
				int? auftragId = notificationManager.GetMostRecentAuftragId(info.AdressID);

				// True only when the nullable holds a value; null means no Auftrag was found for
				// the address.
				if (auftragId is int)
				{
					ShowView("Auftrag", auftragId.Value);
				}
				else
				{
					userCommunicator.Info("TAPI-Manager", "Zu der ausgewählten Adresse konnte kein Auftrag gefunden werden.");
				}
			}
		}

		public void SendMail(PhoneCallInfo info)
		{
			string email = notificationManager.GetMostRecentMail(info.AdressID);

			// Opens the mailto URI through the shell, which starts the system's mail handler with
			// the most recent address and the call time in the subject.
			System.Diagnostics.Process.Start($"mailto:{email}?subject=Anruf vom {info.IncommingDate}");
		}

		private void CopyToClipboard(string text)
		{
			var dataObj = new System.Windows.Forms.DataObject();
			// Stored under the string format, so it pastes as plain text.
			dataObj.SetData(typeof(string), text);
			// The true argument keeps the text on the clipboard after the application exits.
			System.Windows.Forms.Clipboard.SetDataObject(dataObj, true);
		}

		private void CreateTermin(PhoneCallInfo o)
		{
			if (HasRechte(terminkalenderZugriffsrecht.Aufrufen, terminkalenderZugriffsrecht.Neu))
			{
				string description = GetTerminDescription(o);
				DateTime now = DateTime.Now;
				// Adds one hour and subtracts the current minutes, seconds and milliseconds,
				// giving the next full hour: 14:37:12.500 becomes 15:00:00.000.
				DateTime start = now.Add(new TimeSpan(0, 1, -now.Minute, -now.Second, -now.Millisecond));
				var daten = new TerminDaten()
				{
					Beschreibung = description,
					ResourceId = mitarbeiterId,
					Start = start
				};
				// No calendar form is opened here; the appointment data is serialized into a
				// message string and handed to processMessageManager.
				string message = VELVORA.GEObüro.BL.ProcessMessageManager.GetDatenFrom(daten);

				processMessageManager.PushNewTermin(message);
			}
		}

		private string GetTerminDescription(PhoneCallInfo info)
		{
			// Example: caller 0301234 gives " von 0301234"; without a number the part is empty.
			string callerNumber = !string.IsNullOrEmpty(info.CallerNumber) ? $" von {info.CallerNumber}" : string.Empty;
			// Join puts the separator between the two items, producing two line breaks followed by
			// info.Text, so the text follows a blank line; it is left out entirely when no address
			// is known.
			string text = info.AdressID != -1 ? string.Join(Environment.NewLine, Environment.NewLine, info.Text) : string.Empty;

			return $"Anruf vom {info.IncommingDate}{callerNumber}{text}";
		}

		private bool HasRechte(params IRechteObjekt[] rechte)
		{
			// Any single denied right fails the check; the message is shown once regardless of how
			// many are denied, and an empty argument list passes.
			if (rechte.ToList().Count(o => !o.Erlaubt) > 0)
			{
				userCommunicator.Info("TAPI-Manager", "Keine Zugriffsberechtigung für diese Funkionalität!");

				return false;
			}

			return true;
		}

		private bool HasRechteToOpenOrCreateAdress(PhoneCallInfo info)
		{
			// Opening an existing address needs only Aufrufen; creating one from an unknown caller
			// also needs Neu.
			return info.AdressID != -1 ?
				HasRechte(adresseZugriffsrecht.Aufrufen) :
				HasRechte(adresseZugriffsrecht.Aufrufen, adresseZugriffsrecht.Neu);
		}

		private void OpenAdress(int adressId)
		{
			ShowView("Adresse", adressId);
		}

		private void OpenNewAdress(string callerNumber)
		{
			// Same pattern as CreateVorgang: id -1 gives an empty form whose control must
			// implement IPresetAdresse.
			var adresseForm = (IPresetAdresse)ShowView("Adresse", -1).ObjektControl;

			adresseForm.PresetNewAdresse(callerNumber);
		}

		private FormDetail ShowView(string typ, int id)
		{
			// A minimized main window is restored and activated first, so the MDI child opened
			// next is visible in front.
			if (GEObüroMain.gbform.WindowState == System.Windows.Forms.FormWindowState.Minimized)
				GEObüroMain.gbform.WindowState = System.Windows.Forms.FormWindowState.Normal;

			GEObüroMain.gbform.Activate();

			return GEObüroMain.gbform.ShowMdiForm(typ, id);
		}
	}
}
