/*
 * Puts the Dienstreise edit form into a report. It writes a table of label and control pairs
 * covering the trip date, area, times, trip type, order, instrument, version, vehicle, authority
 * number, kilometre values, the two check boxes and the remark. It then adds a Teilnehmer subtitle
 * and the participants grid. Every value comes from the controls of the form passed in, so the
 * report shows what the form holds at that moment.
 */
using VELVORA.GEObüro.Dienstreisen.Forms;
using VELVORA.GEObüro.Reports;

namespace VELVORA.GEObüro.Dienstreisen
{
    public class DienstreiseBearbeitenReport : IReport
    {
        private readonly DienstreiseBearbeitenControl control;

        public DienstreiseBearbeitenReport(DienstreiseBearbeitenControl control)
        {
            this.control = control;
        }

        public bool WriteReport(ReportWriter rp)
        {
            // Every WritePaar call up to CloseTag goes into this table, so the tag must be closed
            // before the subtitle and grid are written.
            rp.OpenTag("table");
            rp.WritePaar("Datum", control.GBDateTimePickerDatum);
            rp.WritePaar("Gemarkung", control.EditorWrapperControlGemarkung.Edit);
            rp.WritePaar("Beginn", control.TextEditBeginn);
            rp.WritePaar("Ende", control.TextEditEnde);
            rp.WritePaar("Reiseart", control.EditorWrapperControlReiseart.Edit);
            rp.WritePaar("Auftrag", control.EditorWrapperControlAuftrag.Edit);
            rp.WritePaar("Instrument", control.EditorWrapperControlInstrument.Edit);
            rp.WritePaar("Version", control.ImageComboBoxEditVersion);
            rp.WritePaar("Kraftfahrzeug", control.EditorWrapperControlFahrzeug.Edit);
            rp.WritePaar("Fachamtskennnummer", control.EditorWrapperControlFachamtskennnummer.Edit);
            rp.WritePaar("Km privat", control.TextEditKmPrivat);
            rp.WritePaar("Km unbefestigte Straßen", control.TextEditKmUnbefestigteStraßen);

            rp.WritePaar("Gepäck", control.GBCheckBoxGepäckVorhanden);
            rp.WritePaar("Erhebliches dienstliches Interesse", control.GBCheckBoxErheblichesDienstlichesInteresse);
            rp.WritePaar("Bemerkung", control.MemoEditBemerkung);

            rp.CloseTag();

            rp.WriteSubTitel("Teilnehmer");
            // This changes the live form, so the user's row selection in the participants grid is
            // lost whenever the report is written.
            control.GridView.ClearSelection();
            rp.Write(control.GridControl, false);

            return true;
        }
    }
}
