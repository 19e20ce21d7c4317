/*
 * Each member has a same-named string property on IanlagenType.
 */
namespace VELVORA.AuftragsexportSNExport.Model.Enums
{
    public enum FiletypeEnum { bda, ffa, ffUebersicht, ap, strittigeGrenze, katasterfehler, abweichungNameAdresse, sonstiges }
}
