/*
 * Registers the program settings. The main window's settings are used when that window exists.
 * Otherwise the settings come from a single named configuration loader, which builds them through
 * a factory delegate.
 */
using System;
using Autofac;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using GBForm = VELVORA.GEObüro.Windows.Forms.GEObüroMain;
using static VELVORA.GEObüro.Parameter;

namespace VELVORA.GEObüro.AutoFacModules;

public class RegisterForGEObüroEinstellungen
{
    public static void Register(ContainerBuilder builder)
    {
        builder.Register(ctx => new Func<GEObüroEinstellungen>(() => GEObüroEinstellungen.Create()));
        // The loader is a singleton under the name "GEObüro", so every fallback in the
        // registration below reads the same loader's Konfiguration.
        builder.Register(ctx => new KonfigurationsLoader(ctx.Resolve<Func<GEObüroEinstellungen>>(), 600))
            .Named<KonfigurationsLoader>("GEObüro")
            .SingleInstance();
        builder.Register(ctx =>
            {
                // ExternallyOwned keeps the container from disposing settings that belong to the
                // main window or the loader.
                return GBForm.gbform != null ? GBForm.GBEinstellungen : (GEObüroEinstellungen)ctx.ResolveNamed<KonfigurationsLoader>("GEObüro").Konfiguration;
            })
            .AsSelf().As <IGEObüroEinstellungen>().ExternallyOwned();
    }
}
