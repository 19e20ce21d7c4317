/*
 * Exposes an XML document to templates as a set of symbols backed by an XmlNavigator created from
 * the XML string. Some symbols move the navigator's position (first/next element, enter/leave,
 * navigate by path, reset) and return "" or a J/N result. Others read the current element's value,
 * name, attributes, child count or level. Because every read depends on the shared navigator
 * position, the order in which a template calls these symbols determines what they return. Values
 * are turned into text by AusgabeConverter, so booleans become J/N and decimals are formatted as
 * currency.
 */
using VELVORA.GEObüro.Windows.Forms;
using static SchriftNET.Symbol;
using System;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;


namespace VELVORA.GEObüro.Data.Rtf.Symbols
{
    public class XmlData : VELVORA.GEObüro.Data.RTF.Symbols.Objekt
    {
        public VELVORA.GEObüro.Xml.XmlNavigator XmlNavigator { get; private set; }

        /// <summary>
        /// The converter has no state, so one instance serves every handler.
        /// </summary>
        private readonly AusgabeConverter converter = new AusgabeConverter();

        public XmlData(string xml)
        {
            XmlNavigator = new VELVORA.GEObüro.Xml.XmlNavigator(xml);
        }

        protected override string tablename
        {
            get
            {
                // There is no database table or query behind this object, so both properties
                // return null.
                return null!;
            }
        }

        protected override string select
        {
            get
            {
                return null!;
            }
        }

        protected override ObjektSymbol[] Symbole
        {
            get
            {
                // The ParamTypen arguments give each symbol's parameter types. xmlnavi takes a
                // path plus an integer level; the symbols listed without types take no parameters.
                return new ObjektSymbol[]{
                        new ObjektSymbol ("element", new ResultFunktion (GetElementValue),SchriftNET.Symbol.ParamTypen.STRING),
                        new ObjektSymbol ("elementname", new ResultFunktion (GetElementName),SchriftNET.Symbol.ParamTypen.STRING),
                        new ObjektSymbol ("elementattrib", new ResultFunktion (GetElementAttribute),SchriftNET.Symbol.ParamTypen.ANY),
                        new ObjektSymbol ("xmlnavi", new ResultFunktion (Navigate),SchriftNET.Symbol.ParamTypen.ANY,
                            SchriftNET.Symbol.ParamTypen.INTEGER),
                        new ObjektSymbol ("nextelement", new ResultFunktion (GotoNextElement),SchriftNET.Symbol.ParamTypen.STRING),
                        new ObjektSymbol ("firstelement", new ResultFunktion (GotoFirstElement),SchriftNET.Symbol.ParamTypen.STRING),
                        new ObjektSymbol ("enterelement", new ResultFunktion (EnterElement)),
                        new ObjektSymbol ("leaveelement", new ResultFunktion (LeaveElement)),
                        new ObjektSymbol ("xmlreset", new ResultFunktion (Reset)),
                        new ObjektSymbol ("isknoten", new ResultFunktion (IsKnoten)),
                        new ObjektSymbol ("elementanzahl", new ResultFunktion (GetElementAnzahl)),
                        new ObjektSymbol ("xmllevel", new ResultFunktion (GetLevel)),
                        new ObjektSymbol ("xmlsource", new ResultFunktion (GetXml))
                };
            }
        }

        public string GetElementAnzahl ( ObjektSymbol s )
        {
            return XmlNavigator.GetElementAnzahl ().ToString ();
        }

        public string GetLevel ( ObjektSymbol s )
        {
            // A value whose runtime type name is neither Boolean nor Decimal is converted with its
            // plain ToString.
            return converter.Convert(XmlNavigator.GetLevel());
        }

        public string IsKnoten ( ObjektSymbol s )
        {
            return converter.Convert(XmlNavigator.IsKnoten ());
        }

        public string GetXml ( ObjektSymbol s )
        {
            string xml = XmlNavigator.Xml;
            // The XML is written to a randomly named .xml file in the program's temp directory. It
            // is then opened with the shell's default application, so this symbol produces no text
            // output.
            string path = Path.Combine (GEObüroMain.TempVerzeichnis , Path.GetRandomFileName()+".xml");
            File.WriteAllText (path, xml);
            Process.Start (new ProcessStartInfo (path) { UseShellExecute = true });
            return "";
        }

        public string Reset ( ObjektSymbol s )
        {
            XmlNavigator.Reset ();
            return "";
        }

        public string EnterElement ( ObjektSymbol s )
        {
            XmlNavigator.EnterKnotenElement ();
            return "";
        }

        public string LeaveElement ( ObjektSymbol s )
        {
            XmlNavigator.LeaveKnotenElement ();
            return "";
        }

        public string GotoFirstElement ( ObjektSymbol s )
        {
            string parent = s.ParameterDefined (0 )? s.GetParam (0)  : null;
            // The bool result passes through the converter, so the template receives "J" or "N".
            bool result = XmlNavigator.GotoFirstElement (parent);
            return converter.Convert(result);
        }

        public string GotoNextElement ( ObjektSymbol s )
        {
            string parent = s.ParameterDefined (0)? s.GetParam (0) : null;
            bool result = XmlNavigator.GotoNextElement (parent);
            return converter.Convert(result);
        }

        public string Navigate ( ObjektSymbol s )
        {
            // The path uses backslashes as separators. For example, "Kopf\\Adresse\\Ort" becomes
            // three parts.
            string[] path = s.GetParam (0).Split( new char[]{ '\\'}); 
            // The level defaults to 0 when the second parameter is not given.
            int level = s.ParameterDefined(1) ? (int)(s.GetParameter (1)) : 0;
            bool result = XmlNavigator. Navigate (path,level );
            return converter.Convert(result);
        }

        public string GetElementValue ( ObjektSymbol s )
        {
            string element = s.ParameterDefined (0) ? s.GetParam (0) : null;

            try
            {
                XElement el = XmlNavigator.GetElement (element);
                object value = el.Value; ;
                // A "type" attribute selects the conversion: "Boolean" gives J/N and "Decimal"
                // gives currency. Without it, the string value is returned as it is.
                XAttribute attribType = el.Attribute((XName)"type");
                if (attribType != null)
                    return converter.Convert(value, attribType.Value);
                else
                    return converter.Convert(value);
            }
            catch
            {
                // Any failure, such as a missing element, produces an empty string instead of an
                // error in the template.
                return string.Empty;
            }
        }

        public string GetElementAttribute ( ObjektSymbol s )
        {
            string attribute = s.GetParam (0);
            return XmlNavigator.GetElementAttribute (attribute);
        }

        public string GetElementName ( ObjektSymbol s )
        {
            // With an explicit parameter, errors from the navigator propagate. Only the default
            // lookup of "Name" is guarded.
            if (s.ParameterDefined(0))
                return XmlNavigator.GetElementName(s.GetParam(0));
            else
                try
                {
                    return XmlNavigator.GetElementName("Name");
                }
                catch (Exception)
                {
                    return string.Empty;
                }
        }
    }
}
