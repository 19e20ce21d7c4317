/*
 * Converts object graphs to and from byte arrays with BinaryFormatter, and during deserialization
 * sends every type name in the stream through AdjustAssemblyBinder. The binder rewrites the
 * recorded assembly and type names to those of assemblies loaded in the current AppDomain, removes
 * version numbers, and resolves the type. It then refuses any type outside an allow-list. The
 * binder's static constructor records two assembly full names once; an assembly not yet loaded at
 * that moment leaves its field null.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.Data
{
    public class BinarySerializer
    {
        /// <summary>
        /// Writes the graph into a memory stream, rewinds it, and copies the whole stream length
        /// into a new array in one read.
        /// </summary>
        public byte[] Serialize(object o)
        {
            using (Stream stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, o);
                stream.Position = 0;
                byte[] serializedData = new byte[stream.Length];
                stream.Read(serializedData, 0, (int)stream.Length);
                return serializedData;
            }
        }

        /// <summary>
        /// Copies the bytes into a fresh stream and rewinds it to position 0 so the formatter reads
        /// from the first byte.
        /// </summary>
        public object Deserialize(byte[] buf)
        {
            using (Stream stream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                stream.Write(buf, 0, buf.Length);
                stream.Flush();
                stream.Position = 0;

                // The binder is set before Deserialize so that every type lookup in the stream
                // passes through BindToType.
                formatter.Binder = new AdjustAssemblyBinder();
                return formatter.Deserialize(stream);
            }
        }
    }

    public class AdjustAssemblyBinder : SerializationBinder
    {
        /// <summary>
        /// Full names of loaded program assemblies that recorded assembly names are mapped to; both
        /// are set only by the static constructor.
        /// </summary>
        private static string geolibAssemblyName;
        private static string libAssemblyName;

        /// <summary>
        /// Runs once, on the binder's first use. If several loaded assemblies match a prefix, the
        /// last one enumerated wins.
        /// </summary>
        static AdjustAssemblyBinder()
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (asm.FullName.StartsWith("VELVORA.Core.Forms,"))
                {
                    geolibAssemblyName = asm.FullName;
                }
                else if (asm.FullName.StartsWith("VELVORA.GEObüro,"))
                {
                    libAssemblyName = asm.FullName;
                }
            }
        }

        /// <summary>
        /// The formatter calls this for each type in the stream. Assembly names are adjusted first,
        /// then type names, and the resolved type is checked against the allow-list last.
        /// </summary>
        public override Type BindToType(string assem, string type)
        {
            // The libraries' assemblies are named without "ü" (VELVORA.GEObro.Contracts, ...).
            assem = assem.Replace("VELVORA.GEObüro.", "VELVORA.GEObro.");
            if (assem.StartsWith("VELVORA.GEOLib,") || assem.StartsWith("geolib,"))
            {
                assem = geolibAssemblyName;
            }
            else if (assem.StartsWith("VELVORA.GEObüro,") || assem.StartsWith("Lib,"))
            {
                assem = libAssemblyName;
            }

            // These checks use the type name as written in the stream, so they must come before
            // the renaming below, after which these names would no longer match.
            if (type.Contains("Windows.Forms.Controls.GBAdresseKommunikationListe+Kommunikationstyp"))
            {
                assem = assem.Replace("VELVORA.GEObüro",
                                      "VELVORA.GEObro.Contracts");
            }
            else if (type.StartsWith("VELVORA.GEObüro.Windows.Forms.Controls.BarItemWrapper+TagIdent"))
            {
                assem = assem.Replace("VELVORA.GEObüro",
                                      "VELVORA.GEObro.Forms");
            }
            else if (type.StartsWith("VELVORA.GEObüro.Windows.Forms.Controls.BarItemExtender+WrapperTyp"))
            {
                assem = assem.Replace("VELVORA.GEObüro",
                                      "VELVORA.GEObro.Contracts");
            }

            // Longer patterns are replaced before shorter ones that they contain; otherwise the
            // shorter replacement would fire first and the longer one could never match. The
            // patterns with a leading space and trailing comma hit assembly names inside the
            // bracketed arguments of generic type names.
            type = type.Replace("AuftragFilterCombobox+AUFTRAG",
                                "AuftragFilterCombobox+Auftragsfilter")
            .Replace("VELVORA.GEOLib.Windows",
                     "VELVORA.Core")
            .Replace("VELVORA.GEOLib,",
                     "VELVORA.Core.Forms,")
            .Replace("VELVORA.GEOLib",
                     "VELVORA.Core")
            .Replace(" geolib,",
                     " VELVORA.Core.Forms,")
            .Replace(" lib,",
                     " VELVORA.GEObüro,")
            .Replace("VELVORA.GEObüro.Windows.Forms.Controls.BarItemWrapper+TagIdent",
                     "VELVORA.GEObüro.Forms.TagIdent")
            .Replace("VELVORA.GEObüro.Windows.Forms.Controls.BarItemExtender+WrapperTyp",
                     "VELVORA.GEObüro.Contracts.WrapperTyp")
            .Replace("Windows.Forms.Controls.GBAdresseKommunikationListe+Kommunikationstyp",
                     "Contracts.Data.Kommunikationstyp");

            string assemblyname = $"{type}, {assem}";

            assemblyname = new Regex(" Version=[^,]*,").Replace(assemblyname,
                                                                "");

            Type retval = Type.GetType(assemblyname);
            // If the qualified name does not resolve, the type is searched for in an already
            // loaded assembly.
            if (retval is null)
            {
                retval = GetTypeOfAssembly(assem,
                                           type);
            }

            // The check runs on the resolved type, so it sees the names as rewritten. A refused
            // type ends deserialization with a SerializationException.
            if (!IsAllowed(retval))
            {
                throw new SerializationException("Unerwarteter Typ: " + type);
            }

            return retval;
        }

        /// <summary>
        /// The types that the program writes into stored settings: its own classes (none of which
        /// serializes itself), primitives, enums and the framework types below, together with the
        /// member types that the formatter names for them. Interfaces occur only as declared member
        /// types. Every other type is refused.
        /// </summary>
        private static readonly string[] allowedFrameworkTypes =
        {
            "System.Object", "System.String", "System.Decimal", "System.DateTime", "System.TimeSpan", "System.Guid",
            "System.UnitySerializationHolder", "System.Nullable`1",
            "System.Collections.Hashtable", "System.Collections.ArrayList", "System.Collections.SortedList",
            "System.Collections.SortedList+KeyList", "System.Collections.SortedList+ValueList",
            "System.Collections.Comparer", "System.Globalization.CompareInfo", "System.Globalization.SortVersion",
            "System.Collections.Generic.List`1", "System.Collections.Generic.Dictionary`2",
            "System.Collections.Generic.KeyValuePair`2", "System.Collections.Generic.GenericEqualityComparer`1",
            "System.Drawing.Point", "System.Drawing.Size", "System.Drawing.Rectangle", "System.Drawing.Color"
        };

        /// <summary>
        /// Arrays are judged by their element type. Constructed generics need both the definition
        /// and every argument to pass; for List&lt;Dictionary&lt;string,int&gt;&gt;, List`1,
        /// Dictionary`2, String and Int32 are each checked.
        /// </summary>
        private static bool IsAllowed(Type t)
        {
            if (t is null)
            {
                return false;
            }
            if (t.IsArray)
            {
                return IsAllowed(t.GetElementType());
            }
            if (t.IsGenericType && !t.IsGenericTypeDefinition)
            {
                return IsAllowed(t.GetGenericTypeDefinition()) && t.GetGenericArguments().All(IsAllowed);
            }

            var assemblyName = t.Assembly.GetName().Name;
            // Program types pass unless they implement ISerializable.
            if (assemblyName == "GEObüro" || assemblyName.StartsWith("VELVORA."))
            {
                return !typeof(ISerializable).IsAssignableFrom(t);
            }

            // Primitives, enums and interfaces pass from any assembly. Named framework types pass
            // only from the core library or the System.Drawing assembly.
            return t.IsPrimitive || t.IsEnum || t.IsInterface
                   || ((t.Assembly == typeof(object).Assembly || t.Assembly == typeof(System.Drawing.Point).Assembly)
                       && allowedFrameworkTypes.Contains(t.FullName));
        }

        /// <summary>
        /// Keeps the assembly name up to the first comma and asks the first loaded assembly whose
        /// full name begins with it for the type.
        /// </summary>
        private Type GetTypeOfAssembly(string assem,
                                       string type)
        {
            var assemblyname = assem.Substring(0,
                                               assem.IndexOf(","));

            return AppDomain.CurrentDomain.GetAssemblies()
            .FirstOrDefault(a => a.FullName.StartsWith(assemblyname))
            .GetType(type);
        }
    }
}
