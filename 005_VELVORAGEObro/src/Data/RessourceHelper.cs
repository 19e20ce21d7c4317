/*
 * Builds the SQL that lists every schedulable resource (employees, vehicles and instruments) as
 * one result, and converts lists of resource ids to and from the scheduler's XML form.
 * GetRessourceSelect returns the query as a raw SQL string, and GetRessourceSelectQuery builds the
 * same shape as a SqlKata Query. Both union the three tables into a derived table "a" with seven
 * columns and move vehicle and instrument ids into their own ranges. They then join GBRessource
 * and can filter on the firm picked in the main form's combobox and on unblocked resources. The
 * employee name column depends on the short-name setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Windows.Forms;
using SqlKata;

namespace VELVORA.GEObüro.Data
{
    public class RessourceHelper
    {
        /// <summary>
        /// The numeric values are written into the Typ column of every row, so a row's Typ tells
        /// which table it came from; instrument rows, for example, carry 2.
        /// </summary>
        public enum ResourceTyp
        {
            Mitarbeiter = 0,
            Kraftfahrzeug = 1,
            Instrument = 2
        }

        /// <summary>
        /// Column names of the unioned result; of these, only NameSpaltenName and FirmaSpaltenName
        /// are used by the query builders below.
        /// </summary>
        public const string IdSpaltenName = "ID";
        public const string NameSpaltenName = "Name";
        public const string GruppeSpaltenName = "Gruppe";
        public const string TypSpaltenName = "Typ";
        public const string ArchiviertSpaltenName = "Archiviert";
        public const string FotoSpaltenName = "Foto";
        public const string GesperrtSpaltenName = "Gesperrt";
        public const string FirmaSpaltenName = "#Firma";


        /// <summary>
        /// Writes the form CreateRessourceIdList reads back; ids 3 and 1000042 give
        /// "&lt;ResourceIds&gt; " plus two ResourceId elements with Type System.Int32 and Values 3
        /// and 1000042, then "&lt;/ResourceIds&gt;". Empty input gives just the wrapper, which
        /// reads back as no ids.
        /// </summary>
        public static string CreateResourceIdString(IEnumerable<int> ressources)
        {
            return "<ResourceIds> " + string.Join(" ",
                ressources.Select(r => "<ResourceId Type=\"System.Int32\" Value=\"" + r + "\" />")) +
                   "</ResourceIds>";
        }

        public static IEnumerable<int> CreateRessourceIdList(string ressourceIdsXml)
        {
            // Reads the scheduler's resource-id XML (the form CreateResourceIdString writes):
            // each ResourceId element carries its value's type name and the value. (The XtraScheduler
            // persistence helper did this before; reading the XML directly needs no scheduler.)
            // Empty text gives no ids.
            var result = new List<object>();
            if (!string.IsNullOrWhiteSpace(ressourceIdsXml))
            {
                foreach (var element in System.Xml.Linq.XElement.Parse(ressourceIdsXml).Elements("ResourceId"))
                {
                    string value = (string)element.Attribute("Value");
                    // A missing Type attribute, or a type name Type.GetType cannot resolve, falls
                    // back to string.
                    Type type = Type.GetType((string)element.Attribute("Type") ?? "System.String") ?? typeof(string);
                    result.Add(value == null ? null : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture));
                }
            }


            // Select is deferred, so each value is unboxed to int only when the caller enumerates
            // the result.
            return result.Select(o => (int) o);
        }

        /// <summary>
        /// String form of GetRessourceSelectQuery, building the same union, joins and filters as
        /// concatenated SQL text.
        /// </summary>
        public static string GetRessourceSelect(bool nurAktiveRessourcen, bool firmaFilterAktiv)
           {
            var mitarbieterName = GetMitarbeiterName();
            // An empty prefix leaves a plain "join", which is an inner join, so only resources
            // that have a GBRessource row are kept; otherwise "left join" keeps every unioned row.
            var inner = nurAktiveRessourcen ? string.Empty : "left ";
            // In a union the column names come from the first branch, so the fifth column is named
            // archiviert for every row. For employees it is 1 when gesperrt lies before the
            // current time in Central European Standard Time; vehicles and instruments put their
            // raw gesperrt value there.
            var query = "select a.*, gesperrt, sortierung from "
                        +"(select GBMitarbeiter.ID, " + mitarbieterName + ", " + (int)ResourceTyp.Mitarbeiter + 
                        " as Typ,GBMitarbeitergruppe.ID as Gruppe, cast (case when gesperrt<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE " + 
                        "'Central European Standard Time') then 1 else 0 end as bit) archiviert, foto, #Firma from gbmitarbeiter join gbadresse on #Adresse=gbadresse.id "+
                        "left outer join GBMitarbeitergruppe on GBmitarbeiter.#Mitarbeitergruppe=GBMitarbeitergruppe.ID";
            // Offsets keep ids from the three tables apart in one id space: employee 42 stays 42,
            // vehicle 42 becomes 1000042 and instrument 42 becomes 2000042, and these shifted ids
            // are what is joined to GBRessource.ID.
            query += " union all select ID+1000000, Name, " + (int) ResourceTyp.Kraftfahrzeug +
                     ", null, gesperrt, null as foto, #Firma from GBKraftfahrzeug";
            query += " union all select ID+2000000, Name, " + (int) ResourceTyp.Instrument +
                     ", null, gesperrt, null as foto, null as #Firma from GBInstrument ) a " + inner +
                     "join GBRessource on a.id=GBRessource.ID";

            var idFirma = GetFirmaId(firmaFilterAktiv);

            // -1 means no firm filter. With a filter, instrument rows drop out, because their
            // #Firma is null and null never equals the firm id.
            if (idFirma != -1)
            {
                query += " where #Firma=" + idFirma;
                if (nurAktiveRessourcen)
                    query += " and gesperrt=0";
            }
            else
            {
                if (nurAktiveRessourcen)
                    query += " where gesperrt=0";
            }

            return query;
        }

        public static Query GetRessourceSelectQuery(bool nurAktiveRessourcen,
                                          bool firmaFilterAktiv)
        {
            // Sets up the union and the outer select; the join and filters added below are applied
            // to this outer query.
            var result = GetRessourcenQuery();
            if (nurAktiveRessourcen)
            {
                // The inner join with WhereFalse("gesperrt") matches the "join ... where
                // gesperrt=0" of the string form.
                QueryJoinNurAktiveRessourcen(result);
            }
            else
            {
                QueryJoinRessourcen(result);
            }

            // Adds the firm condition after the join, so with both options it combines with the
            // gesperrt condition as in the string form.
            QuerySetFirma(result, firmaFilterAktiv);

            return result;
        }

        private static void QueryJoinRessourcen(Query result)
        {
            result.LeftJoin("GBRessource","a.ID", "GBRessource.ID", "=");
        }

        private static void QueryJoinNurAktiveRessourcen(Query result)
        {
            result.Join("GBRessource", "a.ID", "GBRessource.ID", "=", "inner join")
                  .WhereFalse("gesperrt");
        }

        private static void QuerySetFirma(Query result,
                                          bool firmaFilterAktiv)
        {
            var idFirma = GetFirmaId(firmaFilterAktiv);
            if (idFirma != -1)
            {
                result.Where(FirmaSpaltenName, idFirma);
            }
        }

        private static Query GetRessourcenQuery()
        {
            var fahrzeuge = GetFahrzeugQuery();
            var instrumente = GetInstrumentQuery();
            var mitarbeiter = GetMitarbeiterQuery();

            // The employee query owns the unions, so its branch comes first and gives the result
            // its column names.
            mitarbeiter.UnionAll(fahrzeuge)
                       .UnionAll(instrumente);

            return new Query().From(mitarbeiter, "a")
                              .Select("a.*", "gesperrt", "sortierung");
        }

        private static Query GetMitarbeiterQuery()
        {
            var mitarbieterName = GetMitarbeiterName();

            // The seven columns here (ID, name, Typ, Gruppe, archiviert, foto, #Firma) set the
            // count and order that the vehicle and instrument branches must match by position.
            return new Query("GBMitarbeiter")
                   .Select("GBMitarbeiter.ID")
                   .SelectRaw(mitarbieterName)
                   .SelectRaw($"{ResourceTyp.Mitarbeiter:D} AS Typ")
                   .Select("GBMitarbeitergruppe.ID AS Gruppe")

                   .SelectRaw("cast (case when gesperrt<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE " +
                       "'Central European Standard Time') then 1 else 0 end as bit) archiviert")

                   .Select("foto", FirmaSpaltenName)
                   .Join("GBAdresse", "#Adresse", "GBAdresse.ID", "=", "inner join")
                   .LeftJoin("GBMitarbeitergruppe", "GBMitarbeiter.#Mitarbeitergruppe", "GBMitarbeitergruppe.ID", "=")
                   ;
        }

        

        

        /// <summary>
        /// The raw null columns only hold the positions of Gruppe, foto and #Firma so that the
        /// union lines up with the employee branch.
        /// </summary>
        private static Query GetInstrumentQuery()
        {
            return new Query("GBInstrument")
                   .SelectRaw("ID+2000000")
                   .Select(NameSpaltenName)
                   .SelectRaw($"{ResourceTyp.Instrument:D}")
                   .SelectRaw("null")
                   .Select("gesperrt")
                   .SelectRaw("null  AS foto")
                   .SelectRaw("null AS #Firma")
                   ;
        }

        /// <summary>
        /// Same layout as the instrument branch, except that vehicles keep their own #Firma value.
        /// </summary>
        private static Query GetFahrzeugQuery()
        {
            return new Query("GBKraftfahrzeug")
                   .SelectRaw("ID+1000000")
                   .Select(NameSpaltenName)
                   .SelectRaw($"{ResourceTyp.Kraftfahrzeug:D}")
                   .SelectRaw("null")
                   .Select("gesperrt")
                   .SelectRaw("null  AS foto")
                   .Select(FirmaSpaltenName)
                   ;
        }


        /// <summary>
        /// Returns -1, meaning no firm filter, when filtering is switched off or the main form has
        /// no firm combobox.
        /// </summary>
        private static int GetFirmaId(bool firmaFilterAktiv)
        {
            int idFirma = -1;
            if (firmaFilterAktiv && GEObüroMain.gbform.FirmaFilterCombobox != null)
            {
                // Assumes SelectedValue holds a boxed int; the cast throws if it holds anything
                // else, null included.
                idFirma = (int) GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
            }

            return idFirma;
        }

        private static string GetMitarbeiterName()
        {
            // Without short names the name is built as "Nachname, Vorname": Nachname A and Vorname
            // B give "A, B", and a null Vorname gives just "A", because ', ' + null is null and
            // isnull turns it into ''. If Nachname is null the whole expression falls back to the
            // FirmaOhneLF expression.
            if (!GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBMitarbeiter"))
            {
                return$"isnull (Nachname + isnull(', ' + Vorname, ''), {new AdressDataManager().FirmaOhneLF}) Name";
            }

            return "GBMitarbeiter.Name";
        }
    }
}
