/*
 * Connects the application to telephony for the current computer and user. InitTAPI reads the
 * configured line address, opens a Tapi instance, subscribes to its Offering and Connected events
 * and shows a tray icon. An offered call is matched to an address record, shown as an alert popup
 * whose buttons run through the lazily built PhoneCallNotificationController, and kept in a short
 * history for the tray menu. On connect, the matching address form is brought forward or opened.
 * lastAdressIDNotification links these handlers: it suppresses repeats, hands the found address to
 * the connect handler and backs the tray click actions.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using NLog;
using VELVORA.Core;
using System.Collections.Generic;
using VELVORA.GEObüro.Phone.Models;
using System.Data.OleDb;
using VELVORA.Core.Forms.Components;
using VELVORA.GEObüro.Windows.Forms;
using System.Drawing;
using VELVORA.Core.Forms.Initializer;
using DevExpress.XtraBars.Alerter;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Extensions;
using VELVORA.Core.Commands;
using VELVORA.Core.IO.Phone;
using VELVORA.Core.Contracts.Phone;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Phone.Initializers;

namespace VELVORA.GEObüro.Phone {

	/// <summary>
	/// Kapselt die TAPI Klasse zur Nutzung im Projekt
	/// </summary>
	public class TapiManager {

		#region attributes
		static Logger Logger = LogManager.GetCurrentClassLogger();
		PhoneCallNotificationController notificationController;
		#endregion

		#region properties
		/// <summary>
		/// Rights, license module, employee ID and repositories are read once, on first access.
		/// Only the default Vorgangsart ID is read again each time through the lambda.
		/// </summary>
		public PhoneCallNotificationController NotificationController
		{
			get
			{
				if (notificationController == null)
				{
					notificationController = new PhoneCallNotificationController(
						new PhoneCallNotificationManager(connector),
						new TapiCallRequester(new Core.Forms.Phone.TapiAccess(), new TapiParameter(), new CallerParameter()),
						GEObüroMain.gbform.BookmarkRepository,
						userCommunicator,
						GEObüroMain.getZugriffsRecht("Adresse", true),
						GEObüroMain.getZugriffsRecht("Auftrag", true),
						GEObüroMain.getZugriffsRecht("Vorgang", true),
						GEObüroMain.getZugriffsRecht("Terminkalender", true),
						GEObüroMain.LizenzManager.Module.BSTERMIN,
						GEObüroMain.gbform.ProcessMessageManager,
						GEObüroMain.MitarbeiterID,
						() => { return GEObüroMain.GBEinstellungen.DefaultTapiVorgangsart.ID; }
					);
				}

				return notificationController;
			}
		}
		#endregion

		#region fields
		/// <summary>TAPI Manager</summary>
		private Tapi m_Tapi;
		private readonly IDbConnector connector;
		private readonly IUserCommunicator userCommunicator;
		private Core.IO.Phone.Caller caller;
		NotifyIconEx tapiNotifyIcon;
		/// <summary>
		/// Call history for the tray context menu, oldest first, capped by addNotifyTextToList.
		/// </summary>
		ArrayList notifyTextList = new ArrayList();
		#endregion

		/// <summary>TAPI manager cts.</summary>
		public TapiManager()
		{
			connector = new DbConnectorAdapter(Data.OleDb.GBDB.Instance);
			userCommunicator = CoreFactory.CreateUserCommunicator(GEObüroMain.gbform);
			caller = new Core.IO.Phone.Caller(new CallerParameter());
		}

		public void InitTAPI()
		{
			// Re-initializing first releases the previous line and its event subscriptions, so the
			// handlers are never attached twice.
			if (m_Tapi != null) ShutDown();
			// The user's TapiAddress takes precedence. ISNULL falls back to the computer's value
			// only when the user's is NULL, while an empty user value stops initialization below.
			string sql = string.Format(@"
select ISNULL(GBBenutzer.TapiAddress,GBComputer.TapiAddress) 'TapiAddress' 
from GBComputer, GBBenutzer
where GBComputer.ID={0} and GBBenutzer.ID = {1}", GEObüroMain.ComputerID, GBForm.UserID);
			using(OleDbCommand command = connector.CreateCommand(sql))
			using(OleDbDataReader reader = command.ExecuteReader())
			{
				if (reader.Read())
				{
					string tapiAddress = reader["TapiAddress"] as string;

					// init TAPI when address name is valid
					if (!string.IsNullOrEmpty(tapiAddress))
					{
						// If the Tapi constructor throws, the error is shown to the user and
						// m_Tapi stays null, so no events arrive and no tray icon is created.
						try
						{
							m_Tapi = new GEObüro.Phone.Tapi(GEObüroMain.gbform, tapiAddress);
							m_Tapi.Offering += m_Tapi_Offering;
							m_Tapi.Connected += m_Tapi_Connected;
							CreateNotifyIcon();
						}
						catch (Exception e)
						{
							userCommunicator.Error("TAPI-Fehler", e);
						}
					}
				}
			}
		}

		void CreateNotifyIcon()
		{
			// Only one icon exists at a time. ShutDown hides it and clears the field, so the next
			// InitTAPI builds a fresh one.
			if (tapiNotifyIcon == null)
			{
				tapiNotifyIcon = new NotifyIconEx
				{
					Icon = VELVORA.Ressource.Icons16.Contact_16x16.ConvertToIcon(16),
					ContextMenu = new System.Windows.Forms.ContextMenu(),
					Visible = true,
				};
				tapiNotifyIcon.ContextMenu.Popup += ContextMenu_Popup;
				tapiNotifyIcon.Click += tapiNotifyIcon_Click;
				tapiNotifyIcon.DoubleClick += tapiNotifyIcon_DoubleClick;
				// Clicking the balloon behaves like a double click and opens the last caller's
				// address.
				tapiNotifyIcon.BalloonClick += tapiNotifyIcon_DoubleClick;
				tapiNotifyIcon.Visible = true;
			}
		}
		/// <summary>
		/// Releases native TAPI resources. MUST be called when finished with TAPI object!
		/// </summary>
		public void ShutDown()
		{
			if (m_Tapi != null)
			{
				m_Tapi.Offering -= m_Tapi_Offering;
				m_Tapi.Connected -= m_Tapi_Connected;
				m_Tapi.Shutdown();
				m_Tapi = null;

				// The icon is only hidden while a line is open, because with m_Tapi null the whole
				// method does nothing.
				if (tapiNotifyIcon != null)
				{
					tapiNotifyIcon.Visible = false;
					tapiNotifyIcon = null;
				}

				LogWriter.Debug(Logger, this, "Line is ShutDown...");
			}
		}

		void addNotifyTextToList(PhoneCallInfo notification)
		{
			// The check runs before adding, so the list holds at most six. At count 6 the oldest
			// is removed and the new entry brings it back to 6.
			if (notifyTextList.Count > 5)
			{
				notifyTextList.RemoveAt(0);
			}
			notifyTextList.Add(notification);
		}

		#region eventHandle
		void m_Tapi_Offering(object sender, CallStateEventArgs args)
		{
			string callerId = caller.FormatCallerId(args.CallerID);

			//Doppelte Anrufe innerhalb von 2 Sekunden nicht anzeigen
			if (lastAdressIDNotification != null
				&& lastAdressIDNotification.CallerNumber == callerId
				&& lastAdressIDNotification.IncommingDate.AddSeconds(2) > DateTime.Now)
				return;

			// IncommingDate defaults to creation time, which is what the two-second duplicate
			// check compares against.
			var notification = new PhoneCallInfo();
			notification.CallerNumber = callerId;
			notification.Text = string.Join(Environment.NewLine, new string[]{
									callerId,
									args.CallerName});
			// Set before the address lookup, so repeats, the connect handler and the tray click
			// all see this call even when no address matches.
			lastAdressIDNotification = notification;

			int adressId = GetAdressIdBy(callerId, args.CallerName);
			if (adressId != -1)
			{
				notification.AdressID = adressId;
				// A temporary address combo box is loaded only to reuse its tooltip as the person
				// summary. An empty tooltip keeps the number and name text.
				GEObüro.Windows.Forms.Controls.GBComboBoxAdresse comboBox = new GEObüro.Windows.Forms.Controls.GBComboBoxAdresse();
				comboBox.SelectedValue = adressId;
				comboBox.LoadComboList(adressId);
				string personenInfo = comboBox.GetToolTipText(new Point(0, 0));
				if (personenInfo.Length > 0)
				{
					notification.Text = personenInfo;
				}
			}
			else
			{
				notification.Text = string.Join(Environment.NewLine, new string[]{
									notification.Text,
									"Keine Adresse gefunden"});
			}
			addNotifyTextToList(notification);

			showNotification(ml.ml_string(2744, "Eingehender Anruf"), notification);
		}

		void m_Tapi_Connected(object sender, CallStateEventArgs args)
		{
			int adressId;

			string callerId = caller.FormatCallerId(args.CallerID);
			// When the connected call has the same number as the last offered one, the stored
			// AdressID is reused instead of querying again. That stored value may be -1.
			if (lastAdressIDNotification != null && lastAdressIDNotification.CallerNumber == callerId)
			{
				adressId = lastAdressIDNotification.AdressID;
			}
			else
			{
				adressId = GetAdressIdBy(callerId, args.CallerName);
			}

			if (adressId != -1)
			{
				bool bStayHere = false;
				FormDetail fd = GEObüro.Windows.Forms.GEObüroMain.gbform.FindFormDetail("Adresse", true);
				// IDs are compared as strings. An address form already showing this ID is only
				// brought to the front rather than opened again.
				if (fd != null && fd.ID != null && fd.ID.Equals(adressId.ToString()))
				{
					bStayHere = true;
					fd.BringToFront();
				}

				if (!bStayHere)
				{
					ShowTapiAddress(adressId);
				}
			}
		}
		#endregion

		#region open Forms
		private PhoneCallInfo lastAdressIDNotification = null;

		void showNotification(string titel, Models.PhoneCallInfo phoneCallInfo)
		{
			if (phoneCallInfo != null)
			{
				var alertControl = new AlertControl();
				new PhoneCallAlertInitializer(alertControl, NotificationController, phoneCallInfo);

				AlertInfo info = new AlertInfo(titel, phoneCallInfo.Text, VELVORA.Ressource.Icons32.Contact_32x32);
				alertControl.Show(GEObüroMain.gbform, info);
			}
		}

		/// <summary>
		/// Builds one ? placeholder per candidate number. An empty list gets a single empty string
		/// so the IN list is never empty.
		/// </summary>
		private int GetAdressIdBy(IEnumerable<string> callerIds)
		{
			var values = callerIds.ToList();
			if (values.Count == 0) values.Add(string.Empty);
			string platzhalter = string.Join(",", values.Select(v => "?"));
			string joins = string.Empty;
			string whereMitarbeiter = string.Empty;

			// With the right to lock employee addresses, the left join plus the ID IS NULL filter
			// drops addresses that belong to an employee.
			if (GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)
			{
				joins = "left join gbmitarbeiter on gbmitarbeiter.#adresse=GBAdresse.ID";
				whereMitarbeiter = " and GBMitarbeiter.ID IS NULL";
			}

			// With several matches, top 1 ordered by archiviert returns the row with the lowest
			// archiviert value.
			string strSQL = @"
	select top 1 GBAdresse.ID
	from GBAdresseKommunikation
	join GBAdresse on GBAdresse.ID=#Adresse
	" + joins + @"
	where _wert IN(" + platzhalter + ")" + whereMitarbeiter + @"
	order by archiviert";
			using (var connection = connector.CreateConnection())
			{
				var result = connector.ExecuteScalar<int?>(strSQL, command =>
				{
					foreach (var value in values)
						command.Parameters.AddWithValue("?", value);
				}, connection);
				// -1 is the "no address" value that every caller in this class checks.
				return result.HasValue ? result.Value : -1;
			}
		}

		private int GetAdressIdBy(string callID, string callerName)
		{
			// A null or empty caller ID skips the query and returns -1 directly.
			if (callID != null && callID.Length > 0)
			{
				var callerIds = caller.GetPossibleCallIds(callID, callerName);
				return GetAdressIdBy(callerIds);
			}
			return -1;
		}

		/// <summary>
		/// Öffnet Adressdatensatz bei Annahme des Anrufes
		/// </summary>
		/// <param name="tapiAdressId">ID für zu Öffnenden TAPI - Adress Datensatz </param>
		private void ShowTapiAddress(int tapiAdressId)
		{
			if (tapiAdressId != -1)
			{
				GEObüroMain.gbform.ShowMdiForm("Adresse", tapiAdressId);

				GEObüroMain.gbform.Activate();
			}
		}
		#endregion

		#region notify

		void tapiNotifyIcon_Click(object sender, EventArgs e)
		{
			// Shows the last call again. showNotification ignores null, so nothing appears before
			// the first call.
			showNotification(ml.ml_string(2745, "Letzter Anruf"), lastAdressIDNotification);
		}

		void tapiNotifyIcon_DoubleClick(object sender, EventArgs e)
		{
			if (lastAdressIDNotification != null)
			{
				ShowTapiAddress(lastAdressIDNotification.AdressID);
			}
		}

		void ContextMenu_Popup(object sender, EventArgs e)
		{
			// The menu is rebuilt on every popup from notifyTextList, so it lists the current
			// history.
			tapiNotifyIcon.ContextMenu.MenuItems.Clear();
			foreach (object item in notifyTextList)
			{
				var menuItem = new NotifyMenuItem((PhoneCallInfo)item);
				menuItem.Click += notifyMenuItem_Click;
				tapiNotifyIcon.ContextMenu.MenuItems.Add(menuItem);
			}
		}

		void notifyMenuItem_Click(object sender, EventArgs e)
		{
			ShowTapiAddress(((NotifyMenuItem)sender).Notification.AdressID);
		}

		class NotifyMenuItem : MenuItem
		{
			public readonly PhoneCallInfo Notification;
			public NotifyMenuItem(PhoneCallInfo notification)
			{
				Notification = notification;
				this.Text = notification.IncommingDate.ToShortTimeString() + "  " + notification.CallerNumber;
				// Calls without a matched address are listed but cannot be clicked.
				this.Enabled = notification.AdressID != -1;
			}
		}

		#endregion

		#region outside methods

		public string[] GetAdressNames()
		{
			string[] addressList = null;
			try
			{
				// Without an open line, a temporary Tapi is created just to list the addresses and
				// is shut down afterwards. An open line is only validated.
				bool bTapiNull = m_Tapi == null;
				if (bTapiNull) m_Tapi = new Tapi();
				else m_Tapi.ValidateTapiService();


				addressList = m_Tapi.GetAdressNames();

				if (bTapiNull)
				{
					m_Tapi.Shutdown();
					m_Tapi = null;
				}
			}
			catch (Exception oError)
			{
				LogWriter.Debug(Logger, this, (string)null, oError, "GetAdressNames");
			}
			finally
			{
				// Any failure yields an empty array instead of null.
				if (addressList == null) addressList = new string[0];
			}

			return addressList;
		}
		#endregion
	}
	namespace Models
	{
		#region helper
		/// <summary>
		/// Klasse mit Daten für Anzeigetext und AdressID 
		/// Wird bei TAPI Events erzeugt und an Taskleistensymbol gesendet
		/// </summary>
		public class PhoneCallInfo
		{
			/// <summary>
			/// -1 marks a call with no matched address. The tray menu and the open actions rely on
			/// it.
			/// </summary>
			public int AdressID = -1;
			public DateTime IncommingDate = DateTime.Now;
			public string CallerNumber = string.Empty;
			public string Text = string.Empty;
		}
		#endregion
	}
}
