/*
 * Builds one XRechnung invoice line from an ERechnungspositionsParameter. DetectPositionType picks
 * the builder. When the run splits amounts over cost carriers, the line carries the booked total
 * as a single unit. Otherwise it carries unit price, discounted unit price and quantity;
 * discounted and plain lines share a builder that already passes both prices. Init then copies
 * identity and hierarchy data the same way for every line.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Calculators;
using VELVORA.GEObüro.Data.ERechnung;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Data;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Abrechnungsmodule.Standard;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule
{
	public class ERechnungPositionsGenerator
	{
        public XRechnungRechnungsposition CreateRechnungsposition(ERechnungspositionsParameter rechnungspositionsParameter)
        {
            // The first and third delegates are the same method, so the discount check does not
            // change the result here.
            return DetectPositionType(rechnungspositionsParameter, 
                CreateEinfacheRechnungsposition, 
                CreateAufgeteilteRechnungsposition,
                CreateEinfacheRechnungsposition);
        }

        XRechnungRechnungsposition DetectPositionType(
            ERechnungspositionsParameter rechnungspositionsParameter,
            Func<ERechnungspositionsParameter, XRechnungRechnungsposition> onRabattiertePosition,
            Func<ERechnungspositionsParameter, XRechnungRechnungsposition> onAufgeteiltePosition,
            Func<ERechnungspositionsParameter, XRechnungRechnungsposition> onEinfachePosition)
        {
            //details POSITION
            if (IsAufgeteit())
            {
                // A split run is tested before the discount test, so it gets the aggregated line
                // even for discounted items.
                return onAufgeteiltePosition(rechnungspositionsParameter);
            }
            
            //verwendet Rabatt
            if(IsRabattiert(rechnungspositionsParameter))
            {
                return onRabattiertePosition(rechnungspositionsParameter);
            }

            return onEinfachePosition(rechnungspositionsParameter);
        }

        private bool IsRabattiert(ERechnungspositionsParameter rechnungspositionsParameter)
        {
            // Non-article calculations get EinzelpreisRabattiert equal to Einzelpreis from the
            // parameter class, so they never count as discounted.
            return rechnungspositionsParameter.EinzelpreisRabattiert != rechnungspositionsParameter.Einzelpreis;
        }

        private bool IsAufgeteit()
        {
            // Reads the static BerechnungsInfo, so the decision depends on the current run, not on
            // the parameter: any Aufteilungsart other than Keine plus at least one
            // KostenträgerItem.
            return AbrechnungsartBerechnung.BerechnungsInfo.Aufteilungsart != AufteilungsManager.AUFTEILUNGSART.Keine && AbrechnungsartBerechnung.BerechnungsInfo.KostenträgerItems.Length > 0;
        }

        private XRechnungRechnungsposition CreateEinfacheRechnungsposition(ERechnungspositionsParameter arg)
        {
            XRechnungRechnungsposition rechnungRechnungsposition = new XRechnungRechnungsposition(
                arg.ArtikelName,
                arg.Beschreibung,
                arg.Einzelpreis,
                arg.EinzelpreisRabattiert,
                arg.SteuerSatz,
                arg.ArtikelAnzahl,
                arg.IsAbschlag,
                1m);

            Init(rechnungRechnungsposition, arg);

            return rechnungRechnungsposition;
        }

        private XRechnungRechnungsposition CreateAufgeteilteRechnungsposition(ERechnungspositionsParameter arg)
        {
            // Example: Buchungsbetrag 250 gives unit price 250, discounted price 250 and quantity
            // 1.
            XRechnungRechnungsposition positionDetailsTopNode = new XRechnungRechnungsposition(
                arg.ArtikelName,
                arg.Beschreibung,
                arg.Buchungsbetrag,
                arg.Buchungsbetrag,
                arg.SteuerSatz,
                1,
                arg.IsAbschlag,
                1m);

            Init(positionDetailsTopNode, arg);

            return positionDetailsTopNode;
        }

        private void Init(XRechnungRechnungsposition rechnungRechnungsposition, ERechnungspositionsParameter arg)
        {
            rechnungRechnungsposition.SetIdent(arg.Ident);
            rechnungRechnungsposition.ParentIdent = arg.ParentIdent;
            rechnungRechnungsposition.Position = arg.Position;
            rechnungRechnungsposition.ParentName = arg.ParentName;
            rechnungRechnungsposition.IsTop = arg.IsTop;
            // UnitCodeInt stays null when the parameter has no Berechnung.
            rechnungRechnungsposition.UnitCodeInt = arg.Berechnung?.UnitCodeInt;
        }
    }
}
