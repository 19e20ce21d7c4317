/*
 * Registers with Autofac the editor configurators that set up lookup editors, plus the find
 * filters they use. Most configurators get a service name "X" and a second name "BaseX". Image and
 * colour variants resolve the "Base" entry, or the plain default, and wrap it together with an
 * image provider. The fallback is a DefaultLookUpEditConfigurator with the IFindFilter service,
 * registered as the unnamed default and also keyed by the interface type. Many filters take
 * delegates that read GEObüroMain, Firma or GBForm each time they run, not when the container is
 * built, so rights and selection changes take effect on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.GEObüro.Adresse.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Editors;
using VELVORA.GEObüro.Forms.Editors.Configurators;
using VELVORA.GEObüro.Forms.Editors.Filter;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe;

namespace VELVORA.GEObüro.Editors.AutofacModule;

/// <summary>
/// Autofac module whose only input is an optional list of table names that get colour lookup
/// configurators.
/// </summary>
public class ConfiguratorModule : Autofac.Module
{
    /// <summary>
    /// Table names for the colour configurator loop in Load. When null, no "Farben" provider or
    /// colour configurators are registered at all.
    /// </summary>
    private readonly List<string> farbenTabellenNamen;

    public ConfiguratorModule(IEnumerable<string> farbenTabellenNamen)
    {
        // Copies the sequence into a list so that later changes to the caller's collection do not
        // affect registration. A null argument stays null.
        this.farbenTabellenNamen = farbenTabellenNamen?.ToList();
    }

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);
        builder.RegisterType<FirmaFilter>().AsSelf();
        // Each Named call adds a service name to the same component, so both names build the same
        // configurator type.
        builder.RegisterType<GBNebenkostenartConfigurator>().Named<IRepositoryItemConfigurator>("GBNebenkostenart");

        // Both names resolve a new instance whose FindFilter is replaced by an
        // AktiveMitarbeiterFilter once Autofac activates it.
        builder.RegisterType<GBMitarbeiterLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBMitarbeiter")
            .Named<IRepositoryItemConfigurator>("BaseGBMitarbeiter").OnActivated(a =>
            {
                a.Instance.FindFilter = new AktiveMitarbeiterFilter();
            });
        builder.RegisterType<GBAuftragsübersichtAnsichtConfigurator>().Named<IRepositoryItemConfigurator>(
            "GBAuftragsübersichtAnsicht").Named<IRepositoryItemConfigurator>("BaseGBAuftragsübersichtAnsicht");
        builder.RegisterType<GBAuftragLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBAuftrag")
            .Named<IRepositoryItemConfigurator>("BaseGBAuftrag");
        // The getFirmaId constructor parameter receives a delegate, so Firma.Id is read each time
        // the configurator asks for it rather than once here.
        builder.RegisterType<GBAuftragsartConfigurator>()
            .WithParameter((p, c) => p.Name == "getFirmaId",
                (p, c) => new Func<int?>(() => Firma.Id))
            .Named<IRepositoryItemConfigurator>("GBAuftragsart").Named<IRepositoryItemConfigurator>("BaseGBAuftragsart");

        builder.RegisterType<GBLagerortConfigurator>().Named<IRepositoryItemConfigurator>("GBLagerort")
            .Named<IRepositoryItemConfigurator>("BaseGBLagerort");
        builder.RegisterType<GBVorgangLookUpEditorConfigurator>().Named<IRepositoryItemConfigurator>("GBVorgang")
            .Named<IRepositoryItemConfigurator>("BaseGBVorgang");
        builder.RegisterType<GBGemarkungLookUpEditorConfigurator>().Named<IRepositoryItemConfigurator>("GBGemarkung")
            .Named<IRepositoryItemConfigurator>("BaseGBGemarkung");
        builder.RegisterType<GBFirmaLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBFirma")
            .Named<IRepositoryItemConfigurator>("BaseGBFirma");
        builder.RegisterType<GBErlöskontoLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBErlöskonto")
            .Named<IRepositoryItemConfigurator>("BaseGBErlöskonto");
        // One registration answers four names, so normal and down-payment accounts share the same
        // configurator type.
        builder.RegisterType<GBKontoConfigurator>().Named<IRepositoryItemConfigurator>("GBKonto")
            .Named<IRepositoryItemConfigurator>("GBAbschlagskonto")
            .Named<IRepositoryItemConfigurator>("BaseGBKonto")
            .Named<IRepositoryItemConfigurator>("BaseGBAbschlagskonto")
            ;

        builder.RegisterType<GBBlzLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBBlz");
        // Built by hand because AdressFilter takes delegates. The join clause calls
        // GBAdresse.createAdressJoinKlausel with a lazy accessor for the normaliser. The "show all
        // orders" flag falls back to false while GEObüroMain.gbform is null. The extra condition
        // comes from the MitarbeiteradressenSperrenFilter resolved here.
        builder.Register(cx =>
        {
            var con = cx.Resolve<IDbConnector>();
            var adressNormalisierer = cx.Resolve<IAdressNormalisierer>();
            var mitarbeiterAdressenFilter = cx.Resolve<MitarbeiteradressenSperrenFilter>();

            return new AdressFilter(con, filter => GBAdresse.createAdressJoinKlausel(filter, () => adressNormalisierer),
                () => GEObüroMain.gbform?.ShowAlleAufträge ?? false, () => mitarbeiterAdressenFilter.GetCondition());
        }).AsSelf();

        // isFilterActive is bound to a delegate, so the current Mitarbeiteradressen_sperren right
        // is read on each evaluation.
        builder.RegisterType<MitarbeiteradressenSperrenFilter>().WithParameters(new[]
        {
            new ResolvedParameter((p, c) => p.Name == "isFilterActive",
                (p, c) => new Func<bool>(() => GEObüroMain.meineRechte.Mitarbeiteradressen_sperren))
        }).AsSelf();
        builder.RegisterType<KontoFilter>().AsSelf();

        builder.RegisterType<RechnungFilter>().AsSelf();

        // Every delegate reads the current rights, user id or department value when AuftragFilter
        // calls it. getAuftragsrecht maps the rights configuration through
        // GetCurrentAuftragsrecht.
        builder.RegisterType<AuftragFilter>().WithParameters(new[]
        {
            new ResolvedParameter((p, c) => p.Name == "getInTagebuchAuchFremdfirmenAllowed",
                (p, c) => new Func<bool>(() => GEObüroMain.meineRechte.Tagebuch_auch_Fremdfirma)),
            new ResolvedParameter((p, c) => p.Name == "getAuftragsrecht",
                (p, c) => new Func<Auftragsrecht>(GetCurrentAuftragsrecht)),
            new ResolvedParameter((p, c) => p.Name == "getMitarbeiterId",
                (p, c) => new Func<int>(() => GEObüroMain.MitarbeiterID)),
            new ResolvedParameter((p, c) => p.Name == "getAbteilungMitarbeiterId",
                (p, c) => new Func<string>(() => GEObüroMain.AbteilungsMitarbeiter))
        }).AsSelf();

        // One address configurator type serves the estimate, supplier, general and Gemarkung
        // address fields, each under a normal name and a "Base" name.
        builder.RegisterType<GBAdresseLookUpEditConfigurator>()
            .Named<IRepositoryItemConfigurator>("GBAdresseSchätzung")
            .Named<IRepositoryItemConfigurator>("BaseGBAdresseSchätzung")
            .Named<IRepositoryItemConfigurator>("GBAdresseLieferant")
            .Named<IRepositoryItemConfigurator>("BaseGBAdresseLieferant")
            .Named<IRepositoryItemConfigurator>("GBAdresse")
            .Named<IRepositoryItemConfigurator>("BaseGBAdresse")
            .Named<IRepositoryItemConfigurator>("GBAdresseGemarkung")
            .Named<IRepositoryItemConfigurator>("BaseGBAdresseGemarkung");


        // These "Base" names are the inner configurators that the ImageGridLookUpEditConfigurator
        // registrations below resolve by name.
        builder.RegisterType<ImageConfigurator>().Named<IRepositoryItemConfigurator>("BaseGBVorgangsStatus")
            .Named<IRepositoryItemConfigurator>("BaseGBArtikelstamm").Named<IRepositoryItemConfigurator>("BaseGBDokument")
            .Named<IRepositoryItemConfigurator>("BaseGBGrenztermineStatus")
            .Named<IRepositoryItemConfigurator>("BaseGBGrenztermineBeteiligteStatus")
            .Named<IRepositoryItemConfigurator>("BaseGBZeiterfassungStatus");

        // Composes the "GBVorgangsStatus" editor from the "BaseGBVorgangsStatus" configurator and
        // the image provider named "GBVorgangsStatus". Resolving it needs a provider under that
        // name in the container.
        builder.RegisterType<ImageGridLookUpEditConfigurator>()
            .WithParameters([
                new ResolvedParameter((p, c) => p.Name == "configurator",
                    (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBVorgangsStatus")),
                new ResolvedParameter((p, c) => p.Name == "imageProvider",
                    (p, c) => c.ResolveNamed<IImageProvider>("GBVorgangsStatus"))
            ])
            .Named<IRepositoryItemConfigurator>("GBVorgangsStatus");

        // The inner "BaseGBDruckStatus" configurator here is the EnumLookUpEditConfigurator
        // registered further down. Autofac resolves names lazily, so the order of registration
        // does not matter.
        builder.RegisterType<DruckStatusGridLookUpEditConfigurator>()
            .WithParameters([
                new ResolvedParameter((p, c) => p.Name == "configurator",
                    (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBDruckStatus")),
                new ResolvedParameter((p, c) => p.Name == "imageProvider",
                    (p, c) => c.ResolveNamed<IImageProvider>("GBDruckStatus"))
            ])
            .Named<IRepositoryItemConfigurator>("GBDruckStatus");
        // Adds read-only image configurators for both status tables. Each one wraps the matching
        // "Base" registration from the ImageConfigurator above.
        buildReadOnlyImageConfigs("GBGrenztermineStatus", "GBGrenztermineBeteiligteStatus");
        builder.RegisterType<ImageGridLookUpEditConfigurator>()
            .WithParameters([
                new ResolvedParameter((p, c) => p.Name == "configurator",
                    (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBArtikelstamm")),
                new ResolvedParameter((p, c) => p.Name == "imageProvider",
                    (p, c) => c.ResolveNamed<IImageProvider>("GBArtikelstamm"))
            ])
            .Named<IRepositoryItemConfigurator>("GBArtikelstamm");
        // Documents show images read-only and without a combo button. Zeiterfassung status below
        // uses the opposite settings and stays editable.
        builder.RegisterType<ImageGridLookUpEditConfigurator>()
            .WithParameters([
                new ResolvedParameter((p, c) => p.Name == "configurator",
                    (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBDokument")),
                new ResolvedParameter((p, c) => p.Name == "imageProvider",
                    (p, c) => c.ResolveNamed<IImageProvider>("GBDokument")),
                new ResolvedParameter((p, c) => p.Name == "withComboButton", (p, c) => false),
                new ResolvedParameter((p, c) => p.Name == "readOnly", (p, c) => true)
            ])
            .Named<IRepositoryItemConfigurator>("GBDokument");

        builder.RegisterType<ImageGridLookUpEditConfigurator>()
            .WithParameters([
                new ResolvedParameter((p, c) => p.Name == "configurator",
                    (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBZeiterfassungStatus")),
                new ResolvedParameter((p, c) => p.Name == "imageProvider",
                    (p, c) => c.ResolveNamed<IImageProvider>("GBZeiterfassungStatus")),
                new ResolvedParameter((p, c) => p.Name == "withComboButton", (p, c) => true),
                new ResolvedParameter((p, c) => p.Name == "readOnly", (p, c) => false)
            ])
            .Named<IRepositoryItemConfigurator>("GBZeiterfassungStatus");

        // Plain default configurator, with no filter or hidden fields added here.
        builder.RegisterType<DefaultLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBRechnungsmodul")
            .Named<IRepositoryItemConfigurator>("ModuleOhneLeistungsverzeichnisse");

        // GBRechnungsdatenLookUpEditConfigurator is registered twice under different names. Each
        // registration is a separate component with its own names.
        builder.RegisterType<GBRechnungsdatenLookUpEditConfigurator>()
            .Named<IRepositoryItemConfigurator>("GBRechnungsdatenArtikelstamm")
            .Named<IRepositoryItemConfigurator>("BaseGBRechnungsdatenArtikelstamm");
        builder.RegisterType<GBRechnungConfigurator>().Named<IRepositoryItemConfigurator>("GBRechnung");
        builder.RegisterType<GBAngebotConfigurator>().Named<IRepositoryItemConfigurator>("GBAngebot");

        builder.RegisterType<GBRechnungsdatenLookUpEditConfigurator>()
            .Named<IRepositoryItemConfigurator>("GBRechnungsdaten")
            .Named<IRepositoryItemConfigurator>("BaseGBRechnungsdaten")
            .Named<IRepositoryItemConfigurator>("BaseGBModuleOhneLeistungsverzeichnisse");

        // Each OnActivated handler runs on every newly built instance. Because of that, a fresh
        // configurator gets its own WhereFilter and hidden columns, and the other
        // DefaultLookUpEditConfigurator registrations are unaffected.
        builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                conf.Instance.FindFilter = new WhereFilter("ausblenden=0");
                conf.Instance.HiddenFields.Add("AUSBLENDEN");
            })
            .Named<IRepositoryItemConfigurator>("GBProjekt")
            .Named<IRepositoryItemConfigurator>("BaseGBProjekt");

        builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                // Keeps ID 1 and IDs from 10 upward and drops IDs 2 to 9. For example, ID 5 fails
                // both branches while ID 12 passes if it is not locked.
                conf.Instance.FindFilter = new WhereFilter("(ID=1 OR ID>=10) AND gesperrt=0");
                conf.Instance.HiddenFields.Add("GESPERRT");
            })
            .Named<IRepositoryItemConfigurator>("GBVorgangsart")
            .Named<IRepositoryItemConfigurator>("BaseGBVorgangsart");
        builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                conf.Instance.FindFilter = new WhereFilter("gesperrt=0");
                conf.Instance.HiddenFields.Add("GESPERRT");
            })
            .Named<IRepositoryItemConfigurator>("GBVorgangsartFull")
            .Named<IRepositoryItemConfigurator>("BaseGBVorgangsartFull");
        builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                // Only rows flagged VorOrtTermin and not locked are offered, and both flag columns
                // are hidden from the list.
                conf.Instance.FindFilter =
                    new WhereFilter("VorOrtTermin=1 AND gesperrt=0");
                conf.Instance.HiddenFields.AddRange(new List<string> { "GESPERRT", "VORORTTERMIN" });
            })
            .Named<IRepositoryItemConfigurator>("GBVorgangsartGrenztermine")
            .Named<IRepositoryItemConfigurator>("BaseGBVorgangsartGrenztermine");

        builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                // Only IDs 6, 7, 8 and 9 pass, and only if they are not locked.
                conf.Instance.FindFilter = new WhereFilter("ID > 5 AND ID < 10 AND gesperrt=0");
                conf.Instance.HiddenFields.Add("GESPERRT");
            })
            .Named<IRepositoryItemConfigurator>("GBMahnungen")
            .Named<IRepositoryItemConfigurator>("BaseGBMahnungen");

        // One enum configurator type answers all these names, including "BaseGBDruckStatus" used
        // by the print status editor.
        builder.RegisterType<EnumLookUpEditConfigurator>().Named<IRepositoryItemConfigurator>("GBUnitCode")
            .Named<IRepositoryItemConfigurator>("BaseGBUnitCode")
            .Named<IRepositoryItemConfigurator>("GBBuchungstyp")
            .Named<IRepositoryItemConfigurator>("BaseGBBuchungstyp")
            .Named<IRepositoryItemConfigurator>("GBUmsatzsteuer")
            .Named<IRepositoryItemConfigurator>("BaseGBUmsatzsteuer")
            .Named<IRepositoryItemConfigurator>("GBBuchungsartEnum")
            .Named<IRepositoryItemConfigurator>("BaseGBBuchungsartEnum")
            .Named<IRepositoryItemConfigurator>("GBPAnrede").Named<IRepositoryItemConfigurator>("BaseGBPAnrede")
            .Named<IRepositoryItemConfigurator>("GBTerminarttyp")
            .Named<IRepositoryItemConfigurator>("BaseTerminarttyp")
            .Named<IRepositoryItemConfigurator>("GBAppointmentStatus")
            .Named<IRepositoryItemConfigurator>("BaseAppointmentStatus")
            .Named<IRepositoryItemConfigurator>("BaseGBDruckStatus");

        builder.RegisterType<DefaultLookUpEditConfigurator>().OnActivated(conf =>
            {
                // Allows IDs from 10 upward except 256. For example, 255 and 257 pass while 256
                // and 9 are filtered out.
                conf.Instance.FindFilter =
                    new WhereFilter("id >= 10 AND ID <> 256 AND gesperrt=0");
                conf.Instance.HiddenFields.Add("GESPERRT");
            })
            .Named<IRepositoryItemConfigurator>("GBVorgangsartFolgevorgang")
            .Named<IRepositoryItemConfigurator>("BaseGBVorgangsartFolgevorgang");

        // A factory with an object initializer, so every resolve yields a new
        // GBBenutzerLookUpEditConfigurator filtered to active users.
        builder.Register(c => new GBBenutzerLookUpEditConfigurator() { FindFilter = new AktiveBenutzerFilter() })
            .Named<IRepositoryItemConfigurator>("GBBenutzer").Named<IRepositoryItemConfigurator>("BaseGBBenutzer");
        // Starts from the unnamed default configurator registered at the end of Load. It then
        // swaps its filter and hides the DISPLAYNAME and GESPERRT columns on that instance only.
        builder.Register(c =>
            {
                var r = c.Resolve<IRepositoryItemConfigurator>();
                r.FindFilter = new KostenstelleFilter();
                r.HiddenFields.AddRange(["DISPLAYNAME", "GESPERRT"]);
                return r;
            })
            .Named<IRepositoryItemConfigurator>("GBKostenstelle");


        // Reuses the "BaseGBMitarbeiter" configurator and replaces its find filter through
        // GetDefaultConfigurator. That helper yields null unless the resolved object is, or wraps,
        // a DefaultLookUpEditConfigurator.
        builder.Register(c =>
            {
                var r = c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBMitarbeiter");
                GetDefaultConfigurator(r).FindFilter = new VerantwortlicheMitarbeiterFilter();
                return r;
            })
            .Named<IRepositoryItemConfigurator>("GBMitarbeiterVerantwortlich")
            .Named<IRepositoryItemConfigurator>("BaseGBMitarbeiterVerantwortlich");

        builder.Register(c =>
            {
                // Same pattern as above, but the filter is built from the current IFirmaSelection
                // resolved in the same context.
                var r = c.ResolveNamed<IRepositoryItemConfigurator>("BaseGBMitarbeiter");
                var firmaSelection = c.Resolve<IFirmaSelection>();
                GetDefaultConfigurator(r).FindFilter = new ÖbviMitarbeiterFilter(firmaSelection);
                return r;
            })
            .Named<IRepositoryItemConfigurator>("GBMitarbeiterVorOrtTermin")
            .Named<IRepositoryItemConfigurator>("BaseGBMitarbeiterVorOrtTermin");

        // Each call registers the default configurator with extra hidden columns under both "Name"
        // and "BaseName".
        RegisterDefaultConfig(builder, "GBAufgabenStatus", "FARBE");
        RegisterDefaultConfig(builder, "GBBundesland", "LANDID");
        // OnActivated is attached to the registration that RegisterDefaultConfig returned, so the
        // gesperrt=0 filter applies under both "GBAdresstyp" and "BaseGBAdresstyp".
        RegisterDefaultConfig(builder, "GBAdresstyp", "SORTIERUNG", "GESPERRT")
            .OnActivated(conf =>
                conf.Instance.FindFilter = new WhereFilter("gesperrt=0"));
        RegisterDefaultConfig(builder, "PAnrede", "WERT");
        if (farbenTabellenNamen != null)
        {
            builder.RegisterType<FarbenImageProvider>().Named<IImageProvider>("Farben");
            // A new loop variable exists for each iteration, so every lambda captures its own
            // table name.
            foreach (var tabellenName in farbenTabellenNamen)
                builder.Register(c =>
                {
                    // Uses the table's own "Base" configurator if one is registered. Otherwise it
                    // falls back to the keyed default configurator that carries the IFindFilter.
                    var r = c.ResolveOptionalNamed<IRepositoryItemConfigurator>("Base" + tabellenName);
                    if (r == null)
                    {
                        r = c.ResolveKeyed<IRepositoryItemConfigurator>(typeof(IRepositoryItemConfigurator));
                    }

                    var imageProvider = c.ResolveNamed<IImageProvider>("Farben");
                    // Wraps the chosen configurator with the "Farben" image provider and registers
                    // the result under the bare table name.
                    return new FarbenGridLookUpEditConfigurator(r, imageProvider);
                }).Named<IRepositoryItemConfigurator>(tabellenName);
        }

        // DefaultFilter is the IFindFilter that the fallback configurator below receives.
        builder.RegisterType<DefaultFilter>().As<IFindFilter>();
        // This registration is the unnamed default that Resolve<IRepositoryItemConfigurator>()
        // returns in the lambdas above. It is also keyed by the interface type for the colour
        // fallback. Each resolve builds a new instance, which is what lets callers add hidden
        // fields without affecting one another.
        builder.Register(c => new DefaultLookUpEditConfigurator() { FindFilter = c.Resolve<IFindFilter>() })
            .As<IRepositoryItemConfigurator>().AsSelf()
            .Keyed<IRepositoryItemConfigurator>(typeof(IRepositoryItemConfigurator));
        // Ends Load before the local function declaration that follows.
        return;

        // Local function that captures builder. For each table name it registers a read-only
        // ImageGridLookUpEditConfigurator without a combo button, combining "Base"+name with the
        // image provider named after the table.
        void buildReadOnlyImageConfigs(params string[] tableNames)
        {
            foreach (var tableName in tableNames)
            {
                builder.RegisterType<ImageGridLookUpEditConfigurator>()
                    .WithParameters([
                        new ResolvedParameter((p, c) => p.Name == "configurator",
                            (p, c) => c.ResolveNamed<IRepositoryItemConfigurator>("Base" + tableName)),
                        new ResolvedParameter((p, c) => p.Name == "imageProvider",
                            (p, c) => c.ResolveNamed<IImageProvider>(tableName)),
                        new ResolvedParameter((p, c) => p.Name == "withComboButton", (p, c) => false),
                        new ResolvedParameter((p, c) => p.Name == "readOnly", (p, c) => true)
                    ])
                    .Named<IRepositoryItemConfigurator>(tableName);
            }
        }
    }

    /// <summary>
    /// Unwraps an ImageGridLookUpEditConfigurator to its inner Configurator before casting. Returns
    /// null when the result is not a DefaultLookUpEditConfigurator.
    /// </summary>
    private DefaultLookUpEditConfigurator GetDefaultConfigurator(IRepositoryItemConfigurator configurator)
    {
        if (configurator is ImageGridLookUpEditConfigurator imageConfigurator)
            configurator = imageConfigurator.Configurator;
        return configurator as DefaultLookUpEditConfigurator;
    }

    /// <summary>
    /// Converts the rights setting into the Auftragsrecht value used by AuftragFilter. It is called
    /// each time the filter invokes its delegate.
    /// </summary>
    private Auftragsrecht GetCurrentAuftragsrecht()
    {
        // A UserID of -2 always yields full order rights, whatever the rights configuration says.
        if (GBForm.UserID == -2)
            return Auftragsrecht.alle;

        // Maps the four known settings one to one. Any other value falls through to alle.
        return GEObüroMain.meineRechte.AuftragsRechte switch
        {
            Rechtekonfiguration.Auftrags_Rechte.nur_eigene_Firma => Auftragsrecht.eigeneFirma,
            Rechtekonfiguration.Auftrags_Rechte.nur_eigene_Abteilung => Auftragsrecht.nurAbteilungsAufträge,
            Rechtekonfiguration.Auftrags_Rechte.nur_eigene_Aufträge => Auftragsrecht.eigeneAufträgeOderAbteilungsmitarbeiter,
            Rechtekonfiguration.Auftrags_Rechte.alle => Auftragsrecht.alle,
            _ => Auftragsrecht.alle,
        };
    }

    /// <summary>
    /// Returns the registration builder so that callers can chain more configuration, such as
    /// OnActivated, onto both names.
    /// </summary>
    private IRegistrationBuilder<IRepositoryItemConfigurator, SimpleActivatorData, SingleRegistrationStyle>
        RegisterDefaultConfig(ContainerBuilder builder, string name, params string[] hiddenFields)
    {
        var reg = builder.Register(c =>
            {
                // Resolves the unnamed default configurator, so the hidden fields are added to a
                // new instance created for this resolve.
                var r = c.Resolve<IRepositoryItemConfigurator>();
                r.HiddenFields.AddRange(hiddenFields);
                return r;
            })
            .Named<IRepositoryItemConfigurator>(name);
        // The second name is added to the same registration, so "Name" and "BaseName" produce
        // identically configured instances.
        reg.Named<IRepositoryItemConfigurator>("Base" + name);
        return reg;
    }
}
