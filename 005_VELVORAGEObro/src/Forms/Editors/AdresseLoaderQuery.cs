/*
 * Supplies the SQL fragments (table, id column, column list and filter) that load GBAdresse rows
 * into a lookup editor. GetAdressSpalten maps column aliases to SQL expressions, and
 * ColumnSqlGenerator turns them into the select list. Only Name, Straße, the two person columns,
 * the text color and _PrintName get expressions here; the remaining aliases are added with a null
 * expression. The Name and _PrintName expressions are built by chaining ISNULL-wrapped parts
 * separated by ", ", trimming the stray separators, and replacing the whole text with
 * 'anonymisiert' for anonymized rows. Settings are fetched from the factory each time
 * SpaltenOhneID is read, so changes to the person-first option apply on the next load.
 */
using VELVORA.Core;
using VELVORA.Core.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using System;
using System.ComponentModel;
using System.Text;

namespace VELVORA.GEObüro.Forms.Editors
{
    public class AdresseLoaderQuery : ILoaderQuery
    {
        private const string tabellenNameAdresse = "GBAdresse";
        private readonly IAdressDataManager adressDataManager;
        private readonly Func<IGEObüroEinstellungen> einstellungenFactory;
        public bool WithKurznamen { get; set; }
        public bool NurMitKreditor { get; set; }

        public string TabellenName
        {
            get { return tabellenNameAdresse; }
        }

        public string IDName
        {
            get { return "ID"; }
        }

        public string SpaltenOhneID
        {
            get { return ColumnSqlGenerator.GetColumnSql(GetAdressSpalten(tabellenNameAdresse)); }
        }

        public string Joins
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Always includes the archived condition. NurMitKreditor adds a requirement that the
        /// creditor account is not null, combined with " AND ".
        /// </summary>
        public string Where
        {
            get
            {
                if (NurMitKreditor)
                {
                    return StringExtensions.JoinWithoutEmpty(" AND ", new string[]{ArchiviertCondition.GetArchiviertCondition(tabellenNameAdresse), "GBAdresse.#Konto#Kreditor is not null" });
                }
                return ArchiviertCondition.GetArchiviertCondition(tabellenNameAdresse);
            }
        }

        public string Order
        {
            get { return string.Empty; }
        }

        public AdresseLoaderQuery(IAdressDataManager adressDataManager, Func<IGEObüroEinstellungen> einstellungenFactory)
        {
            this.einstellungenFactory = einstellungenFactory;
            this.adressDataManager = adressDataManager;
        }

        /// <summary>
        /// Name includes the address, while _PrintName is built the same way but without street and
        /// place.
        /// </summary>
        private OrderedDictionary<string, string> GetAdressSpalten(string tabellenName)
        {
            var einstellungen = einstellungenFactory();
            string selectDisplayPart = GetAdressDisplayTextSelectQueryPart(adressDataManager, einstellungen.AdressenComboboxPersonZuerst, true);
            string printNamePart = GetAdressDisplayTextSelectQueryPart(adressDataManager, einstellungen.AdressenComboboxPersonZuerst, false);
            var spaltenOhneId = new OrderedDictionary<string, string>();
            spaltenOhneId.Add("Name", selectDisplayPart);
            spaltenOhneId.Add("Firma", null);
            spaltenOhneId.Add("Abteilung", null);
            spaltenOhneId.Add("PLZ", null);
            spaltenOhneId.Add("Ort", null);
            spaltenOhneId.Add("Straße", adressDataManager.Strasse);
            spaltenOhneId.Add("Person1", adressDataManager.Person);
            spaltenOhneId.Add("Person2", adressDataManager.Person2);
            spaltenOhneId.Add(ColoredLookUpEditConfigurator.TextFarbeColumnName, GetAdressTextFarbeSpalte());
            spaltenOhneId.Add("Anonym", null );
            spaltenOhneId.Add("Archiviert", null);
            spaltenOhneId.Add("Kurzname", null);
            spaltenOhneId.Add("_PrintName", printNamePart);
            return spaltenOhneId;
        }

