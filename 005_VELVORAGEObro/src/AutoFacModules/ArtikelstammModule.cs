/*
 * Wires the Artikelstamm services into Autofac: controllers, repositories, policy and conflict
 * managers, tree items and condition managers. Access rights and license modules are registered
 * only under names, and ResolvedParameter hands them to a constructor whose parameter has that
 * exact name ("artikelstammRecht", "importRecht", "exportRecht", "lv", "koMaster"). Conflict
 * solutions are keyed by KonfliktVorgehen so the chosen action selects the implementation.
 * Condition managers come from a factory that chooses a type from the ITreeItem passed at resolve
 * time.
 */
using Autofac;
using Autofac.Core;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm;
using VELVORA.GEObüro.Artikelstamm.Conditions;
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Konflikte;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Artikelstamm.Policies;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Linq;
using System.Reflection;

namespace VELVORA.GEObüro.AutoFacModules
{
    public class ArtikelstammModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // InstancePerLifetimeScope makes every consumer in one scope share one instance;
            // registrations without it, such as TreeItemReader, ArtikelKonfliktForm, the keyed
            // solutions and the tree items, give a new instance on each resolve.
            builder.RegisterType<MainController>().InstancePerLifetimeScope();
            builder.RegisterType<ArtikelMoveController>().InstancePerLifetimeScope();

            // Each ResolvedParameter matches only a parameter with that exact name, so renaming a
            // constructor parameter silently drops the named instance; parameters that match none
            // are resolved by type as usual.
            builder.RegisterType<RechnungsmodulController>()
            .WithParameters(new[]
            {          
                new ResolvedParameter((p, c) => p.Name == "artikelstammRecht", (p, c) => c.ResolveNamed<GBZugriffsrecht>("artikelstammRecht")),
                new ResolvedParameter((p, c) => p.Name == "importRecht", (p, c) => c.ResolveNamed<GBZugriffsrecht>("importRecht")),
                new ResolvedParameter((p, c) => p.Name == "exportRecht", (p, c) => c.ResolveNamed<GBZugriffsrecht>("exportRecht")),
                new ResolvedParameter((p, c) => p.Name == "lv", (p, c) => c.ResolveNamed<VELVORA.GEObüro.Data.ILizenzModul>("lv")),
            })
            .InstancePerLifetimeScope();

            builder.RegisterType<ArtikelstammController>()
                .WithParameters(new[]
                {
                    new ResolvedParameter((p, c) => p.Name == "artikelstammRecht", (p, c) => c.ResolveNamed<GBZugriffsrecht>("artikelstammRecht"))
                })
                .InstancePerLifetimeScope();

            // Each right is read from GEObüroMain on its first resolve in a scope and then reused
            // there; the names must match the strings used in the ResolvedParameter lookups above.
            builder.Register(c => GEObüroMain.getZugriffsRecht("Artikelstamm", true)).InstancePerLifetimeScope().Named<GBZugriffsrecht>("artikelstammRecht");
            builder.Register(c => GEObüroMain.getZugriffsRecht("Import", true)).Named<GBZugriffsrecht>("importRecht").InstancePerLifetimeScope();
            builder.Register(c => GEObüroMain.getZugriffsRecht("Export", true)).Named<GBZugriffsrecht>("exportRecht").InstancePerLifetimeScope();

            builder.RegisterType<ArtikelstammCondition>().InstancePerLifetimeScope();
            builder.RegisterType<ConflictResolvingArtikelstammRepository>().InstancePerLifetimeScope();
            builder.RegisterType<RechnungsmoduleRepository>().InstancePerLifetimeScope();
            builder.RegisterType<ArtikelgruppenRepository>().InstancePerLifetimeScope();

            builder.RegisterType<ArtikelReferenceManager>().InstancePerLifetimeScope();

            // Both modules are ILizenzModul, so only the name tells them apart; ArtikelArchiver,
            // ArtikelPolicyManager and ModulePolicyManager get "koMaster", and TreeItemReader and
            // RechnungsmodulController get "lv".
            builder.Register(c => new LizenzModul(GEObüroMain.LizenzManager.Module.KOMASTER)).Named<ILizenzModul>("koMaster").InstancePerLifetimeScope();
            builder.Register(c => new LizenzModul(GEObüroMain.LizenzManager.Module.BSLV)).Named<ILizenzModul>("lv").InstancePerLifetimeScope();

