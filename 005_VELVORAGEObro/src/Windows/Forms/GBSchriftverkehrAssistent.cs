using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SchriftNET;
using VELVORA.Core;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// The letter assistant: fills an RTF template (or an HTML template) with the data of the
    /// order, the address, the user and the objects added by the caller, through the command
    /// parser of the templates. Its window shows the steps while a letter is made.
    /// <para>
    /// A preview only writes the filled file and opens it. A real run happens inside one
    /// transaction: a document is created first (the templates can use its number), the template
    /// is filled, the statements collected by the symbols (Vorgänge, remarks) are executed, the
    /// file is stored in the document and put on the print list; any failure rolls everything
    /// back.
    /// </para>
    /// </summary>
    public partial class GBSchriftverkehrAssistent : BaseForm, Contracts.IO.ISchriftverkehrsParser
    {
        private static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly bool nurAdressen;
        private readonly List<Objekt> objekte = new List<Objekt>();
        private readonly List<Objekt> eigeneObjekte = new List<Objekt>();
        private readonly List<string> makroDateien = new List<string>();
        private readonly List<FolgeJob> folgeJobs = new List<FolgeJob>();
        private readonly ListBox listBoxProtokoll;
        private readonly Control ownerControl;
        private IKommandoParser parser;
        private Benutzer benutzer;

        #region Constructors

        public GBSchriftverkehrAssistent()
            : this(false)
        {
        }

        /// <summary>
        /// nurAdressen: a letter to an address alone, without an order.
        /// </summary>
        public GBSchriftverkehrAssistent(bool nurAdressen)
        {
            this.nurAdressen = nurAdressen;

            Text = "Schriftverkehr";
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            Size = new Size(420, 220);

            listBoxProtokoll = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false, HorizontalScrollbar = true };
            Controls.Add(listBoxProtokoll);

            Auftrag = AddEigenesObjekt(new Data.RTF.Symbols.Auftrag());
            Adresse = AddEigenesObjekt(new Data.RTF.Symbols.Adresse());
            AddEigenesObjekt(new AllgemeineKommandos());
            AddEigenesObjekt(new ExtraSymbole());

            CommandHandler = new SchriftCommandHandler();
        }

        /// <summary>
        /// A letter made for a control (for example the detail pages of the billing modules); its
        /// form owns the assistant window.
        /// </summary>
        public GBSchriftverkehrAssistent(Control owner)
            : this(false)
        {
            ownerControl = owner;
            Owner = owner?.FindForm();
        }

        #endregion

        #region Events

        public event EventHandler BeforeTransactionStarted;
        public event EventHandler AfterTransactionStarted;
        public event EventHandler BeforeTransactionCommit;
        public event EventHandler AfterTransactionRollback;

        /// <summary>
        /// Raised after each filled template with the path of the written file.
        /// </summary>
        public event Action<string> ParserEnd;

        #endregion

        #region Properties

        public Data.RTF.Symbols.Auftrag Auftrag { get; }

        public Data.RTF.Symbols.Adresse Adresse { get; }

        /// <summary>
        /// The author; the logged-in user unless the caller sets another one.
        /// </summary>
        public Benutzer Benutzer
        {
            get
            {
                if (benutzer == null)
                {
                    benutzer = AddEigenesObjekt(new Benutzer());
                }
                return benutzer;
            }
        }

        public int AuftragId
        {
            get => Auftrag.ID;
            set => Auftrag.ID = value;
        }

        public int AdressId
        {
            get => Adresse.ID;
            set => Adresse.ID = value;
        }

        /// <summary>
        /// The role (Adresstyp) of the address in the order, used by the address tables.
        /// </summary>
        public string Adresstyp { get; set; }

        /// <summary>
        /// The date of the letter.
        /// </summary>
        public DateTime Datum { get; set; } = DateTime.Now;

        /// <summary>
        /// The folders (separated by ';') a template given without a full path is looked up in.
        /// </summary>
        public string Suchpfad { get; set; }

        /// <summary>
        /// The name of the window or job the letter is made for, e.g. "Rechnung".
        /// </summary>
        public string ParentName { get; set; }

        /// <summary>
        /// Below the temp folder; the filled files go there.
        /// </summary>
        public string TempSubFolder { get; set; }

        /// <summary>
        /// The document of the letter; set before the template is filled on a real run.
        /// </summary>
        public object DocumentID { get; set; }

        /// <summary>
        /// The Vorgang the letter belongs to (e.g. a boundary appointment).
        /// </summary>
        public int Vorgangübergeordnet { get; set; }

        public bool Voransicht { get; private set; }

        /// <summary>
        /// The template asked for the letter to be edited before it is printed.
        /// </summary>
        public bool Nachbearbeiten { get; private set; }

        /// <summary>
        /// Whether a preview is opened in the editor; false only writes the file.
        /// </summary>
        public bool EnableEditor { get; set; } = true;

        /// <summary>
        /// The template set the title of the letter.
        /// </summary>
        public bool hasTitel { get; private set; }

        /// <summary>
        /// The file written by the last run.
        /// </summary>
        public string LastOutFile { get; private set; }

        public SchriftCommandHandler CommandHandler { get; }

        /// <summary>
        /// Statements the symbols collect while the template is filled; they run after it.
        /// </summary>
        public List<Statement> StmtList { get; } = new List<Statement>();

        /// <summary>
        /// Further files (\ausgabedatei) the filled letter is copied to.
        /// </summary>
        public List<string> Ausgabedateien { get; } = new List<string>();

        /// <summary>
        /// Set by the \vorgang symbol: creates the Vorgang of the letter at once for a document and
        /// an address.
        /// </summary>
        public Action<int, int> VorgangSetzen { get; set; }

        /// <summary>
        /// Decides for an address whether a Vorgang is set; null allows every address.
        /// </summary>
        public Func<int, bool> AllowVorgangSetzen { get; set; }

        #endregion

        #region Objects and macros

        /// <summary>
        /// Adds an object whose symbols the templates can use. The first symbol of a name wins, so
        /// objects added by the caller come before the assistant's own ones.
        /// </summary>
        public void AddObjekt(Objekt objekt)
        {
            if (objekt != null && !objekte.Contains(objekt))
            {
                objekte.Add(objekt);
            }
        }

        /// <summary>
        /// A macro file (\name=value lines) from the program folder.
        /// </summary>
        public void AddMacroFileFromInstall(string dateiName)
        {
            makroDateien.Add(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dateiName));
        }

        /// <summary>
        /// A further letter that is made after this one (\folgejob).
        /// </summary>
        public void AddFolgeJob(FolgeJob folgeJob)
        {
            folgeJobs.Add(folgeJob);
        }

        private T AddEigenesObjekt<T>(T objekt) where T : Objekt
        {
            eigeneObjekte.Add(objekt);
            return objekt;
        }

        #endregion

        #region Making the letter

        /// <summary>
        /// Looks the template up in the given folders (before the search path) and fills it.
        /// </summary>
        public bool DoRtfFile(string pfad, string vorlage, bool voransicht)
        {
            if (!string.IsNullOrEmpty(pfad))
            {
                Suchpfad = string.IsNullOrEmpty(Suchpfad) ? pfad : pfad + ";" + Suchpfad;
            }
            return DoRtfFile(vorlage, voransicht);
        }

        /// <summary>
        /// Fills the template; true when the letter was made. Errors are shown and give false; a
        /// real run is then rolled back.
        /// </summary>
        public bool DoRtfFile(string vorlage, bool voransicht)
        {
            Voransicht = voransicht;
            Nachbearbeiten = false;
            StmtList.Clear();
            Ausgabedateien.Clear();

            var datei = FindeVorlage(vorlage);
            if (datei == null)
            {
                Hinweis(string.Format("Die Vorlage '{0}' wurde nicht gefunden.", vorlage));
                return false;
            }

            Protokoll("Vorlage " + datei);
            if (Benutzer.ID < 0)
            {
                Benutzer.ID = GBForm.UserID;
            }

            bool erfolg = voransicht ? Ausfüllen(datei) : AusfüllenInTransaktion(datei);
            if (erfolg)
            {
                erfolg = FolgeJobsAusführen();
            }
            return erfolg;
        }

        private bool AusfüllenInTransaktion(string datei)
        {
            BeforeTransactionStarted?.Invoke(this, EventArgs.Empty);
            GBDB.Instance.BeginTransaction();
            try
            {
                // The document exists before the handlers run, so that the Vorgänge they save can
                // point to it. A handler that takes an existing document instead (an offer that is
                // written again) makes the new one superfluous; it is removed.
                int? neuesDokument = null;
                if (DocumentID == null)
                {
                    neuesDokument = DokumentenManagement.Instance.DokumentRepository.Add(Path.GetFileNameWithoutExtension(datei), ".rtf");
                    DocumentID = neuesDokument;
                }

                AfterTransactionStarted?.Invoke(this, EventArgs.Empty);

                if (neuesDokument != null && !Equals(DocumentID, neuesDokument))
                {
                    DokumentenManagement.Instance.DokumentRepository.Delete(neuesDokument.Value);
                }

                if (!Ausfüllen(datei))
                {
                    Rollback();
                    return false;
                }

                // The handlers may still set the title (Text), which names the stored version.
                BeforeTransactionCommit?.Invoke(this, EventArgs.Empty);

                int dokumentId = Convert.ToInt32(DocumentID);
                DokumentenManagement.Instance.Update(dokumentId, LastOutFile, Text);
                if (!Nachbearbeiten)
                {
                    DruckManager.Instance.AddDruckAuftrag(dokumentId, null, IdOderNull(Auftrag.ID), IdOderNull(Adresse.ID), null, false);
                }

                GBDB.Instance.CommitTransaction();
            }
            catch (Exception ex)
            {
                Rollback();
                ZeigeFehler(ex);
                return false;
            }

            if (Nachbearbeiten)
            {
                Öffnen(LastOutFile);
            }
            return true;
        }

        /// <summary>
        /// Fills the template into a new file of the temp folder and runs the collected
        /// statements.
        /// </summary>
        private bool Ausfüllen(string datei)
        {
            LastOutFile = CreateAusgabedatei();
            try
            {
                parser = CreateParser(datei);
                int ergebnis = parser.DoRtfFile(datei, LastOutFile, Path.ChangeExtension(LastOutFile, ".log"));
                if (ergebnis != 0 || parser.PStatus == RTFParser.ParserStatus.Error || parser.PStatus == RTFParser.ParserStatus.Abbruch)
                {
                    Protokoll("Abbruch");
                    return false;
                }
                Nachbearbeiten = parser.CallEditor;
            }
            catch (Exception ex)
            {
                ZeigeFehler(ex);
                return false;
            }
            finally
            {
                parser?.Dispose();
                parser = null;
            }

            foreach (var statement in StmtList)
            {
                statement.Exec();
            }

            foreach (var ausgabedatei in Ausgabedateien)
            {
                File.Copy(LastOutFile, ausgabedatei, true);
            }

            ParserEnd?.Invoke(LastOutFile);

            if (Voransicht && EnableEditor)
            {
                Öffnen(LastOutFile);
            }
            Protokoll("Fertig: " + LastOutFile);
            return true;
        }

        private IKommandoParser CreateParser(string datei)
        {
            var erweiterung = Path.GetExtension(datei).ToLower();
            IKommandoParser neuerParser = erweiterung == ".htm" || erweiterung == ".html"
                ? (IKommandoParser)new HtmlKommandoParser()
                : new RTFKommandoParser();

            neuerParser.Dialog += OnDialog;
            neuerParser.SetCommandHandler(CommandHandler);
            neuerParser.SetTableHandler(new SchriftTableHandler(this));

            foreach (var objekt in objekte.Concat(eigeneObjekte))
            {
                objekt.InitSymbole(neuerParser, this);
            }
            foreach (var makroDatei in makroDateien)
            {
                neuerParser.AddMacroFile(makroDatei);
            }
            return neuerParser;
        }

        /// <summary>
        /// The further letters of \folgejob, each for its address and order, in the same mode.
        /// </summary>
        private bool FolgeJobsAusführen()
        {
            var jobs = folgeJobs.ToList();
            folgeJobs.Clear();
            foreach (var job in jobs)
            {
                if (job.adressid > 0)
                {
                    Adresse.ID = job.adressid;
                }
                if (job.auftragid > 0)
                {
                    Auftrag.ID = job.auftragid;
                }
                DocumentID = null;
                if (!DoRtfFile(job.filename, Voransicht))
                {
                    return false;
                }
            }
            return true;
        }

        private void Rollback()
        {
            GBDB.Instance.RollbackTransaction();
            DocumentID = null;
            AfterTransactionRollback?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A full path is taken as it is; otherwise the folders of the search path are tried in
        /// order. A name without extension is tried as .rtf, then as .htm.
        /// </summary>
        private string FindeVorlage(string vorlage)
        {
            if (string.IsNullOrEmpty(vorlage))
            {
                return null;
            }

            var namen = Path.HasExtension(vorlage)
                ? new[] { vorlage }
                : new[] { vorlage + ".rtf", vorlage + ".htm", vorlage + ".html" };

            var ordner = (Suchpfad ?? string.Empty)
                .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(o => o.Trim());

            foreach (var name in namen)
            {
                if (Path.IsPathRooted(name) && File.Exists(name))
                {
                    return name;
                }
                foreach (var o in ordner)
                {
                    var pfad = Path.Combine(o, name);
                    if (File.Exists(pfad))
                    {
                        return pfad;
                    }
                }
            }
            return null;
        }

        private string CreateAusgabedatei()
        {
            var ordner = string.IsNullOrEmpty(TempSubFolder)
                ? GEObüroMain.TempVerzeichnis
                : Path.Combine(GEObüroMain.TempVerzeichnis, TempSubFolder);
            Directory.CreateDirectory(ordner);
            return Path.Combine(ordner, Guid.NewGuid().ToString("N") + ".rtf");
        }

        private static object IdOderNull(int id)
        {
            return id > 0 ? (object)id : null;
        }

        private void Öffnen(string datei)
        {
            try
            {
                System.Diagnostics.Process.Start(datei);
            }
            catch (Exception ex)
            {
                ZeigeFehler(ex);
            }
        }

        #endregion

        #region Inserting into the letter

        /// <summary>
        /// Puts the picture into the letter at the symbol being filled (RTF templates).
        /// </summary>
        public void IncludeImage(Image image)
        {
            using (var stream = new MemoryStream())
            {
                image.Save(stream, ImageFormat.Png);
                var hex = BitConverter.ToString(stream.ToArray()).Replace("-", string.Empty).ToLower();
                // Twips at 96 dpi: 15 per pixel.
                IncludeRawRtf(string.Format(@"{{\pict\pngblip\picw{0}\pich{1}\picwgoal{2}\pichgoal{3} {4}}}",
                    image.Width, image.Height, image.Width * 15, image.Height * 15, hex));
            }
        }

        /// <summary>
        /// Puts the content of an RTF document (e.g. a note) into the letter at the symbol being
        /// filled; its header (fonts, colours, styles) is left out.
        /// </summary>
        public void IncludeRTF(string rtf)
        {
            IncludeRawRtf(RtfInhalt(rtf));
        }

        private void IncludeRawRtf(string rtf)
        {
            if (parser is RTFParser rtfParser)
            {
                rtfParser.InsertRtf(rtf);
            }
            else
            {
                Protokoll("Bilder und RTF-Bausteine lassen sich nur in RTF-Vorlagen einfügen.");
            }
        }

        internal static string RtfInhalt(string rtf)
        {
            var inhalt = rtf.Trim();
            if (!inhalt.StartsWith("{\\rtf"))
            {
                return inhalt;
            }
            inhalt = inhalt.Substring(1, inhalt.Length - 2);
            inhalt = Regex.Replace(inhalt, @"^\s*\\rtf\d*", string.Empty);
            foreach (var tabelle in new[] { @"{\fonttbl", @"{\colortbl", @"{\stylesheet", @"{\*" })
            {
                int start;
                while ((start = inhalt.IndexOf(tabelle, StringComparison.Ordinal)) >= 0)
                {
                    inhalt = inhalt.Remove(start, GruppenLänge(inhalt, start));
                }
            }
            return inhalt;
        }

        /// <summary>
        /// The length of the group that opens at start, up to its closing brace.
        /// </summary>
        private static int GruppenLänge(string rtf, int start)
        {
            int tiefe = 0;
            for (int i = start; i < rtf.Length; i++)
            {
                if (rtf[i] == '\\')
                {
                    i++;
                }
                else if (rtf[i] == '{')
                {
                    tiefe++;
                }
                else if (rtf[i] == '}' && --tiefe == 0)
                {
                    return i - start + 1;
                }
            }
            return rtf.Length - start;
        }

        #endregion

        #region Messages

        /// <summary>
        /// A note of a template (e.g. an unknown variable); shown to the user and kept in the
        /// window's list.
        /// </summary>
        public void Hinweis(string text)
        {
            Protokoll(text);
            MessageBox.Show(Visible ? this : Owner, text, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ZeigeFehler(Exception ex)
        {
            LogWriter.Debug(Logger, this, (string)null, ex);
            Protokoll(ex.Message);
            MessageBox.Show(Visible ? this : Owner, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void Protokoll(string text)
        {
            listBoxProtokoll.Items.Add(text);
            listBoxProtokoll.TopIndex = listBoxProtokoll.Items.Count - 1;
            if (Visible)
            {
                listBoxProtokoll.Update();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (var objekt in eigeneObjekte)
                {
                    objekt.Dispose();
                }
                eigeneObjekte.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A further letter requested by a template (\folgejob): template, address, order and the
        /// document option of the command.
        /// </summary>
        public class FolgeJob
        {
            public string filename;
            public int adressid;
            public int auftragid;
            public object doku;
        }

        /// <summary>
        /// Resolves the commands that are neither symbol, macro nor table command from a table of
        /// values, such as the variables of an invoice.
        /// </summary>
        public class SchriftCommandHandler : CommandHandler
        {
            /// <summary>
            /// Values by command name in lower case; null for none.
            /// </summary>
            public Hashtable Commands { get; set; }

            public override string Process(string command, string parameter)
            {
                return Commands?[command]?.ToString();
            }
        }
    }
}