        /// <summary>
        /// Chooses one of four color values from the archived flag and from whether the row has a
        /// parent address, and returns them as integers.
        /// </summary>
        public static string GetAdressTextFarbeSpalte()
        {
            return string.Format(@"
CASE WHEN Archiviert = 1 THEN 
	CASE WHEN #Adresse#Übergeordnet IS NULL THEN {0} 
	ELSE {1} END 
ELSE 
	CASE WHEN #Adresse#Übergeordnet IS NULL THEN {2} 
	ELSE {3} END 
END",
                     (int)ColoredLookUpTextFarben.Gesperrt,
                     (int)ColoredLookUpTextFarben.GesperrtUntergeordnet,
                     (int)ColoredLookUpTextFarben.Aktiv,
                     (int)ColoredLookUpTextFarben.AktivhUntergeordnet);
        }

        /// <summary>
        /// Parts are added in this order: short name, then company, department and persons (or
        /// persons first), then street and place.
        /// </summary>
        private string GetAdressDisplayTextSelectQueryPart(IAdressDataManager adressDataManager, bool personZuerstAusgeben, bool withAnschrift)
        {
            var stringBuilder = new StringBuilder();
            InitForQueryAdd(stringBuilder);
            AddKurzname(stringBuilder);
            AddFirmaUndAnsprechpartner(personZuerstAusgeben, stringBuilder);
            if (withAnschrift)
            {
                AddAnschrift(adressDataManager, stringBuilder);
            }

            var selectDatenPart = GetSelectAdressDaten(stringBuilder);
            return GetSelectPart(selectDatenPart);
        }

        private static void InitForQueryAdd(StringBuilder stringBuilder)
        {
            // The leading empty literal lets every part start with "+".
            stringBuilder.Append("''");
        }

        /// <summary>
        /// A SQL literal for comma plus space. TRIM removes those characters from both ends, e.g.
        /// "A, B, " becomes "A, B".
        /// </summary>
        private const string Separator = @"', '";
        private static string GetSelectAdressDaten(StringBuilder stringBuilder)
        {
            return string.Format("TRIM({0} FROM ({1}))",  Separator, stringBuilder);
        }

        private void AddKurzname(StringBuilder stringBuilder)
        {
            var kurzName = GetKurzname();
            Add(stringBuilder, kurzName, raw: false);
        }

        private string GetSelectPart(string selectDatenPart)
        {
            return "CASE WHEN anonym = 1 then 'anonymisiert' ELSE " + selectDatenPart + " END";
        }

        /// <summary>
        /// Place is appended raw, with no separator after it, so it always ends the text. Plz '10'
        /// and Ort 'O' give "10 O", and a null Plz gives just "O".
        /// </summary>
        private void AddAnschrift(IAdressDataManager adressDataManager, StringBuilder stringBuilder)
        {
            var strasse = GetStrasse(adressDataManager);
            Add(stringBuilder, strasse, raw: false);
            var ort = GetOrt();
            Add(stringBuilder, ort, raw: true);
        }

        private string GetStrasse(IAdressDataManager adressDataManager)
        {
            return adressDataManager.Strasse;
        }

        private string GetOrt()
        {
            return @" + TRIM(ISNULL(Plz + ' ','') + ISNULL(Ort,''))";
        }

        private void AddFirmaUndAnsprechpartner(bool personZuerstAusgeben, StringBuilder stringBuilder)
        {
            var firma = GetFirma(adressDataManager);
            var abteilung = GetAbteilung();
            var personen = GetPersonen();
            if (personZuerstAusgeben)
            {
                Add(stringBuilder, personen, raw: false);
                Add(stringBuilder, firma, raw: false);
                Add(stringBuilder, abteilung, raw: false);
            }
            else
            {
                Add(stringBuilder, firma, raw: false);
                Add(stringBuilder, abteilung, raw: false);
                Add(stringBuilder, personen, raw: false);
            }
        }

