/*
 * Wraps TAPI 3 for one telephone line. The parameterless constructor creates and initializes the
 * TAPI object on a task limited to 10 seconds; the second constructor finds the named address and
 * registers for call notifications on it. Callbacks are queued in a synchronized queue, and a
 * worker thread started on the first queued event drains it every half second, filters calls by
 * origin and raises Offering, Connected or Disconnected on the parent control's thread. Static
 * members read the current telephony location's dial prefixes from the registry and the area code
 * from tapi32.dll. Shutdown stops the worker before shutting down TAPI.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Forms;
using Microsoft.Win32;
using TAPI3Lib;

namespace VELVORA.GEObüro.Phone
{
	public class Tapi
	{
		/// <summary>
		/// Static, so one setting applies to every instance; ShouldProcessTapiCall reads it for
		/// each call.
		/// </summary>
		public static bool InterneAnrufeAuswerten = false;
		public const bool InterneAnrufeAuswertenDefault = false;
		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		#region Bibliothekseigene Deklarationen

		[Flags]
		public enum LineMediaMode : uint
		{
			/// <summary>
			/// Zero selects no TAPI media mode; GetAdressNames treats it as "no media filter".
			/// </summary>
			LINEMEDIAMODE_ALL = 0,
			LINEMEDIAMODE_UNKNOWN = 0x00000002,
			LINEMEDIAMODE_INTERACTIVEVOICE = 0x00000004,
			LINEMEDIAMODE_AUTOMATEDVOICE = 0x00000008,
			LINEMEDIAMODE_DATAMODEM = 0x00000010,
			LINEMEDIAMODE_G3FAX = 0x00000020,
			LINEMEDIAMODE_TDD = 0x00000040,
			LINEMEDIAMODE_G4FAX = 0x00000080,
			LINEMEDIAMODE_DIGITALDATA = 0x00000100,
			LINEMEDIAMODE_TELETEX = 0x00000200,
			LINEMEDIAMODE_VIDEOTEX = 0x00000400,
			LINEMEDIAMODE_TELEX = 0x00000800,
			LINEMEDIAMODE_MIXED = 0x00001000,
			LINEMEDIAMODE_ADSI = 0x00002000,
			LINEMEDIAMODE_VOICEVIEW = 0x00004000,
			LINEMEDIAMODE_VIDEO = 0x00008000,
		}

		private TAPI oTapi;
		private ITAddress oAddress;
		private int regCookie;

		#endregion Bibliothekseigene Deklarationen

		#region Queue- und Event-Verarbeitung

		/// <summary>
		/// Filled by the TAPI callback and drained by the worker thread, hence the synchronized
		/// wrapper.
		/// </summary>
		private Queue queue = Queue.Synchronized(new Queue());
		private Thread queueThread;
		private Control parentControl;
		/// <summary>
		/// Starts true and is flipped at the top of every oTapi_Event call, so the first callback
		/// is dropped, the second queued, the third dropped, and so on alternately.
		/// </summary>
		private bool ignoreEvent = true;
		/// <summary>
		/// Set by Shutdown; the worker checks it between its half-second passes.
		/// </summary>
		private bool threadStop = false;

		private class TapiEvent
		{
			public readonly TAPI_EVENT Event;
			public readonly object pEvent;

			public TapiEvent(TAPI_EVENT Event, object pEvent)
			{
				this.Event = Event;
				this.pEvent = pEvent;
			}
		}

		#endregion Queue- und Event-Verarbeitung

		#region Telefonie-Ziel-Info aus Registry

		private const string TelephonyLocationsRegistryPath = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Telephony\\Locations";

		public static string OrtsAmtskennziffer
		{
			get => GetTelephonyLocationValue("OutsideAccess");
		}

		public static string FernAmtskennziffer
		{
			get => GetTelephonyLocationValue("LongDistanceAccess");
		}

		public static string Ortskennzahl
		{
			get
			{
				var cc = new StringBuilder();
				var ac = new StringBuilder();
				// The native call fills both buffers; only the area code is returned, the country
				// code is discarded.
				tapiGetLocationInfo(cc, ac);

				return ac.ToString();
			}
		}

		[DllImport("tapi32.dll")]
		private static extern int tapiGetLocationInfo(StringBuilder country_code, StringBuilder city_code);

		private static string GetValue(RegistryKey hklm, string name)
		{
			// The as cast yields null for a missing or non-string value, and embedded NUL
			// characters are removed from the result.
			return (hklm.GetValue(name) as string)?.Replace("\0", string.Empty);
		}

		private static string GetTelephonyLocationValue(string name)
		{
			// Every step passes null on instead of throwing and using accepts null, so a missing
			// Locations key, CurrentID or location subkey makes the property return null.
			using (var telephonyLocationsKey = OpenTelephonyLocationsRegistrySubKey())
			{
				using (var locationKey = OpenLocationKey(telephonyLocationsKey))
				{
					return GetRegistryValue(locationKey, name);
				}
			}
		}

		private static RegistryKey OpenTelephonyLocationsRegistrySubKey()
		{
			return Registry.LocalMachine.OpenSubKey(TelephonyLocationsRegistryPath);
		}

		private static RegistryKey OpenLocationKey(RegistryKey locationsKey)
		{
			object currentId = GetCurrentLocationId(locationsKey);
			var locationKey = OpenLocationSubKey(locationsKey, currentId);

			return locationKey;
		}

		private static object GetCurrentLocationId(RegistryKey locationsKey)
		{
			return locationsKey?.GetValue("CurrentID");
		}

		private static RegistryKey OpenLocationSubKey(RegistryKey locationsKey, object currentId)
		{
			if (currentId == null)
			{
				return null;
			}
			string locationSubKeyName = BuildLocationSubKeyName(currentId);

			return locationsKey?.OpenSubKey(locationSubKeyName);
		}

		private static string BuildLocationSubKeyName(object currentId)
		{
			// A CurrentID of 1 gives the subkey name "Location1".
			return "Location" + currentId;
		}

		private static string GetRegistryValue(RegistryKey registryKey, string name)
		{
			if (registryKey == null)
			{
				return null;
			}

			string registryValue = GetValue(registryKey, name);

			return registryValue;
		}

		#endregion Telefonie-Ziel-Info aus Registry

		#region Methoden

		/// <summary>
		/// Übergibt die Namen der aktuell zur Verfügung stehenden Adressen
		/// </summary>
		/// <returns>Array mit Namen</returns>
		public string[] GetAdressNames()
		{
			return GetAdressNames(LineMediaMode.LINEMEDIAMODE_INTERACTIVEVOICE);
		}

		/// <summary>
		/// Übergibt die Namen der aktuell zur Verfügung stehenden Adressen, gefiltert anhand der Anrufstufe
		/// </summary>
		/// <returns>Array mit Namen</returns>
		public string[] GetAdressNames(LineMediaMode mode)
		{
			// oTapi stays null when construction timed out, which yields an empty list here.
			if (oTapi == null)
				return new string[0];

			ITCollection c = (ITCollection)oTapi.Addresses;
			var collection = new ArrayList();

			// Keeps in-service addresses that support the mode; the non-short-circuit | still
			// calls QueryMediaType for LINEMEDIAMODE_ALL, but the result is then true either way.
			foreach (ITAddress adress in c)
				if (adress.State == ADDRESS_STATE.AS_INSERVICE && ((ITMediaSupport)adress).QueryMediaType((int)mode) | (mode == LineMediaMode.LINEMEDIAMODE_ALL))
					collection.Add(adress.AddressName);

			return (string[])collection.ToArray(typeof(string));
		}

		private TAPIClass CreateTapi()
		{
			// Throws before TAPIClass is created, which faults the constructor's task with this
			// message.
			ValidateTapiService();

			var tapi = new TAPIClass();

			tapi.Initialize();

			return tapi;
		}

		public void ValidateTapiService()
		{
			if (!IsTapiServiceRunning())
			{
				throw new Exception("Der Telefonie-Dienst (TAPI) ist nicht gestartet.");
			}
		}

		private bool IsTapiServiceRunning()
		{
			try
			{
				using (var service = new ServiceController("TapiSrv"))
				{
					// Only the configured start mode is read: a service that exists and is not
					// disabled counts as available.
					return service.StartType != ServiceStartMode.Disabled;
				}
			}
			catch // Service not found
			{
				// ServiceController throws when the service does not exist, which is reported as
				// not available.
				return false;
			}
		}

		public Tapi()
		{
			// Runs on a task so that a hanging Initialize blocks the constructor for at most 10
			// seconds.
			var createTapiTask = new Task<TAPIClass>(CreateTapi);

			createTapiTask.Start();
			createTapiTask.Wait(10000);

			// After a timeout the task keeps running, its result is never used and oTapi stays
			// null. A faulted task also counts as completed, so Result then throws an
			// AggregateException wrapping the exception from CreateTapi.
			if (createTapiTask.IsCompleted)
			{
				oTapi = createTapiTask.Result;
			}
			else
			{
				var userCom = CoreFactory.CreateUserCommunicator(null);

				userCom.Error("GEObüro TAPI", "TAPI konnte nicht erfolgreich initialisiert werden und wird übersprungen.");
			}
		}

		/// <summary>
		/// Opens the line with the given address name and reports its calls (Offering, Connected,
		/// Disconnected) on the thread of the parent control.
		/// </summary>
		public Tapi(Control parentControl, string addressName) : this()
		{
			this.parentControl = parentControl;
			if (oTapi == null)
				throw new Exception("TAPI konnte nicht initialisiert werden.");

			// The first address whose name matches exactly is used.
			foreach (ITAddress address in (ITCollection)oTapi.Addresses)
			{
				if (address.AddressName == addressName)
				{
					oAddress = address;
					break;
				}
			}
			if (oAddress == null)
				throw new Exception($"Die TAPI-Adresse \"{addressName}\" ist nicht vorhanden.");

			// Only call-notification and call-state events are delivered to oTapi_Event.
			oTapi.EventFilter = (int)(TAPI_EVENT.TE_CALLNOTIFICATION | TAPI_EVENT.TE_CALLSTATE);
			oTapi.ITTAPIEventNotification_Event_Event += oTapi_Event;
			// Registers as monitor and not as owner, for interactive voice calls only, so calls
			// are observed without being handled.
			regCookie = oTapi.RegisterCallNotifications(oAddress, true, false, (int)LineMediaMode.LINEMEDIAMODE_INTERACTIVEVOICE, 0);
		}

		~Tapi()
		{
			// Runs Shutdown when the object is collected without an explicit call.
			Shutdown();
		}

		public void Shutdown()
		{
			if (queueThread != null)
			{
				// The flag is set before Join, so Join waits until the worker finishes its current
				// pass and sees the flag, about one 500 ms sleep plus any remaining queue.
				threadStop = true;
				queueThread.Join();
			}
			if (oTapi != null)
			{
				oTapi.Shutdown();
				oTapi = null;
			}
		}

		#endregion Methoden

		#region Events

		public event CallStateEventHandler Connected;

		public event CallStateEventHandler Offering;

		public event CallStateEventHandler Disconnected;

		#endregion Events

		#region Threaded queue for received TAPI-events

		private void eventWorker()
		{
			// Counts remaining tolerated errors: starting at 5, the sixth exception drives it to
			// -1 and ends the loop.
			int allowExceptionTry = 5;

			while (allowExceptionTry >= 0 && !threadStop)
			{
				try
				{
					// The queue is a synchronized Queue that is filled by the TAPI callback
					// and emptied here on another thread.
					while (queue.Count > 0)
					{
						TapiEvent tapiEvent = queue.Dequeue() as TapiEvent;

						// Each queued object is cast to ITCallStateEvent, handled and then
						// released as a COM object.
						CallStateEvent((ITCallStateEvent)tapiEvent.pEvent);
						Marshal.ReleaseComObject((ITCallStateEvent)tapiEvent.pEvent);
					}
					Thread.Sleep(500);
				}
				catch (Exception ex)
				{
					// Decrements before comparing: 5 becomes 4 and the loop goes on; at 0 it
					// becomes -1 and the message reports the stop.
					string employee = --allowExceptionTry >= 0 ? "wird fortgesetzt" : "abgebrochen";
					var userCom = CoreFactory.CreateUserCommunicator(null);

					userCom.Error($"TAPI-Thread {employee}", ex.Message + ex.StackTrace);
				}
			}
			// Cleared on exit so the next queued event in oTapi_Event starts a new worker.
			queueThread = null;
		}

		private void oTapi_Event(TAPI_EVENT TapiEvent, object pEvent)
		{
			ignoreEvent = !ignoreEvent;

			if (ignoreEvent)
				return;

			// The worker is started lazily on the first event that is not dropped.
			if (queueThread == null)
			{
				queueThread = new Thread(new ThreadStart(eventWorker));
				queueThread.Name = "TAPI";
				queueThread.Start();
			}
			queue.Enqueue(new TapiEvent(TapiEvent, pEvent));
		}

		private void CallStateEvent(ITCallStateEvent callStateObject)
		{
			LogWriter.Debug(Logger, this, callStateObject.State.ToString());

			if (ShouldProcessTapiCall(callStateObject))
			{
				CallStateEventArgs args = new CallStateEventArgs(callStateObject.Call);

				switch (callStateObject.State)
				{
					case CALL_STATE.CS_OFFERING:
						OnOffering(args);
						break;

					case CALL_STATE.CS_CONNECTED:
						OnConnected(args);
						break;

					case CALL_STATE.CS_DISCONNECTED:
						OnDisconnected(args);
						break;
				}
			}
		}

		private bool ShouldProcessTapiCall(ITCallStateEvent callStateObject)
		{
			var callOrigin = (LINECALLORIGIN)callStateObject.Call.get_CallInfoLong(CALLINFO_LONG.CIL_ORIGIN);
			bool isExternal = (callOrigin & (LINECALLORIGIN.EXTERNAL | LINECALLORIGIN.INBOUND | LINECALLORIGIN.UNAVAIL)) != 0;
			bool isInternal = (callOrigin & LINECALLORIGIN.INTERNAL) != 0;

			// && binds tighter than ||: an INBOUND call (0x80) always passes, an INTERNAL call
			// (0x2) only when InterneAnrufeAuswerten is set, and an OUTBOUND-only call (0x1) never
			// does.
			return isExternal || InterneAnrufeAuswerten && isInternal;
		}

		/// <summary>
		/// Bit values for the call origin returned by CIL_ORIGIN; several can be set at once.
		/// </summary>
		private enum LINECALLORIGIN
		{
			OUTBOUND = 0x1,
			INTERNAL = 0x2,
			EXTERNAL = 0x4,
			UNKNOWN = 0x10,
			UNAVAIL = 0x20,
			CONFERENCE = 0x40,
			INBOUND = 0x80
		}

		protected virtual void OnConnected(CallStateEventArgs args)
		{
			// Invoke runs the handler on the control's thread and blocks the worker until it
			// returns; without a window handle or subscribers the event is not raised.
			if (parentControl.IsHandleCreated && Connected != null)
				parentControl.Invoke(Connected, this, args);
		}

		protected virtual void OnOffering(CallStateEventArgs args)
		{
			if (parentControl.IsHandleCreated && Offering != null)
				parentControl.Invoke(Offering, this, args);
		}

		protected virtual void OnDisconnected(CallStateEventArgs args)
		{
			if (parentControl.IsHandleCreated && Disconnected != null)
				parentControl.Invoke(Disconnected, this, args);
		}

		#endregion Threaded queue for received TAPI-events
	}
}
