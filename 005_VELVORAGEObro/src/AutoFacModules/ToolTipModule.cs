using Autofac;
using Autofac.Core;
using System.Windows.Forms;
using Parameter = VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Data.Tooltip;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// Autofac-Modul zum Registreiren der Container für ToolTipps von <see cref="ToolTipController"/>
    /// </summary>
    public class ToolTipModule : Module
    {
        /// <summary>
        /// erstellt ein neues <see cref="ToolTipModule"/>
        /// </summary>
        public ToolTipModule()
        {

        }

        /// <summary>
        /// Override to add registrations to the container.
        /// </summary>
        /// <remarks>
        /// Note that the ContainerBuilder parameter is unique to this module.
        /// </remarks>
        /// <param name="builder">The builder through which components can be
        ///     registered.</param>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Binds only a constructor parameter named "getAdressTextFromRow". The format string
            // is read when each tooltip is resolved, so settings changes apply to new instances.
            var getAdressTextParameter = new ResolvedParameter((pi, ctx) => pi.Name == "getAdressTextFromRow", (pi, ctx) =>
            {
                var gbeinstellungen = ctx.Resolve<Contracts.IGEObüroEinstellungen>();
                // The stored format holds a literal backslash-n, which becomes a real line break
                // here.
                var format = gbeinstellungen.Adressentipformat.Replace(@"\n", System.Environment.NewLine);
                return new System.Func<System.Data.DataRow, string>(row => Data.RTF.Symbols.Adresse.AdresseFormat(row, format));
            });


            // The names like "GBAuftrag" are the keys used to look up a tooltip text, so they must
            // match the callers' names.
            builder.RegisterType<AuftragToolTipText>().Named<Core.Contracts.IToolTipText>("GBAuftrag")
                    .WithParameter("getAdressFormat", new System.Func<int, string>(id => Data.RTF.Symbols.Adresse.GetFormat(id)))
                    .InstancePerLifetimeScope();

            builder.RegisterType<AdresseToolTipText>().Named<Core.Contracts.IToolTipText>("GBAdresse")
                .WithParameter(getAdressTextParameter)
                .InstancePerLifetimeScope();

            // The delegate reads the current user's rights at each call instead of once at
            // registration.
            builder.RegisterType<MitarbeiterToolTipText>().Named<Core.Contracts.IToolTipText>("GBMitarbeiter")
                .WithParameter("mitarbeiterSperren", new System.Func<bool>(() => GEObüroMain.meineRechte.Mitarbeiteradressen_sperren))
                .WithParameter(getAdressTextParameter)
                .InstancePerLifetimeScope();

            builder.RegisterType<DokumentToolTipText>().Named<Core.Contracts.IToolTipText>("GBDokument")
                .InstancePerLifetimeScope();

            builder.RegisterType<GemarkungToolTipText>().Named<Core.Contracts.IToolTipText>("GBGemarkung")
                .InstancePerLifetimeScope();

        }
    }
}
