/*
 * Finds every concrete type in two assemblies whose own InitializeComponent constructs a
 * ComponentResourceManager, by scanning that method's IL. It then constructs each found type and
 * disposes it, collecting any exception as a failure. Types named in the database and not-opened
 * sets are skipped. Types with constructor parameters are opened through the delegates in
 * WithArguments. One run reports every failing form together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// Every form and control whose designer code reads its layout and texts through a
    /// ComponentResourceManager opens: InitializeComponent finds each entry that it reads, of the
    /// type that it casts it to.
    /// </summary>
    public class FormResourcesTests
    {
        // the assemblies whose forms are opened: 006's and the program's
        private static readonly Assembly[] Assemblies =
        {
            typeof(VELVORA.Core.Forms.VELVORAForm).Assembly,
            typeof(VELVORA.GEObüro.Windows.Forms.ProgressBox).Assembly,
        };

        // forms whose constructors take arguments, opened with plain ones
        private static readonly Dictionary<Type, Func<object>> WithArguments = new Dictionary<Type, Func<object>>
        {
            [typeof(VELVORA.Core.Forms.XtraControlBox<>)] = () => new VELVORA.Core.Forms.XtraControlBox<string>("Text", new VELVORA.Core.Forms.TextEditProvider(), false),
            [typeof(VELVORA.GEObüro.Windows.Forms.ProgressBox)] = () => new VELVORA.GEObüro.Windows.Forms.ProgressBox(10),
            [typeof(VELVORA.GEObüro.Windows.Forms.FormObjektAuswahl)] = () => new VELVORA.GEObüro.Windows.Forms.FormObjektAuswahl("Adresse"),
            [typeof(VELVORA.GEObüro.Windows.Forms.AutomatischeNebenkostenErfassungsForm)] = () => new VELVORA.GEObüro.Windows.Forms.AutomatischeNebenkostenErfassungsForm(
                new VELVORA.GEObüro.Controller.AutoNebenkostenErfassungsController(DateTime.Today, 1, 1, 1, "")),
            [typeof(VELVORA.GEObüro.WizardAuftragsübersicht.Forms.AuftragsübersichtWizardForm)] = () => new VELVORA.GEObüro.WizardAuftragsübersicht.Forms.AuftragsübersichtWizardForm(
                new VELVORA.GEObüro.WizardAuftragsübersicht.AuftragsübersichtWizardFormViewModel(null)),
            [typeof(VELVORA.GEObüro.Windows.Forms.AuftragNeu)] = () => new VELVORA.GEObüro.Windows.Forms.AuftragNeu(new Autofac.ContainerBuilder().Build()),
        };

        // forms whose constructors need the database: they are not opened here
        private static readonly HashSet<string> NeedDatabase = new HashSet<string>(new[]
        {
            // the program's settings (GEObüroMain.GBEinstellungen), read from the database: without it the load shows an error box
            In("VELVORA.GEObüro.Abrechnungsmodule.Base", "AbrechnungsartHtmlEditControl", "AbrechnungsartenListe",
                "MitarbeitergruppenListe"),
            In("VELVORA.GEObüro.Abrechnungsmodule.Forms", "AbrechnungsartDetailControl", "AbrechnungsartDetailForm",
                "RechnungsdatenGridControlContainer"),
            In("VELVORA.GEObüro.Abrechnungsmodule.Standard", "MitarbeitergruppenZeitListe",
                "MitarbeitergruppenZeitabrechnungControl", "NebenkostenControl", "VorschussAbschlagControl", "ZeitabrechnungControl"),
            In("VELVORA.GEObüro.Auftragsboard.Forms", "AuftragsboardControl"),
            In("VELVORA.GEObüro.Gemarkungen.Forms", "GemarkungsExplorer"),
            In("VELVORA.GEObüro.Stundennachweis.Forms", "StundennachweisControl"),
            In("VELVORA.GEObüro.Windows.Forms", "AbrechnungsmodulExportForm", "AbschnittKopierenForm", "AuftragKopierenForm",
                "BuchungsForm", "FormAbfragen", "FormKoordinatentransformation", "FormSuchObjekte", "FormWortIndex",
                "FormatConflictForm", "GBDatenpflege", "GBdbImport", "KalenderForm", "RessourceSelectorForm",
                "TagezeilenAuswahlForm"),
            In("VELVORA.GEObüro.Windows.Forms.Controls", "AufteilungsControl", "AuftragNeuAdressen", "AuftragNeuAuftrag",
                "BasisListeSelector", "FormExpressSchriftverkehr", "GBAbrechnungsmodule", "GBAdressDubletten",
                "GBAdressSchriftverkehr", "GBAdressViewer", "GBAdresse", "GBAktenbegleitblatt", "GBAktenfinder", "GBArtikelstamm",
                "GBAufgabenListe", "GBAuftrag", "GBAuftragsart", "GBAuftragsbestand_old", "GBAuftragslistenberichte",
                "GBAuftragsübersicht", "GBAußendiensttage", "GBBasisListe", "GBBenutzereinstellungenControl", "GBBuchungen",
                "GBDeletableObjektListe", "GBDruckart", "GBEingangsrechnung", "GBFälligkeitsliste", "GBGemarkung", "GBHonorartafel",
                "GBJahresendstatistik", "GBKontoauszüge", "GBManagementCockpit", "GBRechnungsbuch", "GBSQLBuilder", "GBSaldenprüfung",
                "GBSerienbriefe", "GBSortableListbox", "GBStornierung", "GBStundenliste", "GBStundenübersicht", "GBSuche",
                "GBTagebuch", "GBTagebuchübersicht", "GBTagebücherLöschen", "GBTagegeldbescheinigung", "GBTelefonbuch",
                "GBTermingruppe", "GBTrupp", "GBUniversal", "GBVisualisieren", "GBVorschuss", "PlanungTreeControl",
                "ProgressBarControl", "SchriftverkehrsControl", "SelectableTree", "SpezielleAufteilungControl", "TagezeileListe",
                "VorlageSchriftverkehrsControl", "WMSControl", "WizardStep"),
            In("VELVORA.Terminkalender.Controls", "RessourceSelector"),
            // the data directory and its UDL file, which name the database
            In("VELVORA.GEObüro.GeoMap", "GeoMapDetailControl"),
            In("VELVORA.GEObüro.Windows.Forms.Controls", "GBAdressSelektor"),
            // the licence manager (GBDB.LizenzManager), which the start sets from the database
            In("VELVORA.GEObüro.Windows.Forms", "AboutForm", "FormDetail", "GEObüroMain"),
            // their arguments are controllers, repositories, connectors or view models on the database
            In("VELVORA.GEObüro.DatabaseDocumentExport", "DatabaseDocumentExportForm"),
            In("VELVORA.GEObüro.Gemarkungen.Forms", "GemarkungNewForm"),
            In("VELVORA.GEObüro.Windows.Forms", "AbrechnungsmodulDruckenForm", "FormDelete", "FormMerge"),
            In("VELVORA.GEObüro.Windows.Forms.Controls", "AbrechnungsmodulExport", "GBBenutzereinstellungen"),
        }.SelectMany(names => names));

        // forms that do not open under Mono or not yet in this build: not opened here
        private static readonly HashSet<string> NotOpenedHere = new HashSet<string>(new[]
        {
            // Windows-only calls in the constructor: user32's RegisterWindowMessage (GBVorgang), WPF's WeakEventManager
            // (the Überweisungen), uxtheme (FormFilter's grid style), the shell's file-type icon (DokumentBearbeitungsEndeForm)
            In("VELVORA.GEObüro.Dokumente.Forms", "DokumentBearbeitungsEndeForm"),
            In("VELVORA.GEObüro.Windows.Forms.Controls", "GBVorgang", "GBÜberweisungen", "GBÜberweisungsliste"),
            In("VELVORA.GEObüro.Windows.Forms", "FormFilter"),
        }.SelectMany(names => names));

        /// <summary>
        /// Builds full type names to compare with Type.FullName; the sets flatten these sequences
        /// with SelectMany.
        /// </summary>
        private static IEnumerable<string> In(string nameSpace, params string[] names) => names.Select(name => nameSpace + "." + name);

        [Fact]
        public void EveryFormThatReadsResourcesOpens()
        {
            // GetTypes returns generic type definitions, so XtraControlBox<> is matched through
            // its WithArguments key.
            var forms = Assemblies.SelectMany(a => a.GetTypes()).Where(ReadsResources).ToList();
            var failures = new List<string>();
            // Exclusion is by FullName, so a renamed or moved form must also be renamed in the
            // sets.
            foreach (var type in forms.Where(t => !NeedDatabase.Contains(t.FullName) && !NotOpenedHere.Contains(t.FullName)))
            {
                // WithArguments is checked first. Otherwise, a generic definition, or a type with
                // no parameterless constructor (public or not), gets null. Any other type is
                // created through Activator with nonPublic set.
                Func<object> open = WithArguments.TryGetValue(type, out var withArguments) ? withArguments
                    : type.IsGenericTypeDefinition || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null
                    : () => Activator.CreateInstance(type, nonPublic: true);
                // A form that reads resources but cannot be opened counts as a failure, not a
                // skip. A new form like this must be added to WithArguments or NeedDatabase.
                if (open == null)
                {
                    failures.Add(type.FullName + ": no constructor without parameters; open it with arguments or name it among the forms that need the database");
                    continue;
                }
                // Disposing releases each form's handles before the next one opens.
                try
                {
                    (open() as IDisposable)?.Dispose();
                }
                catch (Exception e)
                {
                    // Activator wraps a constructor's exception in TargetInvocationException, so
                    // the inner exception is reported. The WithArguments delegates call
                    // constructors directly, so their exceptions arrive unwrapped.
                    failures.Add(type.FullName + ": " + ((e as TargetInvocationException)?.InnerException ?? e));
                }
            }

            // Guards against a scan that finds nothing, which would let the failures check pass on
            // an empty list.
            Assert.NotEmpty(forms);
            Assert.Empty(failures);
        }

        /// <summary>Whether the type's own InitializeComponent creates a ComponentResourceManager.</summary>
        private static bool ReadsResources(Type type)
        {
            // Abstract types cannot be constructed.
            if (type.IsAbstract)
                return false;
            // DeclaredOnly counts only the type's own designer code, not an inherited
            // InitializeComponent. Type.EmptyTypes picks the parameterless overload.
            var init = type.GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            // Null when there is no such method or it has no IL body.
            var il = init?.GetMethodBody()?.GetILAsByteArray();
            if (il == null)
                return false;
            // The bound keeps the four token bytes after i inside the array. For a 10-byte body,
            // the last i tried is 5, which reads bytes 6 to 9.
            for (var i = 0; i + 4 < il.Length; i++)
            {
                // Every byte is tried, not only instruction starts, so an operand byte that equals
                // this value is tried as well.
                if (il[i] != 0x73) // newobj
                    continue;
                try
                {
                    // The four bytes after newobj form the constructor's metadata token. The
                    // resolved method's declaring type is compared with ComponentResourceManager.
                    if (type.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1))?.DeclaringType == typeof(ComponentResourceManager))
                        return true;
                }
                catch (ArgumentException)
                {
                    // the byte was an operand, not the opcode
                }
            }
            // No construction of ComponentResourceManager was found.
            return false;
        }
    }
}
