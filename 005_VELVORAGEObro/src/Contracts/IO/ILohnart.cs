/*
 * Gives the payroll export, whose ExportPersonalzeile takes an instance, one read-only integer per
 * export category; the implementing class decides each value.
 */
namespace VELVORA.GEObüro.Contracts.IO
{
    /// <summary>
    /// The GBLohnart IDs of the export categories.
    /// </summary>
    public interface ILohnart
    {
        int Überstunden { get; }
        int Gesamtstunden { get; }
        int Zulage1 { get; }
        int Zulage2 { get; }
        int Zulage3 { get; }
        int TGsteuerpflichtig { get; }
        int TGsteuerfrei { get; }
        int Auslagen { get; }
        int Kilometergeld { get; }
        int Urlaubstage { get; }
        int Kranktage { get; }
        int Arbeitstage { get; }
        int Abrechnungszeitraum { get; }
        int Kurzarbeit { get; }
        int Nachtarbeit { get; }
        int Feiertagsarbeit { get; }
    }
}
