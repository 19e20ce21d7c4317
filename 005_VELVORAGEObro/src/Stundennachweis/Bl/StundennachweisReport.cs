/*
 * Writes the printed hours sheet through a ReportWriter: the overview grid, a break, the diary
 * pivot grid, another break, and then a one-row table that holds the month totals and a signature
 * block. The grids are rendered straight from the control and the totals are read from the view
 * model, so both must already show the wanted employee and month when WriteReport is called.
 */
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Stundennachweis.Forms;
using System;

namespace VELVORA.GEObüro.Stundennachweis.Bl
{
    public class StundennachweisReport : IReport
    {
        private readonly StundennachweisControl stundennachweisControl;
        private readonly StundennachweisViewModel viewModel;

        public StundennachweisReport(StundennachweisControl stundennachweisControl, StundennachweisViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.stundennachweisControl = stundennachweisControl;
        }

        public bool WriteReport(ReportWriter rp)
        {
            stundennachweisControl.SummeGridView.ClearSelection();

            rp.WriteSubTitel("Übersicht");
            rp.Write(stundennachweisControl.SummeGridControl);

            rp.WriteBreak();

            rp.WriteSubTitel("Tagebucheinträge");
            rp.Write(stundennachweisControl.PivotGridControl);

            rp.WriteBreak();
            // In the outer one-row table the totals go in the left cell and the signature block in
            // the right one. Each OpenTag below is closed by the CloseTag at the matching
            // indentation; the braces are only visual.
            rp.OpenTag("table");
            {
                rp.OpenTag("tr");
                {
                    rp.OpenTag("td");
                    {
                        rp.OpenTag("table");
                        {
                            rp.WriteColGroup(new[] { "align=\"left\"", "align=\"right\"" });
                            rp.WritePaar("Gesamtstunden/Monat", viewModel.StundenOfMonth);
                            rp.WritePaar("Sollstunden/Monat", viewModel.SollStundenOfMonth);
                            rp.WritePaar("Mehr/Minderstunden", viewModel.MehrMinderStundenOfMonth);
                            rp.WritePaar("Überstundensaldo", viewModel.Überstundensaldo);

                            // The saved balance counts as last month's carry-over only when
                            // AusgewertetBis is exactly the day before Monat, e.g. Monat on the
                            // first of a month and AusgewertetBis on the last day of the month
                            // before. Otherwise these two rows are left out.
                            if (viewModel.MitarbeiterAusgewertetBis.HasValue
                                    && viewModel.MitarbeiterAusgewertetBis.Value == viewModel.Monat.AddDays(-1))
                            {
                                var vormonatTmp = viewModel.MitarbeiterÜberstundensaldo;
                                var vormonat = Math.Round(vormonatTmp, 2, MidpointRounding.AwayFromZero);
                                rp.WritePaar("Mehr/Minderstunden Vormonat", vormonat);

                                // The month's difference is parsed back from its display string
                                // using the current culture and added to the unrounded saved
                                // balance, e.g. "3.5" plus 1.25 gives 4.75.
                                var kumuliert = Math.Round(double.Parse(viewModel.MehrMinderStundenOfMonth) + vormonatTmp, 2, MidpointRounding.AwayFromZero);
                                rp.WritePaar("Mehr/Minderstunden kum.", kumuliert);
                            }
                        }
                        rp.CloseTag();
                    }
                    rp.CloseTag();

                    rp.OpenTag("td");
                    {
                        // The signature table is written as raw HTML through rp.Writer. Its first
                        // row names the signers, and the second row leaves two empty cells, 65
                        // pixels high, for the signatures.
                        rp.OpenTag("table");

                        rp.Writer.Write("<tr>");
                        {
                            rp.Writer.Write("<th>f. d. Richtigkeit</th>");
                            rp.Writer.Write("<th width=\"150\">Mitarbeiter</th>");
                            rp.Writer.Write("<th width=\"150\">Geschäftsführer</th>");
                        }
                        rp.Writer.Write("</tr>");
                        rp.Writer.Write("<tr>");
                        {
                            rp.Writer.Write("<th class=\"zeile\" height=\"65\">Unterschrift</th>");
                            rp.Writer.Write("<td></td>");
                            rp.Writer.Write("<td></td>");
                        }
                        rp.Writer.Write("</tr>");

                        rp.CloseTag();
                    }
                    rp.CloseTag();
                }
                rp.CloseTag();
            }
            rp.CloseTag();

            return true;
        }
    }
}
