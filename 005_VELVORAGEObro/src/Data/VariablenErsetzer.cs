/*
 * Replaces placeholders such as $g, $g[1-3] or $au[Spalte] in a text with values for one order
 * (Auftrag). The values come from the database, the user, the order ID, a temporary UDL file path
 * or environment variables. Konvertiere passes the text through a fixed array of Variable objects
 * in order, and each one looks for its name as a plain substring and substitutes its value.
 * Because of that, names that begin like shorter ones come first: $ab and $au before $a, $fs
 * before $f, $lk before $l, $udl and $ul before $u, $userid before $user. Most values come from a
 * SQL query that GetQuery restricts to GBAuftrag.ID, and BereichsVariable adds an optional 1-based
 * character range.
 */
using System;
using System.Data.OleDb;
using System.Text;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
   /// <summary>
   /// Ersetzt dynamische Variablen in einem String.
   /// z.B. $g wird durch die Gemarkungsbezeichnung des aktuellen Auftrags ersetzt.
   /// </summary>
   public class VariablenErsetzer : IVariablenErsetzer
   {
      /// <summary>
      /// Konvertiert Variablen in einem String und ersetzt diese 
      /// durch den entsprechenden Datenbankeintrag aus der während der Erstellung angegebenen 
      /// Datenbank.
      /// </summary>
      /// <param name="text">Der zu konvertierende String.</param>
      /// <param name="auftragsId">Die Nummer des betroffenen Auftrags.</param>
      /// <returns>Den konvertierten String.</returns>
      public string Konvertiere(string text, int auftragsId)
      {
         // Each variable sees the text as left by the ones before it, so values inserted earlier
         // are also scanned by the later variables.
         foreach (Variable var in variablen)
         {
            // Null or empty text comes back unchanged. The check sits inside the loop because a
            // replacement can empty the text partway through, for example a sole placeholder whose
            // value is empty.
            if (!string.IsNullOrEmpty(text))
            {
               // Ersetze die Variable durch ihren Wert.
               text = var.ErsetzeVariable(text, auftragsId);
            }
         }

         return text;
      }

      /// <summary>
      /// The array order is the replacement order. The array belongs to the instance, so the
      /// UdlFile held by the $udl entry lives as long as this VariablenErsetzer.
      /// </summary>
      readonly Variable[] variablen = new Variable[]
         {
            new AbschnittsnummerVariable("$ab"),
            new AuftragUserdatenVariable("$au"),
            new AuftragsVariable("$a"),
            new ObjektVariable("$b"),
            new FirmaVariable("$c"),
            new FlurStückVariable("$fs"),
            new FlurVariable("$f"),
            new GemarkungsVariable("$g"),
            new AbschnittsnameVariable("$h"),
            new AuftragsIDVariable("$i"),
            new JahreszahlVariable("$j"),
            new LänderKennungVariable("$lk"),
            new LageVariable("$l"),
            new GemeindeVariable("$o"),
            new ProjektVariable("$p"),
            new GemarkungSchluesselVariable("$s"),
            new TechnischerPfadVariable("$t"),
            new UDLVariable("$udl"),
            new FuncVariable("$userid", () => GBForm.UserID.ToString()),
            new FuncVariable("$user", () => GEObüroMain.UserName),
            new AuftragsartVariable("$ul"),
            new AuftragsartVariable("$u"),
            new RechtswertVariable("$x"),
            new HochwertVariable("$y"),
            new UmgebungsVariable(),
         };

      /// <summary>
      /// Enthält den Namen einer zu ersetzenden Variable und den Ersetzungswert.
      /// </summary>
      public abstract class Variable
      {
         /// <summary>
         /// Der Name der zu ermittelnden Variablen.
         /// </summary>
         protected string name;

         /// <summary>
         /// Liefert den zu ersetzenden Wert.
         /// </summary>
         /// <param name="auftragsId">Die Nummer des betroffenen Auftrags.</param>
         /// <returns>Der zu ersetzende Wert ermittelt aus der angegebenen Datenbank.</returns>
         protected abstract string GetErsetzungsWert(int auftragsId);

         /// <summary>
         /// Erstellt ein neuen leere Variable.
         /// </summary>
         public Variable()
         {
         }

         /// <summary>
         /// Erstellt eine neue Variable mit dem übergebenen Namen.
         /// </summary>
         /// <param name="name">Die zu verwendende Variable.</param>
         public Variable(string name)
         {
            // The name is searched as a literal substring, with no delimiter after it.
            this.name = name;
         }


         /// <summary>
         /// Ersetzt die Variable in einem String mit dem als Parameter 
         /// übergebenen Auftrag.
         /// </summary>
         /// <param name="s">Der zu konvertierende String.</param>
         /// <param name="auftragsId">Die Nummer des betroffenen Auftrags.</param>
         /// <returns>Den konvertierten String.</returns>
         public virtual string ErsetzeVariable(string s, int auftragsId)
         {
            // The value is fetched only when the name occurs, so no query runs for absent
            // variables. Every occurrence then gets the value from that one call.
            if (s.IndexOf(name) >= 0)
            {
               s = s.Replace(name, GetErsetzungsWert(auftragsId));
            }

            return s;
         }
      }

      /// <summary>
      /// Basisklasse zum Konvertieren von Variablen in einem String.
      /// </summary>
      public class SQLVariable : Variable
      {
         /// <summary>
         /// Roh-Query um einen Wert zu ermitteln.
         /// Die Query muss dabei immer den Wert der erwünschten Variable zurückliefern.
         /// </summary>
         protected string query = "";

         /// <summary>
         /// Erzeugt eine neue SQLVariable mit dem angegebenen Namen und der angegeben Query.
         /// </summary>
         /// <param name="name">Der Name der zu ersetzenden Variable.</param>
         /// <param name="query">Die Query zur Ersetzung der Variable.</param>
         protected SQLVariable(string name, string query)
            : base(name)
         {
            this.query = query;
         }

         /// <summary>
         /// Liefert die zu verwendende Query zur Ersetzung für eine Variable.
         /// </summary>
         /// <param name="auftragsId">Die Nummer des betroffenen Auftrags.</param>
         protected string GetQuery(int auftragsId)
         {
            // The condition is appended as it is, so every query must end where a where clause
            // fits. For example, select Nummer from GBAuftrag with ID 42 becomes select Nummer
            // from GBAuftrag where GBAuftrag.ID=42. auftragsId is an int, so only digits and a
            // sign are added.
            return query + " where GBAuftrag.ID=" + auftragsId;
         }

         /// <summary>
         /// Hier werden die Werte aus der übergebenen Datenbank gezogen.
         /// </summary>
         /// <param name="auftragsId">Die Nummer des betroffenen Auftrags.</param>
         protected override string GetErsetzungsWert(int auftragsId)
         {
            string erg = "";

            // For -1 no query runs and the value is an empty string.
            if (auftragsId != -1)
            {
               // Convert.ToString turns a null result (no row) or DBNull (a NULL column) into an
               // empty string. With several rows, ExecuteScalar takes the first column of the
               // first row.
               erg = Convert.ToString(GBDB.Instance.CreateCommand(GetQuery(auftragsId)).ExecuteScalar());
            }

            return erg;
         }
      }

      public class UDLVariable : Variable
      {
         readonly UdlFile udlFile = new UdlFile();
         public UDLVariable(string name)
            : base(name)
         {
         }

         /// <summary>
         /// Called once per text containing $udl, so every occurrence in that text gets the same
         /// path. A new call may create another temporary file through UdlFile.
         /// </summary>
         protected override string GetErsetzungsWert(int auftragsId)
         {
            return udlFile.GetPath();
         }
      }

      public class AuftragsVariable : BereichsVariable
      {
         public AuftragsVariable(string name)
            : base(name, "select Nummer from GBAuftrag")
         {
         }
      }

      public class FirmaVariable : BereichsVariable
      {
         public FirmaVariable(string name)
            : base(name, "select GBFirma.Kurzname from GBAuftrag join GBFirma on GBFirma.ID=#Firma")
         {
         }
      }

      public class AuftragsIDVariable : Variable
      {
         public AuftragsIDVariable(string name)
            : base(name)
         {
         }
         protected override string GetErsetzungsWert(int auftragsId)
         {
            // Needs no database access. $i becomes the given ID as text, even for -1.
            return auftragsId.ToString();
         }
      }

      public class FuncVariable : Variable
      {
         readonly Func<string> getValue;
         public FuncVariable(string name, Func<string> getValue)
            : base(name)
         {
            this.getValue = getValue;
         }


         /// <summary>
         /// The delegate runs at each conversion, so $user and $userid reflect the values current
         /// at that time, not at construction.
         /// </summary>
         protected override string GetErsetzungsWert(int auftragsId)
         {
            return getValue();
         }
      }

      public class ProjektVariable : BereichsVariable
      {
         public ProjektVariable(string name)
            : base(name, "select GBProjekt.Name from GBAuftrag join GBProjekt on GBAuftrag.#Projekt=GBProjekt.ID")
         {
         }
      }

      public class AuftragUserdatenVariable : Variable
      {
         public AuftragUserdatenVariable(string name)
            : base(name)
         {
         }

         /// <summary>
         /// Handles only the first $au[...] in the text. The name between the brackets is selected
         /// from GBAuftragUserdaten for the order. For example, $au[Bemerkung] with order 7 runs
         /// select [Bemerkung] from GBAuftragUserdaten where _#Auftrag=7. Without [ directly after
         /// the name, or without a closing ], the text stays as it is.
         /// </summary>
         public override string ErsetzeVariable(string s, int auftragsId)
         {
            int varIndex = s.IndexOf(name + "[");
            if (varIndex >= 0)
            {
               // varIndex + name.Length + 1 is the first character after [. For example, in x
               // $au[Ort] the name starts at 2, the column starts at 6, ] is at 9, and the column
               // name is the three characters Ort.
               int varEndIndex = s.IndexOf("]", varIndex + name.Length + 1);
               if (varEndIndex >= 0)
               {
                  string columnName = s.Substring(varIndex + name.Length + 1, varEndIndex - (varIndex + name.Length + 1));
                  //das mit _#Auftrag soll verhindern, daß jemand per Felddefinition versucht, andere Einträge zu bekommen
                  string quotedColumnName = "[" + columnName.Replace("]", "]]") + "]";
                  string value = Convert.ToString(GBDB.Instance.CreateCommand("select " + quotedColumnName + " from GBAuftragUserdaten where _#Auftrag=" + auftragsId).ExecuteScalar());
                  // The whole $au[...] span, brackets included, is replaced by the value. A
                  // missing row or a NULL column gives empty text.
                  s = s.Substring(0, varIndex) + value + s.Substring(varEndIndex + 1);
               }
            }
            return s;
         }

         protected override string GetErsetzungsWert(int auftragsId)
         {
            // Not reached through Konvertiere, because the ErsetzeVariable override above does not
            // call it.
            throw new NotSupportedException();
         }
      }

      /// <summary>
      /// Stellt eine spezielle Variable dar, welche den Datenbankeintrag
      /// an einer bestimmten Einschränkung zurückliefert.
      /// <para />
      /// Entsprechend der im Auftrag festgelegten Länge der angeforderten Variable.
      /// </summary>
      public class BereichsVariable
         : SQLVariable
      {
         /// <summary>
         /// Erstellt einer neuen BereichsVariable mit dem als Parameter übergebenen Namen
         /// und der übergebenen Query.
         /// </summary>
         /// <param name="name">Der zu ersetzende Variablennamen.</param>
         /// <param name="query">Die Query.</param>
         protected BereichsVariable(string name, string query)
            : base(name, query)
         {
         }

         /// <summary>
         /// Ersetzt die Variable in einem String mit dem als Parameter 
         /// übergebenen Auftrag.
         /// </summary>
         /// <param name="s">Der zu konvertierende String.</param>
         /// <param name="auftragsId">Die Nummer des zu betroffenen Auftrags.</param>
         /// <returns>Den konvertierten String.</returns>
         public override string ErsetzeVariable(string s, int auftragsId)
         {
            // The value is fetched once and used both for ranges and for plain occurrences. The
            // range syntax is name[start-end], with 1-based, inclusive positions.
            if (s.IndexOf(name) > -1)
            {
               string beschreibung = GetErsetzungsWert(auftragsId);

               try
               {
                  // startIndex and varIndex step forward through the text together. A range is
                  // taken only when [ sits two characters after the start of the name, that is,
                  // directly after a two-character name such as $g.
                  int startIndex = s.IndexOf("[");
                  int varIndex = s.IndexOf(name);

                  while (startIndex > -1 && varIndex > -1)
                  {
                     if (startIndex - varIndex == 2)
                     {
                        // When no closing bracket is found, range handling ends for the rest of
                        // the text.
                        int endIndex = s.IndexOf("]", startIndex + 1);

                        if (endIndex > -1)
                        {
                           // The dash is searched only between the brackets, so a dash elsewhere
                           // in the text is ignored.
                           int seperator = s.IndexOf("-", startIndex + 1, endIndex - startIndex - 1);
                           bool ersetzt = false;

                           if (seperator > -1)
                           {
                              string first = s.Substring(startIndex + 1, seperator - startIndex - 1).Trim();
                              string second = s.Substring(seperator + 1, endIndex - 1 - seperator).Trim();

                              if (first.Length > 0 && second.Length > 0)
                              {
                                 // Non-numeric bounds throw here, and the catch below reports
                                 // them. A start of 0, or an end less than start minus one, later
                                 // throws in Substring.
                                 int i = Convert.ToInt32(first);
                                 int c = Convert.ToInt32(second);
                                 string subst;

                                 // A start beyond the value gives an empty substitution. An end
                                 // beyond the value is cut to its length. With Musterstadt, [3-99]
                                 // gives sterstadt and [20-25] gives nothing.
                                 if (i - 1 < beschreibung.Length)
                                 {
                                    if (c > beschreibung.Length)
                                    {
                                       c = beschreibung.Length;
                                    }
                                    // Takes the characters from position i to c, with both counted
                                    // from 1. For example, Musterstadt with [1-6] gives Muster.
                                    subst = beschreibung.Substring(i - 1, c - i + 1);

                                    // Without a leading 0 in the start bound, leading zeros are
                                    // stripped, and an all-zero result becomes 0. For example,
                                    // 00420 with [1-5] gives 420, while [01-5] keeps 00420.
                                    if (first[0] != '0')
                                    {
                                       subst = subst.TrimStart('0');
                                       if (string.IsNullOrEmpty(subst))
                                       {
                                          subst = "0";
                                       }
                                    }
                                 }
                                 else
                                 {
                                    subst = "";
                                 }

                                 StringBuilder sb = new StringBuilder();
                                 // The name, the bracket and the range are all replaced by the
                                 // substitution.
                                 sb.Append(s.Substring(0, varIndex));
                                 sb.Append(subst);

                                 // Skips past ] and clamps the index, so Substring returns an
                                 // empty tail when ] was the last character.
                                 endIndex++;
                                 endIndex = (endIndex > s.Length ? s.Length : endIndex);

                                 sb.Append(s.Substring(endIndex));
                                 s = sb.ToString();
                                 ersetzt = true;
                              }
                           }
                           // After a replacement the text has shifted, so the search restarts at
                           // the same positions. Otherwise it moves on by one. The length checks
                           // keep IndexOf from receiving a start beyond the text.
                           if (varIndex < s.Length)
                           {
                              varIndex = s.IndexOf(name, ersetzt ? varIndex : varIndex + 1);
                           }
                           else
                           {
                              varIndex = -1;
                           }
                           if (startIndex < s.Length)
                           {
                              startIndex = s.IndexOf("[", ersetzt ? startIndex : startIndex + 1);
                           }
                           else
                           {
                              startIndex = -1;
                           }
                        }
                        else
                        {
                           startIndex = -1;
                        }
                     }
                     else if (varIndex < startIndex)
                     {
                        if (startIndex < s.Length)
                        {
                           varIndex = s.IndexOf(name, varIndex + 1);
                        }
                        else
                        {
                           varIndex = -1;
                        }
                     }
                     else if (varIndex > startIndex)
                     {
                        // The bracket lies before the current name, so the search moves on to the
                        // next bracket.
                        if (startIndex < s.Length)
                        {
                           startIndex = s.IndexOf("[", startIndex + 1);
                        }
                        else
                        {
                           startIndex = -1;
                        }
                     }
                  }
               }
               catch
               {
                  // Any exception in range handling, such as a bad bound, is replaced by this
                  // general message.
                  throw new Exception(ml.ml_string(2747, "Ersetzungsfehler") + Environment.NewLine + ml.ml_string(2746, "Es trat ein Fehler bei der Bereichsauswahl auf."));
               }
               // All remaining occurrences without a range, including those of names too long to
               // take one, get the whole value.
               s = s.Replace(name, beschreibung);
            }
            return s;
         }
      }
      public class AuftragsartVariable : BereichsVariable
      {
         /// <summary>
         /// A name of length 2 selects Kurzname, and any other length selects name. So $u gives the
         /// short name of the order type and $ul gives the full name.
         /// </summary>
         public AuftragsartVariable(string name)
            : base(name, "select GBAuftragsart." + (name.Length == 2 ? "Kurz" : "") + "name from GBAuftrag join GBAuftragsart on GBAuftrag.#Auftragsart=GBAuftragsart.ID")
         {
         }
      }

      public class TechnischerPfadVariable : BereichsVariable
      {
         public TechnischerPfadVariable(string name)
            : base(name, "select TechnikPfad from GBAuftrag")
         {
         }
      }
      public class FlurVariable : BereichsVariable
      {
         /// <summary>
         /// Takes the Flur of one linked GBAuftragGemarkung row. With no link the value is empty.
         /// </summary>
         public FlurVariable(string name)
            : base(name, "select top 1 GBAuftragGemarkung.Flur from GBAuftrag join GBAuftragGemarkung on GBAuftrag.ID = GBAuftragGemarkung.#Auftrag")
         {
         }
      }

      public class FlurStückVariable : BereichsVariable
      {
         public FlurStückVariable(string name)
            : base(name, "select top 1 GBAuftragGemarkung.Flurstück from GBAuftrag join GBAuftragGemarkung on GBAuftrag.ID = GBAuftragGemarkung.#Auftrag")
         {
         }
      }

      public class GemarkungsVariable : BereichsVariable
      {
         public GemarkungsVariable(string name)
            : base(name, "select top 1 GBGemarkung.Name from GBAuftrag join GBAuftragGemarkung on GBAuftrag.ID = GBAuftragGemarkung.#Auftrag join GBGemarkung on GBAuftragGemarkung.#Gemarkung = GBGemarkung.ID")
         {
         }
      }

      public class GemarkungSchluesselVariable : BereichsVariable
      {
         /// <summary>
         /// A six-character key yields characters 3 to 6, because SQL substring is 1-based. For
         /// example, 051234 gives 1234. Other keys are used whole. There is no top 1 here, so with
         /// several links ExecuteScalar takes the first row returned.
         /// </summary>
         public GemarkungSchluesselVariable(string name)
            : base(name, "select case when len(GBGemarkung.Schlüssel) = 6 then substring(GBGemarkung.Schlüssel,3,4) else GBGemarkung.Schlüssel end from GBAuftrag join GBAuftragGemarkung on GBAuftrag.ID=GBAuftragGemarkung.#Auftrag join GBGemarkung on GBAuftragGemarkung.#Gemarkung=GBGemarkung.ID")
         {
         }
      }

      public class LänderKennungVariable : BereichsVariable
      {
         /// <summary>
         /// Yields the first two characters of a six-character key. For any other key the query
         /// returns NULL, which becomes an empty string.
         /// </summary>
         public LänderKennungVariable(string name)
            : base(name, "select top 1 case when len(GBGemarkung.Schlüssel) = 6 then substring(GBGemarkung.Schlüssel,1,2) else null end from GBAuftrag join GBAuftragGemarkung on GBAuftrag.ID=GBAuftragGemarkung.#Auftrag join GBGemarkung on GBAuftragGemarkung.#Gemarkung=GBGemarkung.ID")
         {
         }
      }

      public class GemeindeVariable : BereichsVariable
      {
         /// <summary>
         /// The line breaks inside the query are plain whitespace to SQL, and the where clause from
         /// GetQuery follows the last join.
         /// </summary>
         public GemeindeVariable(string name)
            :
               base(
               name,
               "\r\nselect GBGemarkungsGemeinde.Name GemeindeName \r\nfrom GBAuftrag \r\njoin GBAuftragGemarkung on GBAuftrag.ID=GBAuftragGemarkung.#Auftrag \r\njoin GBGemarkungsLinks on GBAuftragGemarkung.#Gemarkung=GBGemarkungsLinks.#Gemarkung\r\njoin GBGemarkungsGemeinde on GBGemarkungsGemeinde.ID=GBGemarkungsLinks.#GemarkungsGemeinde")
         {
         }
      }

      public class JahreszahlVariable : BereichsVariable
      {
         /// <summary>
         /// Takes the year of the order's GBVorgang with #Vorgangsart 1. For a section order
         /// (Abschnitt not null), the Vorgang may also belong to its main order through
         /// #Auftrag#Hauptauftrag.
         /// </summary>
         public JahreszahlVariable(string name)
            : base(name, "select YEAR(GBVorgang.Datum) from GBAuftrag join GBVorgang on (GBAuftrag.ID=GBVorgang.#Auftrag or (GBAuftrag.#Auftrag#Hauptauftrag=GBVorgang.#Auftrag and GBAuftrag.Abschnitt is not null)) and GBVorgang.#Vorgangsart=1")
         {
         }
      }

      public class ObjektVariable : BereichsVariable
      {
         public ObjektVariable(string name)
            : base(name, "select Objekt from GBAuftrag")
         {
         }
      }
      public class RechtswertVariable : BereichsVariable
      {
         public RechtswertVariable(string name)
            : base(name, "select Rechtswert from GBAuftrag")
         {
         }
      }

      public class HochwertVariable : BereichsVariable
      {
         public HochwertVariable(string name)
            : base(name, "select Hochwert from GBAuftrag")
         {
         }
      }
      public class AbschnittsnameVariable : BereichsVariable
      {
         public AbschnittsnameVariable(string name)
            : base(name, "select Abschnittname from GBAuftrag")
         {
         }
      }
      public class AbschnittsnummerVariable : BereichsVariable
      {
         public AbschnittsnummerVariable(string name)
            : base(name, "select Abschnitt from GBAuftrag")
         {
         }
      }
      public class LageVariable : BereichsVariable
      {
         public LageVariable(string name)
            : base(name, "select Lage from GBAuftrag")
         {
         }
      }
      /// <summary>
      /// Uses the parameterless base constructor, so name stays null. The base ErsetzeVariable
      /// could not work with it, which is why the override below handles the whole text.
      /// </summary>
      public class UmgebungsVariable : Variable
      {
         public override string ErsetzeVariable(string s, int auftragsId)
         {
            // Expands %NAME% tokens across the whole text, and unknown names stay as written. This
            // variable runs last, so tokens brought in by earlier database values are expanded
            // too.
            return Environment.ExpandEnvironmentVariables(s);
         }
         protected override string GetErsetzungsWert(int auftragsId)
         {
            return null;
         }
      }
   }
}
