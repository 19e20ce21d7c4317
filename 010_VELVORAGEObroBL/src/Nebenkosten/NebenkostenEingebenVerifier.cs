/*
 * Blocks saving while the injected callback reports a locked Tagebuch for any Nebenkosten row, by
 * throwing a CancelException; ViewModel must be set before Verify runs, and an empty list passes.
 */
using System;
using System.Data;
using VELVORA.Core.Contracts.Controller;
using VELVORA.Core.Exceptions;

namespace VELVORA.GEObüro.BL.Nebenkosten
{
    public class NebenkostenEingebenVerifier : IVerifier
    {
        private readonly Func<DataRow, string, bool> isTagebuchGesperrt;

        public NebenkostenEingebenViewModel ViewModel { get; set; }

        private string messageTitle = "Nebenkosten eingeben";

        public NebenkostenEingebenVerifier(Func<DataRow, string, bool> isTagebuchGesperrt)
        {
            this.isTagebuchGesperrt = isTagebuchGesperrt;
        }

        public void Verify()
        {
            var hasError = false;

            // The non-short-circuit |= calls the callback for every row, even after one row has
            // already reported true.
            foreach (var nebenkosten in ViewModel.DataSourceNebenkosten)
                hasError |= isTagebuchGesperrt(nebenkosten.Row, messageTitle);

            if (hasError) throw new CancelException("Es sind noch Fehler in den Eingaben enthalten.");
        }
    }
}
