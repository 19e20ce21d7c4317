/*
 * Resolves a template command by name into a value. When the first parameter is an object rather
 * than a primitive, the command name is read as a property of that object. Otherwise the name goes
 * through the supplied symbol delegate: property symbols are read or, given a parameter, written,
 * and other symbols compute a result from the string parameters. Names that still yield null fall
 * back to a fixed set of billing-settings flags. Whenever a PropertyInfo was found, its
 * IKommandoResult attributes format the final value.
 */
namespace VELVORA.GEObüro.IO.Kommandos
{
    using System.Reflection;
    using VELVORA.Core;
    using VELVORA.GEObüro.Abrechnungsmodule.Standard;
    using static VELVORA.GEObüro.Data.RTF.Symbols.Objekt;
    using static VELVORA.GEObüro.Data.RTF.Symbols.PropertyObjektSymbole;
    using static VELVORA.GEObüro.Parameter;
    using VELVORA.GEObüro.Windows.Forms;
    using VELVORA.KommandoParser;

    internal class SymbolProcessor : IKommandoProcessor
    {
        /// <summary>
        /// Lookup supplied by the owner; it receives the lowercased command name, and the code
        /// copes with a null return.
        /// </summary>
        public delegate ObjektSymbol SymboleDelegate(string name);
        private readonly SymboleDelegate symbole;

        public SymbolProcessor(SymboleDelegate symbole)
        {
            this.symbole = symbole;
        }

        public object Process(Kommando kommando)
        {
            object result = null;

            // The lookup runs before the branch, so it also happens when the first parameter is an
            // object; only pSymbol is used there.
            ObjektSymbol symbol = this.symbole(kommando.Name.ToLower());
            PropertySymbol pSymbol = symbol as PropertySymbol;
            PropertyInfo pi = null;

            // ist der 1. Parameter ein PropertyObject? auf dieses PropertyObject wird die Methode / Property mit dem aktuellen Namen bezogen
            if (kommando.Parameter != null && kommando.Parameter.Length > 0 && kommando.Parameter[0] is string == false && kommando.Parameter[0] is int == false
                && kommando.Parameter[0] is bool == false && kommando.Parameter[0] is decimal == false && kommando.Parameter[0] is float == false
                && kommando.Parameter[0] is double == false && kommando.Parameter[0] is char == false)
            {
                // PropertyFinder receives the command name in its original case, unlike the
                // lowercased symbol lookup.
                pi = PropertyFinder.GetPropertyInfo(kommando.Parameter[0], kommando.Name);

                if (pi != null)
                {
                    // A property symbol is read through its PropertyObjekt wrapper, anything else
                    // by plain reflection. If no property matches, result stays null and the
                    // fallback switch is not reached.
                    result = pSymbol != null ? pSymbol.PropertyObjekt.GetValue(pi, kommando.Parameter[0]) : pi.GetValue(kommando.Parameter[0], null);
                }
            }
            else
            {
                // hole das Symbol von der Methode "symbole"

                if (symbol != null)
                {
                    string[] name_para = kommando.StringParameter;
                    if (pSymbol != null)
                    {
                        // ist das Symbol ein PropertyObjektSymbol wird der Wert behandelt
                        object po = pSymbol != null ? pSymbol.PropertyObjekt.PropertyObject : kommando.Parameter[0];
                        string name = pSymbol != null ? symbol.Name : kommando.Name;

                        pi = PropertyFinder.GetPropertyInfo(po, name);
                        // A parameter turns the symbol into a setter: the first parameter is
                        // stored and an empty string is returned so nothing is printed.
                        if (kommando.Parameter != null && kommando.Parameter.Length > 0)
                        {
                            pSymbol.PropertyObjekt.SetValue(pi, kommando.Parameter[0]);
                            result = "";
                        }
                        else
                        {
                            result = pSymbol.PropertyObjekt.GetValue(pi);
                        }
                    }
                    else
                    {
                        // Non-property symbols receive the string forms of all parameters.
                        result = symbol.Result(name_para);
                    }
                }

                // Fallback for settings flags that are not symbols; it also runs when a symbol
                // returned null.
                if (result == null)
                {
                    switch (kommando.Name.ToLower())
                    {
                        case "anrechnungnetto":
                            result = GEObüroMain.GBEinstellungen.Anrechnung == GEObüroEinstellungen.ANRECHNUNG.Nettobetrag;
                            break;
                        case "anrechnungbrutto":
                            result = GEObüroMain.GBEinstellungen.Anrechnung == GEObüroEinstellungen.ANRECHNUNG.Bruttobetrag;
                            break;
                        case "formatbrutto":
                            result = GEObüroMain.GBEinstellungen.AnrechnungAusgabeFormat == GEObüroEinstellungen.ANRECHNUNGAUSGABEFORMAT.Brutto;
                            break;
                        case "formatnetto":
                            result = GEObüroMain.GBEinstellungen.AnrechnungAusgabeFormat == GEObüroEinstellungen.ANRECHNUNGAUSGABEFORMAT.Netto_Ust_getrennt;
                            break;
                        case "ausgabegesamt":
                            result = VorschussAbschlagBerechnung.GetAnrechnungsAusgabe() == GEObüroEinstellungen.ANRECHNUNGAUSGABE.Zusammengefasst;
                            break;
                        case "ausgabeeinzeln":
                            GEObüroEinstellungen.ANRECHNUNGAUSGABE anrechnungsausgabe = VorschussAbschlagBerechnung.GetAnrechnungsAusgabe();
                            // Einzeln_rekursiv also counts as individual output.
                            result = anrechnungsausgabe == GEObüroEinstellungen.ANRECHNUNGAUSGABE.Einzeln ||
                                anrechnungsausgabe == GEObüroEinstellungen.ANRECHNUNGAUSGABE.Einzeln_rekursiv;
                            break;
                    }
                }
            }

            // Formatting attributes run in both branches whenever a property was found.
            if (pi != null)
            {
                result = this.ProcessPropertyKommandos(pi, result);
            }
            return result;
        }

        /// <summary>
        /// Attributes are applied in the order GetCustomAttributes returns them, each receiving the
        /// previous result, so several IKommandoResult attributes chain.
        /// </summary>
        private object ProcessPropertyKommandos(PropertyInfo pi, object value)
        {
            var result = value;
            foreach (var item in pi.GetCustomAttributes(true))
            {
                var kommandoResult = item as IKommandoResult;
                if (kommandoResult != null)
                {
                    result = kommandoResult.GetResult(result);
                }
            }

            return result;
        }
    }
}
