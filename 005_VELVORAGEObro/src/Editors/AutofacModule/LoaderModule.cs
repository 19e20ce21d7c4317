/*
 * Registers named lookup loaders, query builders and image providers in an Autofac container so
 * editors can resolve them by a string key. Enum and dictionary loaders supply fixed value lists,
 * and the rest load rows through a DataTableModel. Some loaders subscribe to their model's Loaded
 * event so the table is reshaped after each load. For "GBAuftrag#Projekt", the handler calls the
 * private helpers in order: relax constraints, collect distinct projects, build one row per
 * project, then reinsert so those rows precede the loaded rows.
 */
using Autofac;
using Autofac.Builder;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using static VELVORA.GEObüro.Data.Terminart;
using VELVORA.GEObüro.Drucken.Forms;
using VELVORA.GEObüro.Firmen.Forms;
using VELVORA.GEObüro.Forms.Editors.Loaders;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using VELVORA.GEObüro.Windows.Forms;
using s2industries.ZUGFeRD;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace VELVORA.GEObüro.Editors.AutofacModule
{
    public class LoaderModule : Module
    {
        /// <summary>
        /// Each editor key maps to exactly one setup. Several keys are registered twice, once with
        /// and once without the "GB" prefix, so either spelling resolves the same configuration.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Named registrations are only reachable through ResolveNamed with this exact key, so
            // renaming a string breaks lookup at run time, not at compile time.
            builder.RegisterType<TapiLookUpLoader>().Named<IRepositoryItemLoader>("GBTapiAddress");
            builder.RegisterType<AuftragsübersichtAnsichtLookUpLoader>().Named<IRepositoryItemLoader>("GBAuftragsübersichtAnsicht");
            builder.RegisterType<RtfFilelistModel>();
            // The parameter is matched by constructor parameter name, so renaming "directories" in
            // VorlagenLookUpLoader silently drops this value; the same type gets a different
            // directory string per key.
            builder.RegisterType<VorlagenLookUpLoader>().WithParameter((p, c) => p.Name == "directories", (p, c) => ".;Adressen\\").Named<IRepositoryItemLoader>("GBVorlage");
            builder.RegisterType<VorlagenLookUpLoader>().WithParameter((p, c) => p.Name == "directories", (p, c) => "Grenztermine\\").Named<IRepositoryItemLoader>("GBGrenzterminVorlagen");

            // Resolving this throws unless an ILoaderQuery is registered under the name "GBFirma";
            // the lambda's parameters p are not passed on.
            builder.Register((c, p) => new FilteredQueryBuilder(c.ResolveNamed<ILoaderQuery>("GBFirma"))).Named<FilteredQueryBuilder>("GBFirma");
            builder.RegisterType<LagerortFilteredQueryBuilder>().Named<FilteredQueryBuilder>("GBLagerort");
            // AsSelf keeps the concrete type resolvable; the unnamed
            // Resolve<FilteredQueryBuilder>(p) calls for "GBArtikelstamm" and "GBDokument" depend
            // on it.
            builder.RegisterType<FilteredQueryBuilder>().As<IQueryBuilder>().AsSelf();

            builder.RegisterType<DataTableModel>().AsSelf();
            // OnActivated attaches the handler to each new instance's model, so the projects are
            // rebuilt after every Loaded event of that instance.
            builder.RegisterType<DefaultLookUpEditLoader>().Named<IRepositoryItemLoader>("GBAuftrag#Projekt").OnActivated(c => c.Instance.Model.Loaded += (sender, e) =>
            {
                var table = c.Instance.Table;
                // Project rows fill only five columns, so nullability and constraints must be
                // lifted before they are added.
                RelaxConstraints(table);
                var projekts = CollectProjekte(table);
                var projektRows = CreateProjektRows(table, projekts);
                InsertProjektRows(table, projektRows);
            });
            builder.RegisterType<DefaultLookUpEditLoader>().Named<IRepositoryItemLoader>("GBAuftrag");
            builder.RegisterType<DefaultLookUpEditLoader>().Named<IRepositoryItemLoader>("GBAdresse");
            // One registration answers to two names; both resolve to a new DefaultLookUpEditLoader
            // each time.
            builder.RegisterType<DefaultLookUpEditLoader>().Named<IRepositoryItemLoader>("GBRechnungsmodul").Named<IRepositoryItemLoader>("ModuleOhneLeistungsverzeichnisse");
            builder.RegisterType<FirmaLoader>().Named<IRepositoryItemLoader>("GBFirma");

            // Without a lifetime setting each resolve builds a new loader over the enum's members.
            builder.Register(c => new EnumLookUpLoader(typeof(QuantityCodes))).Named<IRepositoryItemLoader>("GBUnitCode");
            builder.Register(c => new EnumLookUpLoader(typeof(KontoTyp))).Named<IRepositoryItemLoader>("GBKontotyp");
            builder.Register(c => new EnumLookUpLoader(typeof(Umsatzsteuer))).Named<IRepositoryItemLoader>("GBUmsatzsteuer");
            builder.Register(c => new EnumLookUpLoader(typeof(Buchungsart))).Named<IRepositoryItemLoader>("GBBuchungsartEnum");
            builder.Register(c => new EnumLookUpLoader(typeof(Fahrzeugart))).Named<IRepositoryItemLoader>("GBFahrzeugart");
            builder.Register(c => new EnumLookUpLoader(typeof(GrenzterminPerson))).Named<IRepositoryItemLoader>("GBGrenzterminPerson");
            builder.Register(c => new UmsatzsteuerLoader()).Named<IRepositoryItemLoader>("GBUmsatzsteuerEinstellungen").Named<IRepositoryItemLoader>("UmsatzsteuerEinstellungen");
            builder.Register(c => new EnumLookUpLoader(typeof(VorgangsStatus))).Named<IRepositoryItemLoader>("GBVorgangsStatus").Named<IRepositoryItemLoader>("VorgangsStatus");
            builder.Register(c => new EnumLookUpLoader(typeof(global::VELVORA.Zeiterfassung.STATUS))).Named<IRepositoryItemLoader>("GBZeiterfassungStatus").Named<IRepositoryItemLoader>("ZeiterfassungStatus");
            builder.Register(c => new EnumLookUpLoader(typeof(TerminartTyp))).Named<IRepositoryItemLoader>("GBTerminarttyp").Named<IRepositoryItemLoader>("Terminarttyp");
            builder.Register(c => new AppointmentStatusLoader()).Named<IRepositoryItemLoader>("GBAppointmentStatus").Named<IRepositoryItemLoader>("AppointmentStatus");
            // Keys are the display texts and values the stored enum values; nameof keeps the texts
            // in step with member names.
            builder.Register((c) => new DictionaryLoader(new Dictionary<string, object>
            {
                [nameof(DruckStatus.Bereit)] = DruckStatus.Bereit,
                [nameof(DruckStatus.Erledigt)] = DruckStatus.Erledigt,
                [nameof(DruckStatus.Zurückgestellt)] = DruckStatus.Zurückgestellt,
            })).Named<IRepositoryItemLoader>("GBDruckStatus").Named<IRepositoryItemLoader>("DruckStatus");
            builder.Register((c) => new DictionaryLoader(new Dictionary<string, object>
            {
                [nameof(GrenztermineStatus.Geplant)] = GrenztermineStatus.Geplant,
                [nameof(GrenztermineStatus.Geladen)] = GrenztermineStatus.Geladen,
                [nameof(GrenztermineStatus.Heute)] = GrenztermineStatus.Heute,
                [nameof(GrenztermineStatus.Wartet)] = GrenztermineStatus.Wartet,
                [nameof(GrenztermineStatus.Abgeschlossen)] = GrenztermineStatus.Abgeschlossen,
            })).Named<IRepositoryItemLoader>("GBGrenztermineStatus").Named<IRepositoryItemLoader>("GrenztermineStatus");
            builder.Register((c) => new DictionaryLoader(new Dictionary<string, object>
            {
                [nameof(GrenztermineBeteiligteStatus.Wartet)] = GrenztermineBeteiligteStatus.Wartet,
                [nameof(GrenztermineBeteiligteStatus.Geschlossen)] = GrenztermineBeteiligteStatus.Geschlossen,
                [nameof(GrenztermineBeteiligteStatus.Überschritten)] = GrenztermineBeteiligteStatus.Überschritten,
                [nameof(GrenztermineBeteiligteStatus.Einfach)] = GrenztermineBeteiligteStatus.Einfach,
                [nameof(GrenztermineBeteiligteStatus.Geplant)] = GrenztermineBeteiligteStatus.Geplant
            })).Named<IRepositoryItemLoader>("GBGrenztermineBeteiligteStatus").Named<IRepositoryItemLoader>("GrenztermineBeteiligteStatus");
            // Here the display text is a description and the stored value is a short booking code
            // string, e.g. "Mahngebühren" stores "MAHN".
            builder.Register((c) => new DictionaryLoader(new Dictionary<string, object>
            {
                ["Erlös (UmsatzSteuerPflichtig)"] = "ERL",
                ["Erlös (UmsatzSteuerFrei)"] = "ERLF",
                ["Auslagen (UmsatzSteuerPflichtig)"] = "AUSP",
                ["Auslagen (UmsatzSteuerFrei)"] = "AUSF",
                ["Vorschüsse/Abschläge auf Nettoebene angerechnet"] = "VNAN",
                ["Umsatzsteuer"] = "UST",
                ["Nachforderung der Umsatzsteuer für Vorschüsse/Abschläge"] = "NUST",
                ["Umsatzsteuer aus angerechneten Vorschüssen/Abschlägen"] = "VUST",
                ["Vorschüsse/Abschläge"] = "VAN",
                ["Mahngebühren"] = "MAHN",
            })).Named<IRepositoryItemLoader>("GBBuchungstyp").Named<IRepositoryItemLoader>("Buchungstyp");
            builder.Register(c => new EnumLookUpLoader(typeof(ANREDE))).Named<IRepositoryItemLoader>("GBPAnrede").Named<IRepositoryItemLoader>("PAnrede");

            // SingleInstance makes one provider shared by every editor for the container's
            // lifetime.
            builder.RegisterType<DokumentImageProvider>().Named<IImageProvider>("GBDokument").SingleInstance();
            builder.RegisterType<DruckStatusImageProvider>().Named<IImageProvider>("GBDruckStatus").SingleInstance();
            builder.RegisterType<VorgangsStatusImageProvider>().Named<IImageProvider>("GBVorgangsStatus").SingleInstance();
            builder.RegisterType<ZeiterfassungStatusImageProvider>().Named<IImageProvider>("GBZeiterfassungStatus").SingleInstance();
            builder.RegisterType<GrenztermineStatusImageProvider>().Named<IImageProvider>("GBGrenztermineStatus").SingleInstance();
            builder.RegisterType<GrenztermineBeteiligteStatusImageProvider>().Named<IImageProvider>("GBGrenztermineBeteiligteStatus").SingleInstance();
            // Not a single instance, and the lambda runs at each resolve, so a changed
            // ArtikelIconsAnzeigen setting takes effect for the next loader created.
            builder.RegisterType<ArtikelstammImageProvider>().WithParameter((p, c) => p.Name == "iconsAnzeigen", (p, c) => GEObüroMain.GBEinstellungen.ArtikelIconsAnzeigen).Named<IImageProvider>("GBArtikelstamm");

            // The caller's parameters p are forwarded to the query builder, so the resolving
            // editor configures the query; each resolve gets its own DataTableModel.
            builder.Register((c, p) => new ImageRepositoryItemLoader(
                new DataTableModel(c.Resolve<IDbConnector>(), c.Resolve<FilteredQueryBuilder>(p)),
                c.ResolveNamed<IImageProvider>("GBArtikelstamm")))
                .Named<IRepositoryItemLoader>("GBArtikelstamm");

            // Uses the named Lagerort builder instead of the plain FilteredQueryBuilder, again
            // forwarding p.
            builder.Register((c, p) => new LookUpEditLoader(new DataTableModel(c.Resolve<IDbConnector>(), c.ResolveNamed<FilteredQueryBuilder>("GBLagerort", p)))).Named<IRepositoryItemLoader>("GBLagerort");


            builder.Register((c, p) => new ImageRepositoryItemLoader(
                new DataTableModel(c.Resolve<IDbConnector>(), c.Resolve<FilteredQueryBuilder>(p)),
                c.ResolveNamed<IImageProvider>("GBDokument")))
                .Named<IRepositoryItemLoader>("GBDokument");

            // Passes the editor key itself as the "editorName" constructor argument.
            builder.RegisterType<DefaultLookUpEditLoader>().WithParameter("editorName", "GBAbschlagskonto").Named<IRepositoryItemLoader>("GBAbschlagskonto");
            builder.RegisterType<DefaultLookUpEditLoader>().As<IRepositoryItemLoader>().Named<IRepositoryItemLoader>("GBArtikelLabel").OnActivated(c => c.Instance.Model.Loaded += (_, __) =>
            {
                // Without AllowDBNull the insert of a row with a null ID would be rejected.
                c.Instance.Table.Columns["ID"].AllowDBNull = true;
                var row = c.Instance.Table.NewRow();
                row["Name"] = "<Standard>";
                row["ID"] = DBNull.Value;
                // Index 0 puts "<Standard>" first in the list after each load.
                c.Instance.Table.Rows.InsertAt(row, 0);
            });
            // A primary key on ID lets the table find rows by ID; loading duplicate IDs would make
            // this assignment fail.
            builder.RegisterType<DefaultLookUpEditLoader>().As<IRepositoryItemLoader>().Named<IRepositoryItemLoader>("GBGemarkung").OnActivated(c => c.Instance.Model.Loaded += (_, __) =>
                c.Instance.Table.PrimaryKey = new[] { c.Instance.Table.Columns["ID"] });
            // All three of these registrations expose the plain IRepositoryItemLoader service;
            // Autofac returns the last one for an unnamed resolve, so this line must stay after
            // the two above to be the default.
            builder.RegisterType<DefaultLookUpEditLoader>().AsSelf().As<IRepositoryItemLoader>().Keyed<IRepositoryItemLoader>(typeof(IRepositoryItemLoader));
        }

        /// <summary>
        /// Clearing Constraints also removes the primary key, which later lets DataTable.Load
        /// append rows instead of merging them by key.
        /// </summary>
        private static void RelaxConstraints(DataTable dataTable)
        {
            dataTable.Constraints.Clear();
            foreach (DataColumn column in dataTable.Columns)
            {
                column.AllowDBNull = true;
            }
        }
        /// <summary>
        /// Only rows whose Projekt value is a string count, so DBNull is skipped; empty names are
        /// skipped too. The first row of each name supplies the number: rows (A,3), (A,5), (B,7)
        /// give [(3,A), (7,B)].
        /// </summary>
        private static List<(int nr, string projekt)> CollectProjekte(DataTable dataTable)
        {
            var rows = dataTable.Select().Cast<DataRow>().Where(r => r["Projekt"] is string);
            var projekts = new List<(int nr, string projekt)>();
            foreach (var row in rows)
            {
                var name = row["Projekt"].ToString();
                if (!string.IsNullOrEmpty(name) && !projekts.Any(p => p.projekt == name))
                {
                    var nr = Convert.ToInt32(row["#Projekt"]);
                    projekts.Add((nr, name));
                }
            }
            return projekts;
        }
        /// <summary>
        /// Rows come from NewRow, so they carry the table's schema but are not yet part of the
        /// table; project order is kept.
        /// </summary>
        private static IEnumerable<DataRow> CreateProjektRows(DataTable dataTable, List<(int nr, string projekt)> projekts)
        {
            var projektRows = new List<DataRow>();
            foreach (var projekt in projekts)
            {
                projektRows.Add(CreateProjektRow(dataTable, projekt));
            }
            return projektRows;
        }
        /// <summary>
        /// Reorders the table so project rows come first, followed by every original row.
        /// </summary>
        private static void InsertProjektRows(DataTable dataTable, IEnumerable<DataRow> projektRows)
        {
            // BeginLoadData suspends notifications, index upkeep and constraints during the
            // rebuild.
            dataTable.BeginLoadData();
            try
            {
                // The copy holds the original rows before Clear empties the table.
                var tableCopy = dataTable.Copy();
                dataTable.Rows.Clear();
                foreach (var projektRow in projektRows)
                    dataTable.Rows.Add(projektRow);
                using var reader = tableCopy.CreateDataReader();
                // Reading the copy back through a data reader appends the original rows after the
                // project rows.
                dataTable.Load(reader);
            }
            finally
            {
                // Runs even if the rebuild throws, so the table is not left in load mode.
                dataTable.EndLoadData();
            }
        }
        /// <summary>
        /// Builds a synthetic entry; project "Nord" with number 4 gets Name "&lt;Nord&gt;", Projekt
        /// "Nord", #Projekt 4 and Typ "Projekt".
        /// </summary>
        private static DataRow CreateProjektRow(DataTable dataTable, (int nr, string name) projekt)
        {
            var row = dataTable.NewRow();
            // The ID comes from AuftragProjektId.Convert on the project number, not from the
            // database.
            row["ID"] = AuftragProjektId.Convert(projekt.nr);
            row["Name"] = $"<{projekt.name}>";
            row["Projekt"] = projekt.name;
            row["#Projekt"] = projekt.nr;
            row["Typ"] = "Projekt";
            return row;
        }
    }
}
