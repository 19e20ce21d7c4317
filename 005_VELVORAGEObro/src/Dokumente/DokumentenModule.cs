/*
 * Builds the document management container, including the data export registrations with the
 * default shared GBDB connector. Storage backends are keyed by AblageMedium. Two named entries
 * pick a backend from the configured target at resolve time, with the print target swapping D3 for
 * the database. D3 settings and the document repository take their values from the global
 * GEObüroMain settings. A remark list read from the database feeds a combo box edit service.
 */
using System;
using System.Windows.Forms;
using Autofac;
using Autofac.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Services;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentenModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterModule(new DataExportModule());

            builder.RegisterType<DokumentenManagementInfo>().As<IDokumentenManagementInfo>().SingleInstance();
            builder.RegisterType<DokumentenManagement>().AsSelf().As<IDokumentenManagement>();
            builder.RegisterType<DokumentBearbeitungsEndeController>()
                .AsSelf().As<IDokumentBearbeitungsEndeController>();

            // Unlike the other backends, DatenbankAblage is not a singleton and gets a new
            // instance per resolve.
            builder.RegisterType<DatenbankAblage>().Keyed<IDokumentAblage>(AblageMedium.Datenbank)
                .As<IDokumentAblage>().As<DatenbankAblage>();
            builder.RegisterType<DateiDirektAblage>().AsSelf().Keyed<IDokumentAblage>(AblageMedium.Directory)
                .As<IDokumentAblage>().SingleInstance();
            builder.RegisterType<D3Ablage>().AsSelf().Keyed<IDokumentAblage>(AblageMedium.D3)
                .As<IDokumentAblage>().SingleInstance();
           // Each backend is also registered as plain IDokumentAblage. An unkeyed request
           // therefore gets the last one registered, ZipAblage.
           builder.RegisterType<ZipAblage>().AsSelf().Keyed<IDokumentAblage>(AblageMedium.Zip)
                .As<IDokumentAblage>().SingleInstance();

            // Not a singleton, so the configured target is read again on every resolve and a
            // settings change takes effect for later resolves.
            builder.Register(c =>
            {
                var info = c.Resolve<IDokumentenManagementInfo>();
                return c.ResolveKeyed<IDokumentAblage>(info.DokumentAblageZiel);
            }).Named<IDokumentAblage>("DokumentAblageZiel");

            builder.Register(c =>
            {
                AblageMedium ablageMedium = c.Resolve<IDokumentenManagementInfo>().DokumentAblageZiel;
                // Printing never goes to D3. A configured D3 target is redirected to the Datenbank
                // backend, while all other media pass through unchanged.
                if (ablageMedium == AblageMedium.D3)
                {
                    ablageMedium = AblageMedium.Datenbank;
                }
                return c.ResolveKeyed<IDokumentAblage>(ablageMedium);
            }).Named<IDokumentAblage>("DokumentDruckZiel");


            // The Eingangsrechnung process type ID is read from the global settings when the
            // singleton is first created, then kept.
            builder.RegisterType<DokumentRepository>()
                .WithParameter(new ResolvedParameter((p, c) => p.Name == "eingangsrechnungVorgangsartId",
                    (p, c) => GEObüroMain.GBEinstellungen.VorgangsartEingangsrechnung.ID)).As<IDokumentRepository>()
                .SingleInstance();

            // Each lambda runs once on first resolve, so later changes to the D3 configuration are
            // not picked up.
            builder.Register(c => { return GEObüroMain.GBEinstellungen.D3Konfiguration.D3Connection; })
                .SingleInstance();
            builder.Register(c => { return GEObüroMain.GBEinstellungen.D3Konfiguration.D3AuftragsMapping; })
                .SingleInstance();
            builder.Register(c => { return GEObüroMain.GBEinstellungen.D3Konfiguration.D3AdressMapping; })
                .SingleInstance();
            // A new repository is built per resolve from the singleton D3ConnectionInfo's URL and
            // credentials.
            builder.Register(c =>
            {
                var d3con = c.Resolve<D3ConnectionInfo>();
                return new VELVORA.Core.Data.D3DmsRepository(d3con.Url, d3con.Username, d3con.Password);
            });


            // The connector is resolved once and captured, while every call of the returned Func
            // runs the query again.
            builder.Register(c =>
            {
                var dbConnector = c.Resolve<IDbConnector>();
                return new Func<string[]>(() => GetBemerkungen(dbConnector));
            }).Named<Func<string[]>>("GetDokumentBemerkungen");
            builder.Register(c =>
            {
                c.Resolve<IComponentContext>();
                Func<string[]> getBemerkungenFunc = c.ResolveNamed<Func<string[]>>("GetDokumentBemerkungen");

                // Provides the owning main form, the remark list and an action that opens the
                // "DokumentBemerkung" MDI form for editing.
                return new ComboboxEditService(() => GEObüroMain.gbform,
                    getBemerkungenFunc,
                    () => GEObüroMain.gbform.ShowMdiForm("DokumentBemerkung"));
            }).As<IInputService<string>>();
        }

        /// <summary>
        /// Returns all remark names sorted by name, reading column 0 as a string. An empty table
        /// yields an empty array.
        /// </summary>
        private string[] GetBemerkungen(IDbConnector dbConnector)
        {
            var bemerkungen = new System.Collections.Generic.List<string>();
            using (var cmd = dbConnector.CreateCommand("SELECT Name FROM GBDokumentBemerkung order by name;"))
            {
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        bemerkungen.Add(reader.GetString(0));
                    }
                }
            }
            return bemerkungen.ToArray();
        }
    }
}
