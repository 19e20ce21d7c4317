/*
 * Registers the lookup-editor configurators (IRepositoryItemConfigurator) and query filters for an
 * Autofac container, mostly under string names. Most configurators are registered in pairs, "X"
 * and "BaseX". Wrapper configurators for images and colors resolve a "Base" name and wrap the
 * inner configurator it returns. Filters such as AdressFilter and AuftragFilter get Func delegates
 * that read static state of GEObüroMain each time they are called, not when they are constructed.
 * The last registration in Load supplies the unnamed, keyed default DefaultLookUpEditConfigurator,
 * and RegisterDefaultConfig, the Kostenstelle registration and the color fallback build on it.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Adresse.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Configurators;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.Rechtegruppe.Enums;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using SqlKata;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VELVORA.GEObüro.Editors.AutofacModule
{
    /// <summary>
    /// Autofac calls Load when the module is passed to ContainerBuilder.RegisterModule. Nothing is
    /// resolved during Load; every lambda below runs later, on each resolve, so the order of
    /// registrations does not matter for dependencies between them.
    /// </summary>
    public class ConfiguratorModule : Autofac.Module
    {
        /// <summary>
        /// Table names that get a color-wrapped configurator in Load. Null means neither those
        /// wrappers nor the "Farben" image provider is registered.
        /// </summary>
        private readonly List<string> farbenTabellenNamen;

        public ConfiguratorModule(IEnumerable<string> farbenTabellenNamen)
        {
            // ToList copies the sequence once, so Load enumerates a fixed list even if the
            // caller's source changes later; a null argument stays null.
            this.farbenTabellenNamen = farbenTabellenNamen?.ToList();
        }

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Resolved by its concrete type only, not by name or interface.
            builder.RegisterType<FirmaFilter>().AsSelf();

            #region Konto
            builder.RegisterType<GBNebenkostenartConfigurator>().Named<IRepositoryItemConfigurator>("GBNebenkostenart");
            // One registration exposed under several names. Autofac's default lifetime creates a
            // new instance on every resolve, so code that changes a resolved instance (as the
            // "#VorOrtTermin" registration below does) affects no other name.
            builder.RegisterType<GBMitarbeiterLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBMitarbeiter").Named<IRepositoryItemConfigurator>("BaseGBMitarbeiter");
            builder.RegisterType<GBAuftragsübersichtAnsichtConfigurator>().Named<IRepositoryItemConfigurator>("GBAuftragsübersichtAnsicht").Named<IRepositoryItemConfigurator>("BaseGBAuftragsübersichtAnsicht");
            // Three names map to the same configurator type, including the "#"-suffixed variant,
            // which needs no separate setup here.
            builder.RegisterType<GBAuftragLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBAuftrag#Projekt").Named<IRepositoryItemConfigurator>("GBAuftrag").Named<IRepositoryItemConfigurator>("BaseGBAuftrag");
            builder.RegisterType<GBAuftragsartConfigurator>().Named<IRepositoryItemConfigurator>("GBAuftragsart").Named<IRepositoryItemConfigurator>("BaseGBAuftragsart");
            builder.RegisterType<GBKraftfahrzeugConfigurator>().Named<IRepositoryItemConfigurator>("GBKraftfahrzeug").Named<IRepositoryItemConfigurator>("BaseKraftfahrzeug");
            builder.RegisterType<GBLagerortConfigurator>().Named<IRepositoryItemConfigurator>("GBLagerort").Named<IRepositoryItemConfigurator>("BaseGBLagerort");
            builder.RegisterType<GBVorgangLookUpEditorConfigurator>().Named<IRepositoryItemConfigurator>("GBVorgang").Named<IRepositoryItemConfigurator>("BaseGBVorgang");
            builder.RegisterType<GBGemarkungLookUpEditorConfigurator>().Named<IRepositoryItemConfigurator>("GBGemarkung").Named<IRepositoryItemConfigurator>("BaseGBGemarkung");
            builder.RegisterType<GBFirmaLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBFirma").Named<IRepositoryItemConfigurator>("BaseGBFirma");
            builder.RegisterType<GBErlöskontoLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBErlöskonto").Named<IRepositoryItemConfigurator>("BaseGBErlöskonto");
            // One configurator type serves both the Konto and the Abschlagskonto names, each with
            // its "Base" counterpart.
            builder.RegisterType<GBKontoConfigurator>()
                .Named<IRepositoryItemConfigurator>("GBKonto").Named<IRepositoryItemConfigurator>("GBAbschlagskonto")
                .Named<IRepositoryItemConfigurator>("BaseGBKonto").Named<IRepositoryItemConfigurator>("BaseGBAbschlagskonto");
            builder.RegisterType<GBBlzLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBBlz");

            // Built by a lambda because the AdressFilter constructor takes delegates. The three
            // services are resolved once per AdressFilter, but the delegates created from them are
            // called later by the filter.
            builder.Register(c =>
            {
                var dbConnector = c.Resolve<IDbConnector>();
                var adressNormalisierer = c.Resolve<IAdressNormalisierer>();
                var mitarbeiterAdressenFilter = c.Resolve<MitarbeiteradressenSperrenFilter>();

                // Wraps the already resolved normalizer in a provider func, because
                // GBAdresse.createAdressJoinKlausel takes a provider rather than an instance.
                Func<string, string> createAdressJoinKlausel = filter => GBAdresse.createAdressJoinKlausel(filter,
                    () => { return adressNormalisierer; });

                // When GEObüroMain.gbform is null, the null-conditional gives null and the
                // delegate returns false.
                Func<bool> showAbgeschlosseneAufträge = () => GEObüroMain.gbform?.ShowAlleAufträge ?? false;
                // Calls GetCondition on each invocation, so the condition follows the filter's
                // current state rather than a value captured here.
                Func<string> getMitarbeiterAdressenFilter = () => mitarbeiterAdressenFilter.GetCondition();

                return new AdressFilter(dbConnector,
                    createAdressJoinKlausel,
                    showAbgeschlosseneAufträge,
                    getMitarbeiterAdressenFilter);
            }).AsSelf();

            // ResolvedParameter matches the constructor parameter by its name "isFilterActive". If
            // that parameter is renamed, this value no longer applies. The delegate rereads
            // meineRechte on every call, so a change of rights takes effect without resolving the
            // filter again.
            builder.RegisterType<MitarbeiteradressenSperrenFilter>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "isFilterActive",
                        (p, c) => new Func<bool>(() => GEObüroMain.meineRechte.Mitarbeiteradressen_sperren)),
                }).AsSelf();
            builder.RegisterType<KontoFilter>().AsSelf();
            builder.RegisterType<RechnungFilter>().AsSelf();

            // Each of the four ResolvedParameters binds one constructor parameter by name to a
            // delegate over the current session state. getAuftragsrecht is bound to the instance
            // method GetCurrentAuftragsrecht, so the filter keeps this module alive.
            builder.RegisterType<AuftragFilter>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "getInTagebuchAuchFremdfirmenAllowed",
                        (p, c) => new Func<bool>(() => GEObüroMain.meineRechte.Tagebuch_auch_Fremdfirma)),
                    new ResolvedParameter(
                        (p, c) => p.Name == "getAuftragsrecht",
                        (p, c) => new Func<Auftragsrecht>(GetCurrentAuftragsrecht)),
                    new ResolvedParameter(
                        (p, c) => p.Name == "getMitarbeiterId",
                        (p, c) => new Func<int>(() => GEObüroMain.MitarbeiterID)),
                    new ResolvedParameter(
                        (p, c) => p.Name == "getAbteilungMitarbeiterId",
                        (p, c) => new Func<string>(() => GEObüroMain.AbteilungsMitarbeiter)),
                }).AsSelf();

            // One configurator type serves every address variant. The "#"-suffixed names and the
            // concatenated names are registered side by side as separate keys.
            builder.RegisterType<GBAdresseLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBAdresse#Schätzung").Named<IRepositoryItemConfigurator>("BaseGBAdresse#Schätzung")
                .Named<IRepositoryItemConfigurator>("GBAdresse#Lieferant").Named<IRepositoryItemConfigurator>("BaseGBAdresse#Lieferant")
                .Named<IRepositoryItemConfigurator>("GBAdresse").Named<IRepositoryItemConfigurator>("BaseGBAdresse")
                .Named<IRepositoryItemConfigurator>("GBAdresse#Gemarkung").Named<IRepositoryItemConfigurator>("BaseGBAdresse#Gemarkung")
                .Named<IRepositoryItemConfigurator>("GBAdresseLieferant").Named<IRepositoryItemConfigurator>("BaseGBAdresseLieferant")
                .Named<IRepositoryItemConfigurator>("GBAdresseGemarkung").Named<IRepositoryItemConfigurator>("BaseGBAdresseGemarkung");

            // ImageConfigurator is registered only under "Base" names. The plain names are the
            // ImageGridLookUpEditConfigurator wrappers below, which resolve these "Base" instances
            // as their inner configurator.
            builder.RegisterType<ImageConfigurator>().Named<IRepositoryItemConfigurator>("BaseGBVorgangsStatus")
                .Named<IRepositoryItemConfigurator>("BaseGBArtikelstamm")
                .Named<IRepositoryItemConfigurator>("BaseGBDokument").Named<IRepositoryItemConfigurator>("BaseGBGrenztermineStatus").Named<IRepositoryItemConfigurator>("BaseGBGrenztermineBeteiligteStatus")
                .Named<IRepositoryItemConfigurator>("BaseGBZeiterfassungStatus");

            // Passes the "Base" configurator and an image provider of the same name into the
            // wrapper. ResolveNamed throws if no IImageProvider is registered under
            // "GBVorgangsStatus". withComboButton and readOnly are not supplied here, so the
            // constructor's own handling of them applies.
            builder.RegisterType<ImageGridLookUpEditConfigurator>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "configurator",
                        (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBVorgangsStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "imageProvider",
                        (p, c) => c.ResolveNamed<IImageProvider>("GBVorgangsStatus")),
                }).Named<IRepositoryItemConfigurator>("GBVorgangsStatus");

            // Unlike the image wrappers, the inner "BaseGBDruckStatus" configurator comes from the
            // EnumLookUpEditConfigurator registration further down, not from ImageConfigurator.
            builder.RegisterType<DruckStatusGridLookUpEditConfigurator>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "configurator",
                        (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBDruckStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "imageProvider",
                        (p, c) => c.ResolveNamed<IImageProvider>("GBDruckStatus")),
                }).Named<IRepositoryItemConfigurator>("GBDruckStatus");

            // Same wrapper type as VorgangsStatus, but it explicitly passes withComboButton false
            // and readOnly true. The same pair is repeated for Beteiligte status and Dokument.
            builder.RegisterType<ImageGridLookUpEditConfigurator>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "configurator",
                        (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBGrenztermineStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "imageProvider",
                        (p, c) => c.ResolveNamed<IImageProvider>("GBGrenztermineStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "withComboButton",
                        (p, c) => false),
                     new ResolvedParameter(
                        (p, c) => p.Name == "readOnly",
                        (p, c) => true),

                }).Named<IRepositoryItemConfigurator>("GBGrenztermineStatus");

            // Mirrors the GrenztermineStatus registration, with its own "Base" configurator and
            // its own image provider name.
            builder.RegisterType<ImageGridLookUpEditConfigurator>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "configurator",
                        (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBGrenztermineBeteiligteStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "imageProvider",
                        (p, c) => c.ResolveNamed<IImageProvider>("GBGrenztermineBeteiligteStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "withComboButton",
                        (p, c) => false),
                     new ResolvedParameter(
                        (p, c) => p.Name == "readOnly",
                        (p, c) => true),

                }).Named<IRepositoryItemConfigurator>("GBGrenztermineBeteiligteStatus");


            // Leaves withComboButton and readOnly unset, like the VorgangsStatus wrapper.
            builder.RegisterType<ImageGridLookUpEditConfigurator>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "configurator",
                        (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBArtikelstamm")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "imageProvider",
                        (p, c) => c.ResolveNamed<IImageProvider>("GBArtikelstamm")),
                }).Named<IRepositoryItemConfigurator>("GBArtikelstamm");

            // Read-only wrapper without the combo button, built from the "BaseGBDokument" image
            // configurator.
            builder.RegisterType<ImageGridLookUpEditConfigurator>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "configurator",
                        (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBDokument")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "imageProvider",
                        (p, c) => c.ResolveNamed<IImageProvider>("GBDokument")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "withComboButton",
                        (p, c) => false),
                     new ResolvedParameter(
                        (p, c) => p.Name == "readOnly",
                        (p, c) => true),
                }).Named<IRepositoryItemConfigurator>("GBDokument");

            // The only image wrapper that explicitly passes the opposite pair: withComboButton
            // true and readOnly false.
            builder.RegisterType<ImageGridLookUpEditConfigurator>().WithParameters(
                new[]
                {
                    new ResolvedParameter(
                        (p, c) => p.Name == "configurator",
                        (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBZeiterfassungStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "imageProvider",
                        (p, c) => c.ResolveNamed<IImageProvider>("GBZeiterfassungStatus")),
                    new ResolvedParameter(
                        (p, c) => p.Name == "withComboButton",
                        (p, c) => true),
                    new ResolvedParameter(
                        (p, c) => p.Name == "readOnly",
                        (p, c) => false),
                }).Named<IRepositoryItemConfigurator>("GBZeiterfassungStatus");
            #endregion

            #region Rechnung
            // Registered by type, so FindFilter is whatever the constructor leaves. The fallback
            // at the end of Load instead assigns the resolved IFindFilter.
            builder.RegisterType<DefaultLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBRechnungsmodul").Named<IRepositoryItemConfigurator>("ModuleOhneLeistungsverzeichnisse");
            // The same type is registered again below under other names; each registration keeps
            // its own set of names.
            builder.RegisterType<GBRechnungsdatenLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBRechnungsdatenArtikelstamm").Named<IRepositoryItemConfigurator>("BaseGBRechnungsdatenArtikelstamm");
            builder.RegisterType<GBRechnungConfigurator>().Named<IRepositoryItemConfigurator>("GBRechnung");
            builder.RegisterType<GBAngebotConfigurator>().Named<IRepositoryItemConfigurator>("GBAngebot");
            builder.RegisterType<GBRechnungsdatenLookUpEditConfigurator>()
                .Named<IRepositoryItemConfigurator>("GBRechnungsdaten").Named<IRepositoryItemConfigurator>("BaseGBRechnungsdaten").Named<IRepositoryItemConfigurator>("BaseGBModuleOhneLeistungsverzeichnisse");
            #endregion

            #region Vorgang
            // OnActivated runs after each new instance is constructed. It sets a raw SQL WHERE
            // fragment as the find filter and hides the column that fragment tests, so the user
            // never sees the filter column.
            builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf => 
            {
                conf.Instance.FindFilter = new WhereFilter("ausblenden=0");
                conf.Instance.HiddenFields.Add("AUSBLENDEN");
            }).Named<IRepositoryItemConfigurator>("GBProjekt").Named<IRepositoryItemConfigurator>("BaseGBProjekt");

            builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                // Example: ID 1 passes, IDs 2 to 9 are excluded, and ID 10 or higher passes while
                // gesperrt is 0.
                conf.Instance.FindFilter = new WhereFilter("(ID=1 OR ID>=10) AND gesperrt=0");
                conf.Instance.HiddenFields.Add("GESPERRT");
            }).Named<IRepositoryItemConfigurator>("GBVorgangsart").Named<IRepositoryItemConfigurator>("BaseGBVorgangsart");

            // The "#Full" variant drops the ID range and keeps only the gesperrt test. Reiseart
            // and Instrument share this configuration.
            builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                conf.Instance.FindFilter = new WhereFilter("gesperrt=0");
                conf.Instance.HiddenFields.Add("GESPERRT");
            }).Named<IRepositoryItemConfigurator>("GBVorgangsart#Full").Named<IRepositoryItemConfigurator>("BaseGBVorgangsart#Full")
            .Named<IRepositoryItemConfigurator>("GBReiseart").Named<IRepositoryItemConfigurator>("GBInstrument");

            // Both tested columns are hidden, since each appears in the WHERE fragment.
            builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                conf.Instance.FindFilter = new WhereFilter("VorOrtTermin=1 AND gesperrt=0");
                conf.Instance.HiddenFields.AddRange(new List<string> { "GESPERRT", "VORORTTERMIN" });
            }).Named<IRepositoryItemConfigurator>("GBVorgangsart#Grenztermine").Named<IRepositoryItemConfigurator>("BaseGBVorgangsart#Grenztermine");
            builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                // Only IDs 6 to 9 pass, and only while gesperrt is 0.
                conf.Instance.FindFilter = new WhereFilter("ID > 5 AND ID < 10 AND gesperrt=0");
                conf.Instance.HiddenFields.Add("GESPERRT");
            }).Named<IRepositoryItemConfigurator>("GBMahnungen").Named<IRepositoryItemConfigurator>("BaseGBMahnungen");
            builder.RegisterType<GBDienstreiseLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBDienstreise").Named<IRepositoryItemConfigurator>("BaseGBDienstreise");

            // One enum configurator type serves many names. "BaseGBDruckStatus" has no plain
            // counterpart here because the plain name is the DruckStatus wrapper above.
            builder.RegisterType<EnumLookUpEditConfigurator>()
                .Named<IRepositoryItemConfigurator>("GBUnitCode").Named<IRepositoryItemConfigurator>("BaseGBUnitCode")
                .Named<IRepositoryItemConfigurator>("GBBuchungstyp").Named<IRepositoryItemConfigurator>("BaseGBBuchungstyp")
                .Named<IRepositoryItemConfigurator>("GBUmsatzsteuer").Named<IRepositoryItemConfigurator>("BaseGBUmsatzsteuer")
                .Named<IRepositoryItemConfigurator>("GBBuchungsartEnum").Named<IRepositoryItemConfigurator>("BaseGBBuchungsartEnum")
                .Named<IRepositoryItemConfigurator>("GBPAnrede").Named<IRepositoryItemConfigurator>("BaseGBPAnrede")
                .Named<IRepositoryItemConfigurator>("GBTerminarttyp").Named<IRepositoryItemConfigurator>("BaseTerminarttyp")
                .Named<IRepositoryItemConfigurator>("GBAppointmentStatus").Named<IRepositoryItemConfigurator>("BaseAppointmentStatus")
                .Named<IRepositoryItemConfigurator>("BaseGBDruckStatus");

            builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                 // Example: ID 10 passes, ID 256 is excluded, and IDs below 10 are excluded.
                 conf.Instance.FindFilter = new WhereFilter("id >= 10 AND ID <> 256 AND gesperrt=0");
                 conf.Instance.HiddenFields.Add("GESPERRT");
            }).Named<IRepositoryItemConfigurator>("GBVorgangsart#Folgevorgang").Named<IRepositoryItemConfigurator>("BaseGBVorgangsart#Folgevorgang");
            // Constructed by hand so that AktiveBenutzerFilter is set before the configurator is
            // returned.
            builder.Register(c =>
            {
                GBBenutzerLookUpEditConfigurator configurator = new GBBenutzerLookUpEditConfigurator();
                configurator.FindFilter = new AktiveBenutzerFilter();
                return configurator;
            }).Named<IRepositoryItemConfigurator>("GBBenutzer").Named<IRepositoryItemConfigurator>("BaseGBBenutzer");

            builder.Register(c =>
            {
                // Resolves a fresh "BaseGBMitarbeiter" instance and replaces its find filter. This
                // relies on CastToDefaultConfigurator returning non-null, which means the resolved
                // configurator must be a DefaultLookUpEditConfigurator, directly or inside an
                // ImageGridLookUpEditConfigurator.
                var configurator = c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBMitarbeiter");
                CastToDefaultConfigurator(configurator).FindFilter = new ÖbviMitarbeiterFilter(c.Resolve<IFirmaSelection>());
                return configurator;
            }).Named<IRepositoryItemConfigurator>("GBMitarbeiter#VorOrtTermin").Named<IRepositoryItemConfigurator>("BaseGBMitarbeiter#VorOrtTermin");


            builder.Register(c =>
            {
                // Resolves the unnamed default service, which in this module is the registration
                // at the end of Load. The IFindFilter it assigned is then replaced by
                // KostenstelleFilter, and two columns are hidden.
                var configurator = c.Resolve<IRepositoryItemConfigurator>();
                configurator.FindFilter = new KostenstelleFilter();
                configurator.HiddenFields.AddRange(new string[] { "DISPLAYNAME", "GESPERRT" });
                return configurator;
            }).Named<IRepositoryItemConfigurator>("GBKostenstelle");

            builder.Register(c =>
            {
                // Pure aliases: the four names return a fresh "BaseGBMitarbeiter" instance with no
                // changes.
                return c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBMitarbeiter");
            }).Named<IRepositoryItemConfigurator>("GBMitarbeiter#Verantwortlich").Named<IRepositoryItemConfigurator>("BaseGBMitarbeiter#Verantwortlich")
            .Named<IRepositoryItemConfigurator>("GBMitarbeiter#Aktiv").Named<IRepositoryItemConfigurator>("BaseGBMitarbeiter#Aktiv");
            #endregion

            // Each call registers the default configurator under both the name and "Base"+name,
            // with the listed columns hidden.
            RegisterDefaultConfig(builder, "GBAufgabenStatus", "FARBE");
            RegisterDefaultConfig(builder, "GBBundesland", "LANDID");
            // The returned registration builder allows chaining. OnActivated runs after the
            // registration lambda has returned, so this filter overrides the one the default
            // configurator got from IFindFilter.
            RegisterDefaultConfig(builder, "GBAdresstyp", "SORTIERUNG", "GESPERRT").OnActivated(conf => { conf.Instance.FindFilter = new WhereFilter("gesperrt=0"); });

            RegisterDefaultConfig(builder, "PAnrede", "WERT");

            // Without table names, the "Farben" provider and the color wrappers are skipped
            // entirely.
            if (farbenTabellenNamen != null)
            {
                builder.RegisterType<FarbenImageProvider>().Named<IImageProvider>("Farben");
                foreach (var tabellenName in farbenTabellenNamen)
                {
                    // Since C# 5, each foreach iteration has its own tabellenName, so every lambda
                    // captures its own table name.
                    builder.Register(c =>
                    {
                        // ResolveOptionalNamed returns null instead of throwing when no
                        // "Base"+name is registered. Example: for a table "X" with no "BaseX", the
                        // keyed default below is used.
                        var configurator = c.ResolveOptionalNamed<IRepositoryItemConfigurator>("Base" + tabellenName);
                        if (configurator == null)
                        {
                            // The key typeof(IRepositoryItemConfigurator) reaches the fallback
                            // registration at the end of Load directly.
                            configurator = c.ResolveKeyed<IRepositoryItemConfigurator>(typeof(IRepositoryItemConfigurator));
                        }
                        var imageProvider = c.ResolveNamed<IImageProvider>("Farben");
                        // Registered under the table name itself. If that name was already
                        // registered above, Autofac uses this later registration for the name,
                        // while the "Base" name keeps the inner configurator.
                        return new FarbenGridLookUpEditConfigurator(configurator, imageProvider);
                    }
                       ).Named<IRepositoryItemConfigurator>(tabellenName);
                }
            }

            // Supplies the IFindFilter that the fallback configurator below resolves.
            builder.RegisterType<VELVORA.Core.Forms.Editors.Filter.DefaultFilter>().As<IFindFilter>();

            // The fallback configurator, available by concrete type, as the unnamed
            // IRepositoryItemConfigurator, and under the key typeof(IRepositoryItemConfigurator).
            // RegisterDefaultConfig, Kostenstelle and the color fallback start from an instance of
            // it. Every resolve gives a new instance with a freshly resolved IFindFilter.
            builder.Register(c =>
            {
                var configurator = new DefaultLookUpEditConfigurator();
                configurator.FindFilter = c.Resolve<IFindFilter>();
                return configurator;
            }).AsSelf().As<IRepositoryItemConfigurator>().Keyed<IRepositoryItemConfigurator>(typeof(IRepositoryItemConfigurator));
        }

        /// <summary>
        /// Unwraps at most one ImageGridLookUpEditConfigurator, then tests for
        /// DefaultLookUpEditConfigurator. Any other type, including a wrapper nested inside another
        /// wrapper, yields null.
        /// </summary>
        private DefaultLookUpEditConfigurator CastToDefaultConfigurator(IRepositoryItemConfigurator configurator)
        {
            if (configurator is ImageGridLookUpEditConfigurator imageGridLookupConfigurator)
            {
                configurator = imageGridLookupConfigurator.Configurator;
            }

            if (configurator is DefaultLookUpEditConfigurator defaultConfigurator)
            {
                return defaultConfigurator;
            }

            return null;
        }

        /// <summary>
        /// Called by AuftragFilter through its delegate, so the result reflects the current user
        /// and rights on every call. UserID -2 short-circuits to Alle before the rights are read.
        /// Only nur_eigene_Abteilung and nur_eigene_Aufträge restrict the result; nur_eigene_Firma,
        /// alle and any unknown value all map to Alle.
        /// </summary>
        private Auftragsrecht GetCurrentAuftragsrecht()
        {
            if (GBForm.UserID == -2)
            {
                return Auftragsrecht.Alle;
            }

            Auftragsrecht auftragsrecht;

            switch (GEObüroMain.meineRechte.AuftragsRechte)
            {
                case Auftrags_Rechte.nur_eigene_Firma:
                    auftragsrecht = Auftragsrecht.Alle;
                    break;
                case Auftrags_Rechte.nur_eigene_Abteilung:
                    auftragsrecht = Auftragsrecht.EigeneAbteilung;
                    break;
                case Auftrags_Rechte.nur_eigene_Aufträge:
                    auftragsrecht = Auftragsrecht.EigeneAufträge;
                    break;
                case Auftrags_Rechte.alle:
                    auftragsrecht = Auftragsrecht.Alle;
                    break;
                default:
                    auftragsrecht = Auftragsrecht.Alle;
                    break;
            }
            return auftragsrecht;
        }

        /// <summary>
        /// Registers a lambda that takes a fresh default configurator and appends the given hidden
        /// fields. Example: "GBBundesland" with "LANDID" becomes the names GBBundesland and
        /// BaseGBBundesland, both hiding LANDID. It returns the registration builder so callers can
        /// chain OnActivated.
        /// </summary>
        private IRegistrationBuilder<IRepositoryItemConfigurator, SimpleActivatorData, SingleRegistrationStyle> RegisterDefaultConfig(ContainerBuilder builder, string name, params string[] hiddenFields)
        {
            var registration = builder.Register(c =>
            {
                var configurator = c.Resolve<IRepositoryItemConfigurator>();
                // With no hidden fields the params array is empty and nothing is added.
                configurator.HiddenFields.AddRange(hiddenFields);
                return configurator;
            }).Named<IRepositoryItemConfigurator>(name);

            // The second name is added to the same registration, so both names share the lambda
            // and any handler the caller chains afterwards.
            registration.Named<IRepositoryItemConfigurator>("Base" + name);

            return registration;
        }
    }
}