        /// <summary>
        /// raw appends the fragment as it is. Otherwise the part becomes "+ ISNULL(part + ', ' +
        /// '', '')", so a NULL column adds nothing and a non-null one is followed by ", ".
        /// </summary>
        private void Add(StringBuilder stringBuilder, string part, bool raw = false)
        {
            if (raw)
            {
                stringBuilder.Append(part);
            }
            else
            {
                var joinPart = BuildPart(part);

                stringBuilder.Append(joinPart);
            }
        }

        private string BuildPart(string beforeSeparator, string afterSeparator = "''", string nullValue = "''", string separator = null)
        {
            return "+ " + BuildFunction(beforeSeparator, afterSeparator, nullValue, separator);
        }

        private string BuildFunction(string beforeSeparator, string afterSeparator, string nullValue, string separator)
        {
            return "ISNULL(" + beforeSeparator + " + " + (separator ?? Separator) + " + " + afterSeparator + ", " + nullValue + ")";
        }

        /// <summary>
        /// Returns the Kurzname column only when WithKurznamen is set, otherwise an empty string.
        /// </summary>
        private string GetKurzname()
        {
            if (!WithKurznamen)
            {
                return string.Empty;
            }
            return "Kurzname";
        }
        private string GetFirma(IAdressDataManager adressDataManager)
        {
            return adressDataManager.FirmaOhneLF ?? "";
        }

        private string GetAbteilung()
        {
            return @"Abteilung";
        }

        /// <summary>
        /// The template escapes {0} and {1} as {{0}} and {{1}}. The first Format fills in the
        /// salutation numbers and texts, and leaves {0} (the salutation column) and {1} (the
        /// prefix) for the second Format. A null salutation yields '', and any value other than
        /// Herr or Frau yields the Divers text.
        /// </summary>
        private string GetPersonen()
        {
            var typConverter = TypeDescriptor.GetConverter(typeof(ANREDE));
            var personenPart = string.Format(@"
CASE
	WHEN {{0}} IS NULL THEN ''
	WHEN {{0}} = {0} THEN {{1}} + '{1}'
  WHEN {{0}} = {2} THEN {{1}} + '{3}'
	ELSE {{1}} + '{4}'
END",
                    (int)ANREDE.Herr, typConverter.ConvertToString(ANREDE.Herr),
                    (int)ANREDE.Frau, typConverter.ConvertToString(ANREDE.Frau),
                    typConverter.ConvertToString(ANREDE.Divers));
            var abschließenderSeparator = string.Format(personenPart, "#PAnrede", Separator);
            // If Vorname is NULL, the first person shows ", " plus the salutation text instead of
            // the first name.
            var vornameBuildPart = "ISNULL(', ' + Vorname," + abschließenderSeparator + ")"; //", Vorname"
            var nachnameBuildPart = "Nachname" + "+" + vornameBuildPart; //"Nachname + ', Vorname'"

            var personenPart2 = string.Format(personenPart, "#PAnrede#PAnrede2", "''");
            // The second person is dropped entirely when its surname, first name and salutation
            // are all NULL. Otherwise " und " is added, plus the second surname only if it differs
            // from the first. E.g. Nachname 'M', Vorname 'A', Vorname2 'B' with the same surname
            // gives "M, A und B".
            var nachnameBuildPart2 = BuildPart(@"' und '
		+ CASE WHEN Nachname2 IS NULL AND Vorname2 IS NULL AND #PAnrede#PAnrede2 IS NULL THEN NULL ELSE '' END
		+ CASE WHEN Nachname2<>Nachname AND Nachname2 IS NOT NULL THEN Nachname2 + ', ' ELSE '' END
		+ ISNULL(Vorname2," + personenPart2 + ") ", separator: "''");
            return nachnameBuildPart + nachnameBuildPart2;
        }
    }
}
