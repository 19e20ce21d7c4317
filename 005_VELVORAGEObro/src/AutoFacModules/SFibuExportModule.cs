/*
 * Registers the Autofac components for one accounting export format, chosen by the format passed
 * to the constructor and allowed only if the matching licence flag is set. RegisterSFibu runs
 * first and adds one ISFibu and one ISFibuData singleton for that format, or throws
 * ApplicationException, which stops the container build. Load then adds the info types, an
 * ISFibuInfo factory that picks an info type by the concrete class of the registered ISFibu, and
 * per-format settings objects read from GEObüroMain.GBEinstellungen. CreateUstDictionary builds a
 * map from tax rate to code, used only for INFOMA_DOPPIK.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Contracts.SFibu.Data;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.SFibu;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.SFibuExport;

using Parameter = VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// Autofac-Modul zum Registreiren der Container für <see cref="SFibu"/>
    /// </summary>
    public class SFibuExportModule : Module
    {
        /// <summary>
        /// Fixed at construction. RegisterSFibu switches on it, so each module instance registers
        /// the components of exactly one format, or none for keine.
        /// </summary>
        private readonly SFIBUFormat format;
        private readonly LizenzManager lizenzManager;

        /// <summary>
        /// erstellt ein neues <see cref="SFibuExportModule"/>
        /// </summary>
        /// <param name="lizenzManager">LizenzManager</param>
        /// <param name="format">das SFibu-Format</param>
        public SFibuExportModule( LizenzManager lizenzManager, SFIBUFormat format)
        {
            this.format = format;
            this.lizenzManager = lizenzManager;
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
            // RegisterSFibu comes first so that an unlicensed format throws before any other
            // component is registered.
            base.Load(builder);

            RegisterSFibu(builder);

            // The fallBackSFibuInfo constructor parameter is filled with a SFibuInfo from the same
            // context. Every other parameter is resolved by Autofac as usual.
            builder.RegisterType<AutoBuchzeichenInfo>().WithParameter((p, c) => p.Name == "fallBackSFibuInfo", (p, c) => c.Resolve<SFibuInfo>());
            builder.RegisterType<HHBuchzeichenInfo>();
            builder.RegisterType<SFibuInfo>();

            // One ReportList is shared by the whole container, so all IReportList consumers see
            // the same list.
            builder.RegisterType<ReportList>().As<IReportList>().SingleInstance();
            // ExternallyOwned stops the container from disposing the global settings object when a
            // scope ends.
            builder.Register<Parameter.GEObüroEinstellungen>(c => GEObüroMain.GBEinstellungen).As<IGEObüroEinstellungen>().ExternallyOwned();
            // Resolving ISFibuInfo picks the info type by the concrete class of the registered
            // ISFibu export. The checks run in order and the first match wins.
            builder.Register<ISFibuInfo>(c =>
                                         {
                                             // The IsRegistered check is needed because the keine
                                             // format registers no ISFibu, and Resolve would then
                                             // throw. With no export, the code falls through to
                                             // SFibuInfo.
                                             var export = c.IsRegistered<ISFibu>() ? c.Resolve<ISFibu>() : null;
                                             // z.Z. nur AutoBuchzeichen unterstützt FallbackInfo
                                             if (export is AutoBuchzeichen) return c.Resolve<AutoBuchzeichenInfo>();
                                             // Both household formats share HHBuchzeichenInfo. Any
                                             // other export, or none, gets the plain SFibuInfo in
                                             // the next line.
                                             if (export is SFibuHHDoppik || export is SFibuHH) return c.Resolve<HHBuchzeichenInfo>();
                                             return c.Resolve<SFibuInfo>();
                                         });

            // Each of the following lambdas reads the current property of
            // GEObüroMain.GBEinstellungen when it is resolved, not when the module loads. A
            // settings object replaced later is therefore seen on the next resolve.
            builder.RegisterType<SFibuParameter>().As<ISFibuParameter>();
            builder.Register<BWEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuBwEinstellungen).As<IBWEinstellungen>();
            builder.Register<NWEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuNwEinstellungen).As<INWEinstellungen>();
            builder.Register<CIPEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuCipEinstellungen).As<ICIPEinstellungen>();
            builder.Register<AKDFEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuAkdfEinstellungen).As<IAKDFEinstellungen>();
            builder.Register<Hiz2Einstellungen>(c => GEObüroMain.GBEinstellungen.SFibuHiz2Einstellungen).As<IHiz2Einstellungen>();
            builder.Register<SAPEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuSapEinstellungen).As<ISAPEinstellungen>();
            builder.Register<SAP_MDAT_IDATEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuSap_MDAT_IDATEinstellungen).As<ISAP_MDAT_IDATEinstellungen>();
            builder.Register<HUELEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuHUELEinstellungen).As<IHUELEinstellungen>();
            builder.Register<KIRPEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuKirpEinstellungen).As<IKIRPEinstellungen>();
            builder.Register<HHEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuHHEinstellungen).As<IHHEinstellungen>();
            builder.Register<HHDoppikEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuHHDoppikEinstellungen).As<IHHDoppikEinstellungen>();
            builder.Register<XFEinstellungen>(c => GEObüroMain.GBEinstellungen.SFibuXFEinstellungen).As<IXFEinstellungen>();
            builder.Register<SapGarmezaEinstellungen>(c => GEObüroMain.GBEinstellungen.SapGarmezaEinstellungen).As<ISapGarmezaEinstellungen>();
        }

        private void RegisterSFibu(ContainerBuilder builder)
        {
            // Only set to true inside a licensed branch or by the keine case. An enum value with
            // no case, or a missing licence, leaves it false, and the check after the switch then
            // throws.
            bool registriert = false;

            switch (format)
            {
                case SFIBUFormat.BENDA:
                    {
                        if (lizenzManager.Module.BSBENDA)
                        {
                            // Each licensed branch registers the export and its data class as
                            // singletons. Types registered under several interfaces share one
                            // instance across them.
                            builder.RegisterType<SFibuBW>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<BwData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.NKD_F:
                    {
                        if (lizenzManager.Module.BSNKD_F)
                        {
                            builder.RegisterType<SFibuNW>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<NwData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.INFOMA:
                    {
                        if (lizenzManager.Module.BSINFOMA)
                        {
                            builder.RegisterType<SFibuINFOMA>().As<ISFibu>().SingleInstance();
                            // InfomaData is also exposed as IInfomaData, so INFOMA-specific
                            // consumers get the same singleton as ISFibuData consumers.
                            builder.RegisterType<InfomaData>().As<ISFibuData>().As<IInfomaData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.INFOMA_DOPPIK:
                    {
                        // This format is allowed by the same BSINFOMA flag as plain INFOMA. No
                        // separate licence is checked.
                        if (lizenzManager.Module.BSINFOMA)
                        {
                            // The tax map is built once, while the module loads. Rates changed in
                            // the settings afterwards are not reflected in the registered
                            // instance.
                            var ustDict = CreateUstDictionary();
                            // Registered as an instance, so every IDictionary<float,int>
                            // dependency gets this one dictionary.
                            builder.RegisterInstance<IDictionary<float, int>>(ustDict).SingleInstance();

                            builder.RegisterType<SFibuINFOMADOPPIK>()
                                .As<ISFibu>()
                                .SingleInstance();

                            builder.RegisterType<InfomaDoppikData>()
                                .As<ISFibuData>()
                                .As<IInfomaDoppikData>()
                                .SingleInstance();

                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.CIP:
                    {
                        if (lizenzManager.Module.BSCIP)
                        {
                            builder.RegisterType<SFibuCIP>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<CipData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.AKD_F:
                    {
                        if (lizenzManager.Module.BSAKDF)
                        {
                            builder.RegisterType<SFibuAKDF>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<AkdfData>().As<IAkdfData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.HIZ2:
                    {
                        if (lizenzManager.Module.BSSAPHIZ)
                        {
                            builder.RegisterType<SFibuHiz2>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<Hiz2Data>().As<IHiz2Data>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.SAP:
                    {
                        if (lizenzManager.Module.BSSAP)
                        {
                            builder.RegisterType<SFibuSAP>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<SapData>().As<ISapData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.SAP_BS:
                    {
                        if (lizenzManager.Module.BSSAPBS)
                        {
                            // Only this format registers SapData under its own type, next to
                            // SapBsData, which takes the ISapData and ISFibuData services.
                            builder.RegisterType<SapData>().SingleInstance();
                            builder.RegisterType<SFibuSapBs>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<SapBsData>().As<ISapData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.SAP_BS_CO:
                    {
                        // SAP_BS_CO is allowed by the same BSSAPBS flag as SAP_BS.
                        if (lizenzManager.Module.BSSAPBS)
                        {
                            builder.RegisterType<SFibuSapBsCo>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<SapBsCoData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.SAP_MDAT_IDAT:
                    {
                        if (lizenzManager.Module.BSSAPMI)
                        {
                            builder.RegisterType<SFibuSAP_MDAT_IDAT>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<SapMdatIdatData>().As<ISapMdatIdatData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.HUEL:
                    {
                        if (lizenzManager.Module.BSHUEL)
                        {
                            builder.RegisterType<SFibuHUEL>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<HuelData>().As<ISFibuData>().As<IHuelData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.KIRP:
                    {
                        if (lizenzManager.Module.BSKIRP)
                        {
                            builder.RegisterType<SFibuKIRP>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<KirpData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.HH:
                    {
                        if (lizenzManager.Module.BSHH)
                        {
                            builder.RegisterType<SFibuHH>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<HhData>().As<ISFibuData>().As<IHhData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.HH_DOPPIK:
                    {
                        if (lizenzManager.Module.BSHHD)
                        {
                            builder.RegisterType<SFibuHHDoppik>().As<ISFibu>().SingleInstance();
                            // HH and HH_DOPPIK use the same HhData type; only the export class
                            // differs.
                            builder.RegisterType<HhData>().As<ISFibuData>().As<IHhData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.XFinanz:
                    {
                        if (lizenzManager.Module.BSXF)
                        {
                            builder.RegisterType<SFibuXF>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<XfData>().As<ISFibuData>().As<IXfData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
                case SFIBUFormat.keine:
                    {
                        // Checks whether any of these twelve licence flags is set. BSSAPBS, BSHHD
                        // and BSRG are not part of this check, so a licence holding only those
                        // leads to the silent else branch.
                        if (lizenzManager.Module.BSBENDA ||
                            lizenzManager.Module.BSNKD_F ||
                            lizenzManager.Module.BSINFOMA ||
                            lizenzManager.Module.BSCIP ||
                            lizenzManager.Module.BSAKDF ||
                            lizenzManager.Module.BSSAPHIZ ||
                            lizenzManager.Module.BSSAP ||
                            lizenzManager.Module.BSSAPMI ||
                            lizenzManager.Module.BSHUEL ||
                            lizenzManager.Module.BSKIRP ||
                            lizenzManager.Module.BSXF ||
                            lizenzManager.Module.BSHH)
                        {
                            // The modal dialog blocks the module load until the user answers. OK
                            // continues without an export format; Cancel aborts.
                            if (System.Windows.Forms.MessageBox.Show(
                                GEObüroMain.gbform, ml.ml_string(5592, "Achtung: kein Stadtkassen Ausgabeformat aktiviert"),
                                System.Windows.Forms.Application.ProductName,
                                System.Windows.Forms.MessageBoxButtons.OKCancel,
                                System.Windows.Forms.MessageBoxIcon.Error) == System.Windows.Forms.DialogResult.Cancel)
                            {
                                // The exception leaves Load and stops the container build. The
                                // message text comes from ml.ml_string.
                                throw new ApplicationException(ml.ml_string(5593, "bitte aktivieren Sie eine Stadtkassen-Schnittstelle"));
                            }
                            else
                            {
                                // Nothing is registered here. Marking the case as done only keeps
                                // the final check from throwing.
                                registriert = true;
                            }
                        }
                        else
                            registriert = true;
                        // The else branch above covers users with none of the listed licences.
                        // They get no prompt and no export components.
                        break;
                    }
                case SFIBUFormat.SAP_RG:
                    {
                        // SAP_RG registers the SapGarmeza export and data classes. Their settings
                        // are added in Load through the SapGarmezaEinstellungen registration.
                        if (lizenzManager.Module.BSRG)
                        {
                            builder.RegisterType<SFibuSapGarmeza>().As<ISFibu>().SingleInstance();
                            builder.RegisterType<SapGarmezaData>().As<ISFibuData>().SingleInstance();
                            registriert = true;
                        }
                        break;
                    }
            }

            // Reached for a licensed-but-missing format or an unhandled enum value. The format
            // name is inserted at {0}.
            if (!registriert)
            {
                throw new ApplicationException(string.Format(ml.ml_string(5594, "keine Lizenz für die Stadtkassen-Schnittstelle '{0}' vorhanden"), format));
            }
        }

        /// <summary>
        /// erstellt das Dictionary für die UST
        /// </summary>
        /// <returns></returns>
        private static IDictionary<float, int> CreateUstDictionary()
        {
            // Maps each tax rate to a code: standard rates to 0, reduced rates to 1 and zero to 2.
            // For example, standard 19, reduced 7, old standard 16 and old reduced 5 give {19:0,
            // 16:0, 7:1, 5:1, 0:2}. Keys are floats and lookups use exact equality, so a rate must
            // match the stored value bit for bit.
            var result = new Dictionary<float, int>();
            // The indexer overwrites a duplicate key, so when two rates are equal the entry set
            // last wins. Because the map sets 0 last, a rate of 0 always maps to 2.
            result[GEObüroMain.GBEinstellungen.Umsatzsteuer] = 0;
            // An old rate of zero or less is not added. A zero rate therefore keeps only the code
            // set at the end.
            if (GEObüroMain.GBEinstellungen.UmsatzsteuerAltCache > 0)
            {
                result[GEObüroMain.GBEinstellungen.UmsatzsteuerAltCache] = 0;
            }
            result[GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigt] = 1;
            // Same rule for the old reduced rate: it is added only when it is above zero.
            if (GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigtAltCache > 0)
            {
                result[GEObüroMain.GBEinstellungen.UmsatzsteuerErmäßigtAltCache] = 1;
            }
            result[0] = 2;
            return result;
        }
    }
}
