/*
 * Sends billing statistics for one cost estimate to a desktop program, a web service or both,
 * depending on configuration. SendKoStatDaten is the entry point: it first checks the invoice type
 * and the flags, then writes tab-separated XML records to a temp file and starts or signals the
 * desktop program, and/or maps each calculation to a JSON object that is posted to the web API.
 * Every web payload is also recorded through the repository with its returned web id or its error,
 * so that SendAllData can resend the stored rows later. HTTP calls are async but are awaited
 * synchronously, which blocks the calling thread.
 */
using AutoMapper;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Win32API;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using KoStat.Data;
using KoStatNs.Abrechnungsarten;
using KostatNsWeb.Domain;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.Core.Contracts;
using Newtonsoft.Json;

namespace VELVORA.GEObüro.Abrechnungsmodule.KoStat
{
    internal class KoStatManager
    {
        /// <summary>
        /// Resolved on every use rather than once, so each error message goes to whatever
        /// communicator the factory returns at that moment.
        /// </summary>
        private readonly Func<IUserCommunicator> user;
        readonly IKoStatParameter kostatParameter;
        readonly IKoStatKonfiguration konfiguration;
        KostatRepository kostatRepository;

        public event EventHandler SentKoStatDatenToWeb;

        public KoStatManager(Func<IUserCommunicator> user, IKoStatParameter kostatParameter, IKoStatKonfiguration konfiguration, KostatRepository repository)
        {
            this.konfiguration = konfiguration;
            this.kostatParameter = kostatParameter;
            this.user = user;
            this.kostatRepository = repository;
        }

        public void SendKoStatDaten()
        {
            // Desktop and web sending share one try block, so an exception in the desktop path
            // skips the web path and is shown once through ErrorMessage.
            if (ShouldKoStatCall())
            {
                try
                {
                    if (konfiguration.IsKoStatDesktopAktiv())
                    {
                        SendKoStatDatenToDesktop();
                    }

                    if (konfiguration.IsKoStatWebAktiv())
                    {
                        SendKoStatDatenToWeb();
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage(ex);
                }
            }
        }

        private Ansatz CreateAnsatz()
        {
            // Each JSON payload starts from this shared header; CreateContent then sets Ident and
            // one statistics section on the returned object.
            Ansatz an = new Ansatz();
            an.AnsatzId = kostatParameter.AnsatzId;
            an.AnsatzNr = kostatParameter.AnsatzKonfigurationen.Ansatznummer;
            an.Auftrag = kostatParameter.AuftragsNummer;
            an.Login = konfiguration.KoStatLogin;
            an.Disabled = true;
            return an;
        }

        private void SendKoStatDatenToWeb()
        {
            List<string> contents;

            // The whole web path, including the event, runs only when an ÖRF module exists.
            if (kostatParameter.GetÖRFModul() != null)
            {
                try
                {
                    var mapper = CreateMapper();
                    contents = CreateContent(mapper);

                    // An empty list skips the wait dialog and the HTTP call, but the event below
                    // is still raised.
                    if (contents?.Count > 0)
                    {
                        WaitController.Show("Kostat", "Senden der Daten");

                        // Task.Run keeps the awaited calls off the UI synchronization context, so
                        // blocking with Wait here does not deadlock on that context.
                        Task.Run(async () =>
                        {
                            await Send(contents);

                        }).Wait();
                    }
                }
                finally
                {
                    WaitController.Hide();
                }

                // Reached only when no exception leaves the block above, because the finally only
                // hides the dialog and does not catch.
                SentKoStatDatenToWeb?.Invoke(this, EventArgs.Empty);
            }
        }

        private static IMapper CreateMapper()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.AddProfile<KoStatNsProfile>();

            });

            var mapper = config.CreateMapper();