            builder.RegisterType<ArtikelArchiver>().WithParameter(new ResolvedParameter((p, c) => p.Name == "koMaster", (p, c) => c.ResolveNamed<ILizenzModul>("koMaster"))).InstancePerLifetimeScope();

            builder.RegisterType<TreeItemReader>().WithParameter(new ResolvedParameter((p, c) => p.Name == "lv", (p, c) => c.ResolveNamed<ILizenzModul>("lv")));
            builder.RegisterType<ArtikelPolicyManager>().WithParameter(new ResolvedParameter(
                (p, c) => p.Name == "koMaster", (p, c) => c.ResolveNamed<ILizenzModul>("koMaster"))).InstancePerLifetimeScope();
            builder.RegisterType<ModulePolicyManager>().WithParameter(new ResolvedParameter(
                (p, c) => p.Name == "koMaster", (p, c) => c.ResolveNamed<ILizenzModul>("koMaster"))).InstancePerLifetimeScope();

            builder.RegisterType<ArtikelKonfliktResolver>().InstancePerLifetimeScope();
            builder.RegisterType<LeistungsverzeichnisManager>().InstancePerLifetimeScope();
            builder.RegisterType<AbrechnungsmodulManager>().InstancePerLifetimeScope();

            builder.RegisterType<ArtikelKonfliktForm>().As<IArtikelKonfliktCommunicator>();
            builder.RegisterType<ArtikelUpdateKonfliktManager>().InstancePerLifetimeScope();
            builder.RegisterType<ArtikelInsertKonfliktManager>().InstancePerLifetimeScope(); ;

            // Resolving IKonfliktSolution with a key picks the handler: Replace gives
            // ArtikelReplaceSolution, KeepBoth gives NeuerArtikelKurznameSolution, Skip gives
            // ArtikelSkipSolution.
            builder.RegisterType<ArtikelReplaceSolution>().Keyed<IKonfliktSolution>(KonfliktVorgehen.Replace);
            builder.RegisterType<NeuerArtikelKurznameSolution>().Keyed<IKonfliktSolution>(KonfliktVorgehen.KeepBoth);
            builder.RegisterType<ArtikelSkipSolution>().Keyed<IKonfliktSolution>(KonfliktVorgehen.Skip);

            builder.RegisterType<VELVORA.GEObüro.Artikelstamm.Resources>().As<IResources>().InstancePerLifetimeScope();

            builder.RegisterType<TreeController>().InstancePerLifetimeScope();
            // With four registrations under ITreeItem, a plain resolve returns the last one
            // (MainLeistungsverzeichnisItem), while IEnumerable<ITreeItem> yields all four.
            builder.RegisterType<ModulTreeItem>().As<ITreeItem>();
            builder.RegisterType<ArtikelgruppeItem>().As<ITreeItem>();
            builder.RegisterType<LeistungsverzeichnisItem>().As<ITreeItem>();
            builder.RegisterType<MainLeistungsverzeichnisItem>().As<ITreeItem>();

            // The caller must supply the tree item as a TypedParameter of type ITreeItem at
            // resolve time. The is-checks run in order and the first match wins, so a subtype
            // placed after its base type would never be reached.
            builder.Register<IConditionManager>((c, p) =>
            {
                ITreeItem iti = p.TypedAs<ITreeItem>();
                var condition = c.Resolve<ArtikelstammCondition>();
                if (iti is ModulTreeItem)
                {
                    var item = (ModulTreeItem)iti;
                    return new RechnungsModulConditionManager(condition, item.Content);
                }
                else if (iti is MainLeistungsverzeichnisItem)
                {
                    return new LvConditionManager(condition);
                }
                else if (iti is MainStandardItem)
                {
                    return new StandardConditionManager(condition);
                }
                else if (iti is MainModulItem)
                {
                    return new RechnungsModuleConditionManager(condition);
                }
                else if (iti is MainArtikelgruppenItem)
                {
                    return new ArtikelgruppenConditionManager(condition);
                }
                else if (iti is ArtikelgruppeItem)
                {
                    var item = (ArtikelgruppeItem)iti;
                    // Only the group's Id is passed, so this manager is scoped to one
                    // Artikelgruppe, whereas a ModulTreeItem passes its whole Content.
                    return new ArtikelgruppeConditionManager(condition, item.Content.Id);
                }
                // Any other tree item yields null, so callers must handle a missing condition
                // manager.
                return null;
            });
        }
    }
}
