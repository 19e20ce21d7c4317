/*
 * Registers descriptor objects with Autofac as named IRepositoryItemDescriptor services, each
 * keyed by a string. Four wrap an enum type and seven wrap a single string.
 */
using Autofac;
using s2industries.ZUGFeRD;
using VELVORA.Core.Forms.Editors.Descriptors;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Editors.Descriptors;

namespace VELVORA.GEObüro.Editors.AutofacModule
{
public class DescriptorModule : Autofac.Module
{
#region Methods (1)

/// <summary>
/// Autofac calls this once when the module is added to a container builder.
/// </summary>
protected override void Load(Autofac.ContainerBuilder builder)
{
base.Load(builder);
// Descriptors
builder.Register(c => new EnumDescriptor(typeof(QuantityCodes))).Named<IRepositoryItemDescriptor>("GBUnitCode");
// No lifetime is set, so Autofac's default applies and every resolve of a key builds a new
// descriptor from the lambda.
builder.Register(c => new EnumDescriptor(typeof(Umsatzsteuer))).Named<IRepositoryItemDescriptor>("GBUmsatzsteuer");
builder.Register(c => new EnumDescriptor(typeof(Buchungsart))).Named<IRepositoryItemDescriptor>("GBBuchungsartEnum");
builder.Register(c => new EnumDescriptor(typeof(ANREDE))).Named<IRepositoryItemDescriptor>("GBPAnrede");
// Keys stay separate even when they share an argument: GBRechnung and GBAngebot both get "Nummer"
// but are resolved under their own names.
builder.Register(c => new RepositoryItemDescriptor("Nummer")).Named<IRepositoryItemDescriptor>("GBRechnung");
builder.Register(c => new RepositoryItemDescriptor("Nummer")).Named<IRepositoryItemDescriptor>("GBAngebot");
builder.Register(c => new RepositoryItemDescriptor("DisplayName")).Named<IRepositoryItemDescriptor>("GBRechnungsdaten");
builder.Register(c => new RepositoryItemDescriptor("Datum")).Named<IRepositoryItemDescriptor>("GBVorgang");
builder.Register(c => new RepositoryItemDescriptor("Betreff")).Named<IRepositoryItemDescriptor>("GBTermin");
builder.Register(c => new RepositoryItemDescriptor("BIC")).Named<IRepositoryItemDescriptor>("GBBlz");
builder.Register(c => new RepositoryItemDescriptor("DisplayName")).Named<IRepositoryItemDescriptor>("GBKostenstelle");
}

#endregion Methods
}
}
