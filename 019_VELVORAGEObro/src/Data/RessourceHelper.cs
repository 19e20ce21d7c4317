/*
 * Builds the SQL that lists employees, vehicles and instruments as one resource result set, and
 * converts resource ID lists to and from the XML form that DevExpress Scheduler stores.
 * GetRessourceSelect writes the statement as a raw string. GetRessourceSelectQuery builds the same
 * shape with SqlKata from the three per-table queries. Both read the firm filter from the main
 * form and the name display setting from the global settings. The union's columns come in the
 * order ID, Name, Typ, Gruppe, archiviert/gesperrt, foto, #Firma.
 */
using System.Collections.Generic;
using System.Linq;
using VELVORA.GEObüro.Windows.Forms;
using SqlKata;
using DevExpress.Utils.Serializing;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Xml;

namespace VELVORA.GEObüro.Data
{
    public class RessourceHelper
    {
        /// <summary>
        /// The numeric values 0, 1 and 2 are what end up in the Typ column.
        /// </summary>
        public enum ResourceTyp
        {
            Mitarbeiter,
            Kraftfahrzeug,
            Instrument
        }

        public const string IdSpaltenName = "ID";
        public const string NameSpaltenName = "Name";
        public const string GruppeSpaltenName = "Gruppe";
        public const string TypSpaltenName = "Typ";
        public const string ArchiviertSpaltenName = "Archiviert";
        public const string FotoSpaltenName = "Foto";
        public const string GesperrtSpaltenName = "Gesperrt";
        public const string FirmaSpaltenName = "#Firma";

        /// <summary>
        /// For the IDs 5 and 7 this yields &lt;ResourceIds&gt; &lt;ResourceId Type="System.Int32"
        /// Value="5" /&gt; &lt;ResourceId Type="System.Int32" Value="7" /&gt;&lt;/ResourceIds&gt;.
        /// An empty sequence gives only the opening tag, a space and the closing tag.
        /// </summary>
        public static string CreateResourceIdString(IEnumerable<int> ressources)
        {
            return "<ResourceIds> " + string.Join(" ", ressources.Select(r =>
                "<ResourceId Type=\"System.Int32\" Value=\"" + r + "\" />")) + "</ResourceIds>";
        }

        public static IEnumerable<int> CreateRessourceIdList(string ressourceIdsXml)
        {
            // The helper fills the collection passed to its constructor, so the IDs are read from
            // ids, not from the result of FromXml.
            ResourceIdCollection ids = new ResourceIdCollection();
            AppointmentResourceIdCollectionXmlPersistenceHelper helper = new AppointmentResourceIdCollectionXmlPersistenceHelper(ids);
            object x = helper.FromXml(ressourceIdsXml);
            // The cast throws if FromXml returned a non-null object of another type; the value
            // itself is discarded.
            _ = (ResourceIdCollection)x;
            // Select is deferred, so the int cast runs only when the caller enumerates, and it
            // fails then for any ID that is not a boxed int.
            return  ids.Select(o => (int)o);
		}

        /// <summary>
        /// Liefert alle Ressourcen der Datenbank.
        /// </summary>
        /// <param name="nurAktiveRessourcen">Bestimmt, ob nur aktive (nicht gesperre) Ressourcen selektiert werden.</param>
        /// <param name="firmaFilterAktiv">Bestimmt, ob der Firmafilter (aus der Mainform) gültig ist.</param>
        /// <returns></returns>
        public static string GetRessourceSelect(bool nurAktiveRessourcen, bool firmaFilterAktiv)
        {
            string mitarbeiterName = GetMitarbeiterName();
		    // An inner join is used when only active resources are wanted and a left join
		    // otherwise, so rows without a GBRessource entry are kept only in the full list.
		    string resTyp = nurAktiveRessourcen ? string.Empty : "left ";
		        string sql = "select a.*, gesperrt, sortierung from (";
		        // archiviert is 1 when the employee's gesperrt date lies before the current time
		        // converted to Central European time. Vehicles and instruments put their own
		        // gesperrt value in that column instead.
		        sql += "select GBMitarbeiter.ID, " + mitarbeiterName + ", " + (int)ResourceTyp.Mitarbeiter + " as Typ,GBMitarbeitergruppe.ID as Gruppe, " +
			    "cast (case when gesperrt<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then 1 " +
			    "else 0 end as bit) archiviert, foto, #Firma from gbmitarbeiter join gbadresse on #Adresse=gbadresse.id " +
				"left outer join GBMitarbeitergruppe on GBmitarbeiter.#Mitarbeitergruppe=GBMitarbeitergruppe.ID";
		        // Vehicle and instrument IDs are offset by 1000000 and 2000000 so that they share
		        // one ID column with employees; for example, vehicle 5 becomes 1000005.
		        sql += " union all select ID+1000000, Name, " + (int)ResourceTyp.Kraftfahrzeug + ", null, gesperrt, null as foto, #Firma from GBKraftfahrzeug " +
			    "union all select ID+2000000, Name, " + (int)ResourceTyp.Instrument + ", null, gesperrt, null as foto, null as #Firma from GBInstrument ) a " + resTyp +
			    "join GBRessource on a.id=GBRessource.ID";

            var firmenId = GetFirmaId(firmaFilterAktiv);

            // A value of -1 means no firm filter. In that case the gesperrt condition becomes its
            // own where clause; otherwise it is appended after the firm condition.
            if (firmenId != -1)
            {
                sql += " where #Firma=" + firmenId;
                if(nurAktiveRessourcen)
                {
                    sql += " and gesperrt=0";
                }
            }
            else if (nurAktiveRessourcen)
            {
                sql += " where gesperrt=0";
            }

            return sql;
        }
        
