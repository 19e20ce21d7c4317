/*
 * Picks an account by tax rate from a setting written as up to three "/"-separated accounts for
 * normal, reduced and no tax. XfKontoParser splits that text once, and XfKonto compares a rate
 * against the configured normal and reduced rates to choose among the three.
 */
using System;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    internal class XfKontoParser
    {
        public string KontoUstNormal { get; }

        public string KontoUstErmäßigt { get; }

        public string KontoOhneUst { get; }

        public XfKontoParser(string text)
        {
            // Example: "8400" gives 8400 for all three accounts, while "8400/8300" gives 8400,
            // 8300 and 8300, because the no-tax account repeats the reduced one; parts after the
            // third are ignored.
            var stellen = text.Split('/');
            if (stellen.Length == 1)
            {
                KontoUstNormal = text;
                KontoUstErmäßigt = text;
                KontoOhneUst = text;
                return;
            }

            KontoUstNormal = stellen[0];
            KontoUstErmäßigt = stellen[1];
            if (stellen.Length > 2)
            {
                KontoOhneUst = stellen[2];
            }
            else
            {
                KontoOhneUst = KontoUstErmäßigt;
            }
        }
    }

    internal class XfKonto
    {
        private readonly XfKontoParser parser;
        private readonly IGEObüroEinstellungen einstellungen;

        public XfKonto(XfKontoParser parser, IGEObüroEinstellungen einstellungen)
        {
            this.einstellungen = einstellungen;
            this.parser = parser;
        }

        public string GetKonto(float ustSatz)
        {
            // Rates are compared by exact float equality, the normal rate first; a rate that
            // matches neither setting nor zero throws.
            if (ustSatz == einstellungen.Umsatzsteuer)
            {
                return parser.KontoUstNormal;
            }
            if (ustSatz == einstellungen.UmsatzsteuerErmäßigt)
            {
                return parser.KontoUstErmäßigt;
            }
            if (ustSatz == 0f)
            {
                return parser.KontoOhneUst;
            }
            throw new ArgumentException(
                $@"Ustsatz '{ustSatz}' konnte nicht zu einem Konto zugeordnet werden. Bitte prüfen Sie die Einstellungen in den GEObüro-Einstellungen (Produkt/Konto)");
        }
    }
}