            return mapper;
        }

        private List<string> CreateContent(IMapper mapper)
        {
            List<string> result = new List<string>();
           
            // Null properties are left out of the JSON, so unset statistics sections are not sent.
            var jsonSetting = new JsonSerializerSettings
            {
                NullValueHandling = NullValueHandling.Ignore
            };

            foreach (AbrechnungsartBerechnung berechnung in kostatParameter.Berechnungen)
            {
                AbrechnungsartBaseDefault[] kodaten = berechnung.GetKoStatDaten();

                // A calculation with a null or empty result adds nothing; for others only the
                // first element is mapped, unlike the desktop path, which writes every element.
                if (kodaten?.Length > 0)
                {
                    var ab = kodaten[0];
                   
                    var ansatz = this.CreateAnsatz();
                    ansatz.Ident = berechnung.Ident;
                    MapAbrechnung(mapper, ab, ansatz);

                    var content = JsonConvert.SerializeObject(ansatz, jsonSetting);
                  
                    result.Add(content);
                }
            }

            return result;
        }

        private async Task Send(List<string> contents)
        {
            // The stored rows for this estimate are cleared and reloaded before sending, so the
            // table afterwards holds only this run's payloads.
            kostatRepository.Delete(kostatParameter.AnsatzId);
            kostatRepository.Load(kostatParameter.AnsatzId);

            try
            {
                var client = new HttpClient()
                {

                    BaseAddress = new Uri(konfiguration.KoStatUrl),
                };

                // Payloads are removed only after they are accepted and recorded, so if an
                // exception occurs the list still holds the failed payload at index 0, followed by
                // all unsent ones.
                while (contents.Count > 0)
                {
                    var content = contents[0];
                    int id = await Send(content, client);

                    // A body that is not a positive integer counts as rejection even with a
                    // success status.
                    if (id <= 0)
                    {
                        throw new Exception("Daten wurden nicht angenommen. Möglicherweise muss in den GEObüro-Einstellungen die KostatUrl auf https geändert werden.");
                    }

                    kostatRepository.Add(content, default, id);

                    contents.RemoveAt(0);
                }
            }
            catch (Exception e)
            {
                // Keeps the failed and remaining payloads in the repository instead of showing an
                // error; the caller still raises the sent event.
                AddToKostatWebTable(contents, e);
            }

            kostatRepository.Save();
        }

        public void AddToKostatWebTable(List<string> contents, Exception ex, int? id = null)
        {
            // Requires at least one element; the first one carries the exception (and optional
            // id), the rest are stored without error or id, as unsent rows for SendAllData.
            kostatRepository.Add(contents[0], ex, id);

            for (int i = 1; i < contents.Count; i++)
            {
                kostatRepository.Add(contents[i], default, default);
            }
        }

        private async Task<int> Send(string contentJson, HttpClient to)
        {
            var content = new StringContent(contentJson, Encoding.UTF8, "application/json");

            var response = await to.PostAsync("/api/data/", content);
            // The body is parsed before the status check, so a non-numeric body gives 0, and a
            // non-success status then throws regardless of the body.
            if (!int.TryParse(await response.Content.ReadAsStringAsync(), out int id)) { id = 0; }

            response.EnsureSuccessStatusCode();

            return id;
        }

        private async Task<int> GetFehlerAnzahl(HttpClient to)
        {
            // The login is appended to the same data route; the integer body is read as the error
            // count for that login.
            var url = "/api/data/" + konfiguration.KoStatLogin;

            var response = await to.GetAsync(url);
            if (!int.TryParse(await response.Content.ReadAsStringAsync(), out int id)) { id = 0; }

            response.EnsureSuccessStatusCode();

            return id;
        }

        private void MapAbrechnung(IMapper mapper, AbrechnungsartBaseDefault abrechnung, Ansatz ansatz)
        {
            // The first matching type fills its section of the Ansatz; a type matching none of
            // these leaves every section unset, and the payload carries only the header fields.
            if (abrechnung is KoStatNs.Abrechnungsarten.Zerlegung z)
            {
                ansatz.Zerlegung = mapper.Map<KostatNsWeb.Domain.Zerlegung>(z);
            }
            else if (abrechnung is KoStatNs.Abrechnungsarten.Gebäudevermessung gebaeude)
            {
                ansatz.Gebäudevermessung = mapper.Map<KostatNsWeb.Domain.Gebäudevermessung>(gebaeude);
            }
            else if (abrechnung is KoStatNs.Abrechnungsarten.Grenzauskunft grenzAusk)
            {
                ansatz.Grenzauskunft = mapper.Map<KostatNsWeb.Domain.Grenzauskunft>(grenzAusk);
            }
            else if (abrechnung is KoStatNs.Abrechnungsarten.Grenzfeststellung grenzFeste)
            {
                ansatz.Grenzfeststellung = mapper.Map<KostatNsWeb.Domain.Grenzfeststellung>(grenzFeste);
            }
            else if (abrechnung is KoStatNs.Abrechnungsarten.Lageplan lage)
            {
                ansatz.Lageplan = mapper.Map<KostatNsWeb.Domain.Lageplan>(lage);
            }
            else if (abrechnung is KoStatNs.Abrechnungsarten.Langgestreckte_Anlage lang)
            {
                ansatz.LanggestreckteAnlage = mapper.Map<KostatNsWeb.Domain.LanggestreckteAnlage>(lang);
            }
            else if (abrechnung is KoStatNs.Abrechnungsarten.Sonderung soenderung)
            {
                ansatz.Sonderung = mapper.Map<KostatNsWeb.Domain.Sonderung>(soenderung);
            }
        }

        private bool SendKoStatDatenToDesktop()
        {
            bool _datenZumUebertragenGefunden = false;
            IAbrechnungsmodul ö = kostatParameter.GetÖRFModul();

            if (ö != null)
            {
                // Kurzname must have at least two characters, otherwise Substring throws; these
                // two characters pick the temp file, so different modules write to different
                // files.
                string _kurzname = ö.Kurzname.Substring(0, 2);
                string _kostat_datei = string.Format(@"{0}\kostat{1}.dat", Environment.GetEnvironmentVariable("temp"), _kurzname);
                string _Satzbeschr = string.Format("{0}\t{1}\t", kostatParameter.AuftragsNummer, kostatParameter.AnsatzKonfigurationen.Ansatznummer);
                // The first format fixes order and estimate number; the appended placeholders stay
                // literal and are filled per record below.
                _Satzbeschr += "{0}\t{1}\t{2}";

                // Created once outside the loop, so the counter for a type keeps increasing across
                // all calculations in this call.
                var datentypen = new Dictionary<Type, int>(); // Dictionary, um den eindeutigen Schlüssel für jede Zerlegungsart anzulegen

                // Opened in append mode, so records from earlier calls stay in the file.
                using (StreamWriter _Writer = new StreamWriter(_kostat_datei, true, Encoding.Default))
                {
                    foreach (AbrechnungsartBerechnung o in kostatParameter.Berechnungen)
                    {
                        AbrechnungsartBaseDefault[] kodaten = o.GetKoStatDaten();

                        if (kodaten?.Length > 0)
                        {
                            _datenZumUebertragenGefunden = true;

                            // The type key comes from the first element only, so all elements of
                            // one result share one counter.
                            Type objType = kodaten[0].GetType();
                            int nr;

                            for (int i = 0; i < kodaten.Length; i++)
                            {
                                // wird der eindeutiger Zähler ermittelt und auf 1 gesetzt, wenn es diese Anlage zum ersten Mal aufgerufen wird
                                string xmlSring = VELVORA.Core.Xml.Serializer.ToXml(kodaten[i], false);
                                xmlSring = komprimiereXMLString(xmlSring);

                                if (!datentypen.TryGetValue(objType, out nr))
                                {
                                    nr = 1;
                                    datentypen.Add(objType, nr);
                                }

                                // Key = (ID + 1) * 1000 + counter; for example ID 2 and the third
                                // record of that type give 3 * 1000 + 3 = 3003.
                                _Writer.WriteLine(string.Format(_Satzbeschr, (kodaten[i].ID + 1) * 1000 + nr, kodaten[i].ID, xmlSring));
                                nr++;
                                datentypen[objType] = nr;
                            }
                        }
                    };
                }
            }

            // The desktop program is started or signalled only when at least one record was
            // written.
            if (_datenZumUebertragenGefunden)
            {
                OpenKoStatDesktop();
            }

            return _datenZumUebertragenGefunden;
        }

        private string komprimiereXMLString(string xml)
        {
            var sb = new StringBuilder();

            using (var stringReader = new StringReader(xml))
            {
                string line;
                while ((line = stringReader.ReadLine()) != null)
                {
                    // Trim leading and trailing whitespaces
                    sb.Append(line.Trim());
                }
            }

            // entferne alle hinter dem letzten ">" stehenden Zeichen
            xml = sb.ToString();
            // Drops everything after the last '>'; for example "<a>\n  <b/>\n</a>  " becomes
            // "<a><b/></a>". If the text has no '>', LastIndexOf returns -1 and the result is
            // empty.
            sb.Length = xml.LastIndexOf(">") + 1;

            return sb.ToString();
        }

        private Process GetKoStatProcess()
        {
            Process result = null;
            Process[] processes = Process.GetProcesses();

            foreach (Process p in processes)
            {
                // Case-insensitive prefix match; the first matching process in enumeration order
                // is used.
                if (p.ProcessName.ToLower().StartsWith("kostat"))
                {
                    result = p;
                    break;
                }
            }

            return result;
        }

        private void StartKoStat()
        {
            try
            {
                // Any failure to start is reported to the user instead of being thrown, so
                // OpenKoStatDesktop never fails because of it.
                Process.Start(kostatParameter.KoStatDesktopPfad);
            }
            catch
            {
                user().Error(Application.ProductName, "Fehler beim Öffnen von KoStat.");
            }
        }

        private void OpenKoStatDesktop()
        {
            var koStatProcess = GetKoStatProcess();

            if (koStatProcess == null)
            {
                StartKoStat();
            }
            else
            {
                // Den Hauptfensterhandle übergeben
                APIsUser32.SendMessage(koStatProcess.MainWindowHandle, 0x400, IntPtr.Zero, IntPtr.Zero);
            }
        }

        private bool ShouldKoStatCall()
        {
            // Only partial and final invoices qualify; for these the output flag, the module
            // configuration and a KO calculation must all hold, and the result is then whether a
            // KoStat calculation exists.
            if (kostatParameter.Ausgabe.Rechnungsart == RechnungsArten.Abschlagsrechnung || kostatParameter.Ausgabe.Rechnungsart == RechnungsArten.Schlußrechnung)
            {
                if (kostatParameter.Ausgabe.ÜbergabeAnKostat && konfiguration.IsKoStatAktiv() && kostatParameter.ExistKOBerechnung())
                {
                    return kostatParameter.ExistKOStatBerechnung();
                }
            }

            return false;
        }

        public int CountDataToSend()
        {
            if (konfiguration.IsKoStatAktiv())
            {
                // Returns 0 without asking the repository when the module is inactive.
                return kostatRepository.CountDataToSend();
            }

            return 0;
        }

        public int GetFehlerAnzahl()
        {
            HttpClient to;

            try
            {
                // Any failure, including a bad URL, a network error or a non-success status, makes
                // the method return 0, so 0 means either no errors or no answer.
                to = new HttpClient()
                {
                    BaseAddress = new Uri(konfiguration.KoStatUrl),
                };

                var result = Task.Run(async () =>
                {
                    return await GetFehlerAnzahl(to);
                }).Result;

                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int? GetWebId()
        {
            try
            {
                // Any repository exception makes the result null, the same as having no stored web
                // id.
                return kostatRepository.GetWebId(kostatParameter.AnsatzId);
            }
            catch (Exception)
            {
                return default;
            }
        }

        public void SendAllData(Action<object> showTable)
        {
            try
            {
                // Loads the unsent rows, then hands the table to the optional callback before
                // sending, so a view can show each row as it is updated.
                kostatRepository.LoadForSend();

                showTable?.Invoke(kostatRepository.DataTable);

                Task.Run(async () =>
                {
                    await SendAllDataAsync();

                }).Wait();
            }
            catch (System.OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                ErrorMessage(ex);
            }
        }

        private async Task SendAllDataAsync()
        {
            var client = new HttpClient()
            {

                BaseAddress = new Uri(konfiguration.KoStatUrl),
            };

            try
            {
                foreach (DataRow row in kostatRepository.DataTable.Rows)
                {
                    try
                    {
                        // The timestamp is set and the old error cleared before the request, so a
                        // failed row records both the attempt time and the new error.
                        row["Gesendet_am"] = DateTime.Now;
                        row["Fehler"] = DBNull.Value;

                        var content = (string)row["Daten"];

                        int id = await Send(content, client);
                        row["WebId"] = id > 0 ? (object)id : DBNull.Value;
                    }
                    catch (Exception ex)
                    {
                        row["Fehler"] = ex.Message;
                        // The rethrow stops the loop at the first failing row; later rows stay
                        // untouched and the finally still saves the error.
                        throw;
                    }

                    // Saving after each row keeps progress even if a later row fails.
                    kostatRepository.Save();
                }
            }
            finally
            {
                kostatRepository.Save();
            }
        }

        private void ErrorMessage(Exception ex)
        {
            user().Error("Kostat", "Die Daten konnten nicht korrekt übertragen werden.\r\n" + ex.Message, ex);
        }

        public void Open()
        {
            // Passes the configured service URL to Process.Start, which opens the service's own
            // page.
            Process.Start(konfiguration.KoStatUrl);
        }
    }

    /// <summary>
    /// AutoMapper value converter between the two Art_Kataster enums; any value not listed maps to
    /// Automatisierte_Liegenschaftskarte.
    /// </summary>
    public class Art_KatasterConverter : IValueConverter<global::KoStat.Data.Art_Kataster, KostatNsWeb.Domain.Art_Kataster>
    {
        public KostatNsWeb.Domain.Art_Kataster Convert(global::KoStat.Data.Art_Kataster sourceMember, ResolutionContext context)
        {
            switch (sourceMember)
            {
                case global::KoStat.Data.Art_Kataster.Automatisierte_Liegenschaftskarte: return KostatNsWeb.Domain.Art_Kataster.Automatisierte_Liegenschaftskarte;
                case global::KoStat.Data.Art_Kataster.Automatisiertes_Liegenschaftsbuch: return KostatNsWeb.Domain.Art_Kataster.Automatisiertes_Liegenschaftsbuch;
                case global::KoStat.Data.Art_Kataster.Automatisierte_Flurkarte: return KostatNsWeb.Domain.Art_Kataster.Automatisierte_Flurkarte;
                case global::KoStat.Data.Art_Kataster.Urkataster: return KostatNsWeb.Domain.Art_Kataster.Urkataster;
                default: return KostatNsWeb.Domain.Art_Kataster.Automatisierte_Liegenschaftskarte;
            }
        }
    }
}