	    /// <summary>
	    /// SqlKata form of the same statement. Here gesperrt is filtered with WhereFalse, and the
	    /// join type follows the same active/all rule.
	    /// </summary>
	    public static Query GetRessourceSelectQuery(bool nurAktiveRessourcen, bool firmaFilterAktiv)
	    {
		    var result = GetRessourcenQuery();
		    if (nurAktiveRessourcen)
		    {
			    QueryJoinNurAktiveRessourcen(result);
		    }
		    else
		    {
			    QueryJoinRessourcen(result);
		    }

		    QuerySetFirma(result, firmaFilterAktiv);
		    return result;
	    }

	    private static void QueryJoinRessourcen(Query result)
	    {
		    result.LeftJoin("GBRessource", "a.ID", "GBRessource.ID");
	    }

	    private static void QueryJoinNurAktiveRessourcen(Query result)
	    {
		    result
			    .Join("GBRessource", "a.ID", "GBRessource.ID")
			    .WhereFalse("gesperrt");
	    }

	    private static void QuerySetFirma(Query result, bool firmaFilterAktiv)
	    {
		    var firmenId = GetFirmaId(firmaFilterAktiv);
		    if (firmenId != -1)
		    {
			    result.Where(FirmaSpaltenName, firmenId);
		    }
	    }

	    private static Query GetRessourcenQuery()
	    {
		    var fahrzeug = GetFahrzeugQuery();
		    var instrument = GetInstrumentQuery();
		    var mitarbeiter = GetMitarbeiterQuery();

		    // UnionAll adds to mitarbeiter itself, which then serves as the derived table a.
		    // Column names come from this first branch, so the other branches need no aliases.
		    mitarbeiter
			    .UnionAll(fahrzeug)
			    .UnionAll(instrument);

		    return new Query()
			    .From(mitarbeiter,"a")
			    .Select("a.*", "gesperrt", "sortierung");
	    }

	    private static Query GetMitarbeiterQuery()
	    {
		    var mitarbeiterName = GetMitarbeiterName();
		    return new Query("GBMitarbeiter")
			    .Select("GBMitarbeiter.ID")
			    .SelectRaw($"{mitarbeiterName}")
			    .SelectRaw($"{ResourceTyp.Mitarbeiter:D} AS {TypSpaltenName}")
			    .Select($"GBMitarbeitergruppe.ID AS {GruppeSpaltenName}")
			    .SelectRaw("cast (case when gesperrt<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') then 1 else 0 end as bit) archiviert")
			    .Select("foto", FirmaSpaltenName)
			    .Join("GBAdresse", "#Adresse", "GBAdresse.ID", "=", "inner join")
			    .LeftJoin("GBMitarbeitergruppe", "GBMitarbeiter.#Mitarbeitergruppe", "GBMitarbeitergruppe.ID");
        }
	    private static Query GetInstrumentQuery()
	    {
		    return new Query("GBInstrument")
			    .SelectRaw($"ID+2000000")
			    .Select(NameSpaltenName)
			    .SelectRaw($"{ResourceTyp.Instrument:D}")
			    .SelectRaw("null")
			    .Select("gesperrt")
			    .SelectRaw("null  AS foto")
			    .SelectRaw($"null AS {FirmaSpaltenName}");
        }

	    private static Query GetFahrzeugQuery()
	    {
		    return new Query("GBKraftfahrzeug")
			    .SelectRaw($"ID+1000000")
			    .Select(NameSpaltenName)
			    .SelectRaw($"{ResourceTyp.Kraftfahrzeug:D}")
			    .SelectRaw("null")
			    .Select("gesperrt")
			    .SelectRaw("null  AS foto")
			    .Select(FirmaSpaltenName);
        }

	    private static int GetFirmaId(bool firmaFilterAktiv)
	    {
		    var firmenId = -1;
		    // The filter applies only when it is requested and the combobox exists. SelectedValue
		    // must then hold a boxed int, or the unboxing cast throws.
		    if (firmaFilterAktiv && GEObüroMain.gbform.FirmaFilterCombobox != null)
		    {
			    firmenId = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
		    }

		    return firmenId;
	    }

	    private static string GetMitarbeiterName()
		{
		    // With the short-name setting on, the stored Name column is used. Otherwise the name
		    // is built as 'Nachname, Vorname': Nachname A and Vorname B give 'A, B', a NULL
		    // Vorname leaves just the Nachname, and a NULL Nachname falls back to the firm
		    // expression.
		    if (GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBMitarbeiter"))
		    {
			    return "GBMitarbeiter.Name";
		    }
		    else
		    {
			    var dataManager = new AdressDataManager();
			    return $"isnull (Nachname + isnull(', ' + Vorname, ''), {dataManager.FirmaOhneLF}) Name";
		    }
	    }


    }
}
