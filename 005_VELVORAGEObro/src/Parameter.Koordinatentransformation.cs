/*
 * Holds part of the office-wide settings object: properties shown in a localized property grid,
 * most backed by fields that get a default on first read. When the AuftragsTrafo setter receives a
 * system with a different name, it asks the user, loads every GBAuftrag row that has both
 * coordinates, converts each row in two steps that pass through GeoMapData.GoogleSystem, and
 * writes the rows back unless the run was aborted. DatevOptions returns either a global Datev or a
 * per-company one read from GBFirma, depending on the main form's company filter. Outside loading,
 * Amt can only change from false to true, and only after the user confirms.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Xml;
using System.Xml.Serialization;

using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.IO;
using VELVORA.Core.Xml;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.KoStat;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.SFibu;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.Contracts.Tagebuch;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.IO.SFibuExport;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Windows;
using VELVORA.Terminkalender.Contracts;

using NLog;


namespace VELVORA.GEObüro
{
    /// <summary>
    /// Für Standard-System-Einstellungen
    /// </summary>
    public partial class Parameter
    {
        #region ####################  GEObüroEinstellungen  #######################

        public partial class GEObüroEinstellungen : Konfiguration, ITechnischeDatenProgramme,
                                            ISteuerInfo,
                                            IGEObüroEinstellungen,
                                            IKoordinatenProcessor,
                                            IRechnungsOptionenKonfiguration,
                                            IBasisPfad,
                                            ITagegeldAutomatikParameter,
                                            IKoStatKonfiguration,
                                            ITagebuchParameter,
                                            IMahnInfo
                                                
        {
            #region ----------------- Auftragsliste ------------------------

            /// <summary>
            /// die Vorgangsart, die beim Kopieren eines Auftrags erzeugt wird
            /// </summary>
            [ml_Category(958, "Auftrag")]
            [ml_Description(5307, "beim Kopieren eines Auftrags wird ein Vorgang mit der hier eingestellten Vorgangsart erzeugt.")]
            [ml_DisplayName(5308, "Vorgangsart Kopieren")]
            public Vorgangsart VorgangsartKopie
            {
                // Reading while the field is null converts "AUFKOPIE" and caches the result in the
                // field. Later reads return that same instance. Assigning null brings the default
                // back on the next read.
                get
                {
                    if (vorgangsartKopie == null)
                        vorgangsartKopie = Vorgangsart.Convert("AUFKOPIE");
                    return vorgangsartKopie;
                }
                set { vorgangsartKopie = value; }
            }
        
            /// <summary>
            /// Setter-only bridge into the same vorgangsartKopie field that VorgangsartKopie uses;
            /// the getter always returns null. Only string values are handled, and any other value
            /// type is ignored.
            /// </summary>
            [Browsable(false)]
            public object VorgangsartAuftragsKopie
            {
                get { return null; }
                set 
                {
                    if (value is string)
                    {
                        try
                        {
                            // The Vorgang control is created with a null argument only so that
                            // SetVorgangsart can turn the text into a VorgangsartId. If any step
                            // throws, the empty catch keeps the previous vorgangsartKopie.
                            VELVORA.GEObüro.Windows.Forms.Controls.Vorgang v = new VELVORA.GEObüro.Windows.Forms.Controls.Vorgang(null);
                            v.SetVorgangsart(value as string);
                            vorgangsartKopie = new Vorgangsart(v.VorgangsartId);
                        }
                        catch { }
                    }
                }
            }

            /// <summary>
            /// die Vorgangsart, die beim Verschmelzen eines Auftrags erzeugt wird
            /// </summary>
            [ml_Category(958, "Auftrag")]
            [ml_Description(5309, "beim Verschmelzen eines Auftrags wird ein Vorgang mit der hier eingestellten Vorgangsart erzeugt.")]
            [ml_DisplayName(5310, "Vorgangsart Verschmelzen")]
            public Vorgangsart VorgangsartVerschmelzen
            {
                // Works like VorgangsartKopie, but with the "AUFVERSCHMELZ" default. The default
                // is cached on first read, so null is never returned.
                get
                {
                    if (vorgangsartVerschmelzen == null)
                        vorgangsartVerschmelzen = Vorgangsart.Convert("AUFVERSCHMELZ");
                    return vorgangsartVerschmelzen;
                }
                set { vorgangsartVerschmelzen = value; }
            }



            #endregion

            #region ------------------- Auftragsdialog ------------------------


            /// <summary>
            /// DefaultValue is only metadata for the property grid and serializers. The attribute
            /// itself assigns nothing to this auto-property.
            /// </summary>
            [ml_Category(958, "Auftrag")]
            [DisplayName("Abfrage zur Auftragsnummer-Neuvergabe")]
            [Description("Legt fest, ob beim Ändern einer Auftragsart am Auftrag eine Frage zur Neuvergabe der Auftragsnummer erscheinen soll.")]
            [TypeConverter(typeof(Core.ComponentModel.JaNeinConverter))]
            [DefaultValue(true)]
            public bool AbfrageÄnderungAuftragsnummer { get; set; }

            [ml_Category(958, "Auftrag")]
            [DisplayName("Abfrage zur Betreff-Änderung")]
            [Description("Legt fest, ob beim Ändern einer Auftragsart am Auftrag eine Frage zur Neuvergabe des Betreffs erscheinen soll.")]
            [TypeConverter(typeof(Core.ComponentModel.JaNeinConverter))]
            [DefaultValue(true)]
            public bool AbfrageÄnderungAuftragsbetreff { get; set; }

            [ml_Category(958, "Auftrag")]
            [ml_Description(5298, "Bestimmt, ob beim Zuweisen eines Auftrags zu einem Lagerort eine Bemerkung eingegeben werden soll oder nicht.")]
            [ml_DisplayName(5297, "Lagerort Bemerkung")]
            [TypeConverter(typeof(Core.ComponentModel.JaNeinConverter))]
            [DefaultValue(true)]
            public bool LagerortBemerkungEingeben { get; set; }



            [ml_Category(958, "Auftrag")]
            [ml_Description(5299, "Bestimmt ob das Feld 'Bearbeiter' der Registerkarte 'Bemerkungen' editierbar sein soll oder nicht.")]
            [ml_DisplayName(5300, "Bearbeiter Bemerkungen editierbar")]
            [TypeConverter(typeof(Core.ComponentModel.JaNeinConverter))]
            [DefaultValue(true)]
            public bool BearbeiterBemerkungEnabled { get; set; }



            /// <summary>
            /// An empty stored value is swapped for the localized default format (text 1938) on
            /// read. For example, after assigning "" the next get returns "Art: %a Objekt: %o Lage:
            /// %l" or its translation, so the format can't be left empty.
            /// </summary>
            [ml_Category(958, "Auftrag")]
            [ml_Description(5301, "Beschreibung des Formats für das Stammdatenanzeigefeld im Dialog 'Auftrag bearbeiten'. " +
                                  "Folgende Daten können ausgegeben werden: %a=Art %o=Objekt %l=Lagebezeichnung %g=Gemarkung %fl=Flur %fs=Flurstück " +
                                  "%ak=Kurzbezeichnung Auftragsart")]
            [ml_DisplayName(5302, "Stammdaten-Anzeigeformat")]
            public string StammdatenAnzeigeformat
            {
                get
                {
                    if (stammdatenAnzeigeformat.Length == 0)
                        stammdatenAnzeigeformat = global::VELVORA.GEObüro.ML.ml.ml_string(1938, "Art: %a Objekt: %o Lage: %l");
                    return stammdatenAnzeigeformat;
                }
                set { stammdatenAnzeigeformat = value; }
            }

            /// <summary>
            /// Without an assignment, the auto-property holds the enum's zero value. DefaultValue
            /// only marks Aufsteigend as the grid's reset value.
            /// </summary>
            [ml_Category(958, "Auftrag")]
            [ml_Description(5305, "Sortierrichtung der Aufträge der Combobox.")]
            [ml_DisplayName(5306, "Sortierung der Auftrags-Combobox")]
            [DefaultValue(AuftragsSortierung.Aufsteigend)]
            public AuftragsSortierung AuftragsComboboxSortierung { get; set; }

            #endregion ----------Auftragsliste

            #region ----------------- Koordinatentransformation -------------
            /// <summary>
            /// Hidden from the grid. The getter always rebuilds the path with BuildPath(null,
            /// @"install\NAD"), and the empty setter drops any assigned value. Both
            /// ProjectionConversion objects in KoordinatenTransformieren read their data from this
            /// directory.
            /// </summary>
            [ml_Category(958, "Auftrag")]
            [Editor(typeof(VerzeichnisEditor), typeof(UITypeEditor))]
            [ml_DisplayName(5293, "Koordinatensysteme-Pfad")]
            [ml_Description(5294, "Verzeichnis, in dem sich die Koordinaten-Transformations-Daten befinden.")]
            [Browsable(false)]
            public string TrafoPfad { get { return BuildPath(null, @"install\NAD"); } set {} }
            

            [ml_Category(958, "Auftrag")]
            [ml_DisplayName(5295, "Koordinatensystem")]
            [ml_Description(5296, "Koordinatensystem der Auftragsdaten.")]
            public TrafoKoordinatensystem AuftragsTrafo
            {
                // The lazy default is stored in the field, so after the first read auftragsTrafo
                // is non-null. A later assignment with a different name then triggers the
                // transformation prompt in the setter.
                get 
                {
                    // When unset, this defaults to "velvora:gk3-d".
                    if (auftragsTrafo == null)
                        auftragsTrafo = new TrafoKoordinatensystem("velvora:gk3-d");
                    return auftragsTrafo;
                }
                // The prompt and database work happen only when a system is already stored and the
                // new Name differs. When the field is still null, or the names match, execution
                // goes straight to the plain assignment at the end.
                set 
                {
                    if (auftragsTrafo != null && 
                        auftragsTrafo.Name != value.Name)
                    {
                        IUserCommunicator uc = CoreFactory.CreateUserCommunicator();
                        String title = "Koordinaten transformieren";

                        // If the user says no, the stored coordinates stay as they are and only
                        // the selected system changes.
                        if (AskShouldTransform(uc, title, auftragsTrafo, value))
                        {
                            // The adapter and the table are disposed when this block ends, whether
                            // the rows were written back or not.
                            using (OleDbDataAdapter da = CreateDataAdatperForTransformation())
                            {
                                using (DataTable t = new DataTable())
                                {
                                    // All matching rows are loaded into memory before any
                                    // conversion, so no row is written while the loop is still
                                    // running.
                                    LoadTransformationData(da, t);
                                    bool abbruch = false;
                                    // Any exception from the conversion sets abbruch. This
                                    // includes the rethrow that happens when the user chooses to
                                    // abort after a failed row.
                                    try
                                    {
                                        KoordinatenTransformieren(value, uc, title, t);
                                    }
                                    catch 
                                    {
                                        abbruch = true;
                                    }

                                    // After an abort, Update is skipped, so none of the in-memory
                                    // changes reach the database. The new system is still stored
                                    // and the method returns early.
                                    if (abbruch)
                                    {
                                        ShowInfoThatNoDataWasSaved(uc, title);
                                        auftragsTrafo = value;
                                        return;
                                    }
                                        
                                    // Only reached when the loop finished. Rows whose conversion
                                    // failed and that the user chose to skip keep their original
                                    // values, because they were never changed.
                                    WriteTransformationData(da, t);
                                }
                            }
                        }
                    }

                    auftragsTrafo = value;
                }
            }

            private void ShowInfoThatNoDataWasSaved(IUserCommunicator userCommunicator, string title)
            {
                userCommunicator.Info(title, "Die Koordinatentransformation wurde abgebrochen. " +
                                             "Die Auftragskoordinaten wurden nicht verändert.");
            }

            /// <summary>
            /// Update sends the table's changed rows back through the commands attached to the
            /// adapter.
            /// </summary>
            private static void WriteTransformationData(OleDbDataAdapter da, DataTable t)
            {
                da.Update(t);
            }

            /// <summary>
            /// AddWithKey brings the source's primary-key information into the table schema during
            /// Fill. This lets the rows be matched by ID when they are written back.
            /// </summary>
            private static void LoadTransformationData(OleDbDataAdapter da, DataTable t)
            {
                da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                da.Fill(t);
            }

            /// <summary>
            /// Nummer is a display value: "+Abschnitt" is appended when Abschnitt is set, and
            /// Coalesce turns a NULL sum into ''. For example, Nummer "1234" with Abschnitt 2 gives
            /// "1234+2", and with NULL it gives "1234". The value is used only in the error
            /// message. The WHERE clause makes sure both coordinate columns are non-null for the
            /// double casts.
            /// </summary>
            private OleDbDataAdapter CreateDataAdatperForTransformation()
            {
                string sql = @"
select ID, Rechtswert, Hochwert, Nummer + Coalesce('+' + cast(Abschnitt as varchar),'') Nummer
FROM GBAuftrag
WHERE Rechtswert IS NOT NULL and Hochwert IS NOT NULL";
                OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(sql);
                // The CommandBuilder instance isn't kept. Constructing it over the adapter is its
                // only use here.
                new CommandBuilder(da, true, false);
                return da;
            }

            /// <summary>
            /// The returned bool is the user's answer. true means the existing coordinates are to
            /// be converted from oldSystem to newSystem.
            /// </summary>
            private static bool AskShouldTransform(IUserCommunicator userCommunicator, string title, TrafoKoordinatensystem oldSystem, TrafoKoordinatensystem newSystem)
            {
                return userCommunicator.Question(title, "Sollen bereits vorhandene Koordinaten (" + oldSystem.Name +
                                            ") in das neue Koordinatensystem (" + newSystem.Name + ") transformiert werden?", true, null);
            }

            /// <summary>
            /// Converts from auftragsTrafo to GoogleSystem, then from GoogleSystem to the target
            /// system. This depends on the setter assigning auftragsTrafo only after this call
            /// returns, so the field still names the old system here. The DataTable rows are
            /// changed in place.
            /// </summary>
            private void KoordinatenTransformieren(TrafoKoordinatensystem value,  IUserCommunicator userCommunicator, string title, DataTable t)
            {
                using (VELVORA.Trafo.ProjectionConversion trafo1 = new VELVORA.Trafo.ProjectionConversion(
                                            TrafoPfad,
                                            auftragsTrafo.Name, 
                                            VELVORA.GEObüro.GeoMap.GeoMapData.GoogleSystem))
                {
                    using (VELVORA.Trafo.ProjectionConversion trafo2 = new VELVORA.Trafo.ProjectionConversion(
                                            TrafoPfad,
                                            VELVORA.GEObüro.GeoMap.GeoMapData.GoogleSystem,
                                            value.Name))
                    {
                        // One Koordinaten object is reused for every row. Trafo changes it in
                        // place, so the error message shows coord as it was when the exception
                        // occurred; after a failure in trafo2 these are the values between the two
                        // steps.
                        VELVORA.Trafo.Koordinaten coord = new VELVORA.Trafo.Koordinaten();
                        foreach (DataRow r in t.Rows)
                        {
                            try
                            {
                                // The casts require the columns to arrive as double. Any other
                                // type throws and is handled like a failed conversion.
                                coord.x = (double)r["Rechtswert"];
                                coord.y = (double)r["Hochwert"];
                                trafo1.Trafo(coord);
                                trafo2.Trafo(coord);

                                // A row is overwritten only after both steps succeed.
                                r["Rechtswert"] = coord.x;
                                r["Hochwert"] = coord.y;
                            }
                            catch (Exception er)
                            {
                                string auftrag = r["Nummer"].ToString();
                                string qu = "Die Koordinaten '" + coord.x + " ; " +
                                            coord.y + "' des Auftrag '" + auftrag + "' konnten nicht transformiert werden.\r\n\r\n" +
                                            "Fehlermeldung:\r\n" + er.Message + "\r\n\r\n" +
                                            "Wollen Sie die Transformation abbrechen?\r\n";
                                // Answering yes rethrows, which ends the whole run through the
                                // catch in the setter. Answering no skips this row and continues
                                // with the next one.
                                if (userCommunicator.Question(title, qu, true, null))
                                    throw;
                            }
                        }
                    }
                }
            }


            /// <summary>
            /// Prüft ob ein Pefix (z.B. "34") in der Koordinate vorhanden ist.
            /// Falls dieser vorhanden ist wird der Prefix abgetrennt und somit nur der 
            /// echte Koordinatenwert zurückgegeben.
            /// </summary>
            /// <param name="koordinate"></param>
            /// <returns></returns>
            public double TrimKoordinatePrefix(double koordinate)
            {
                // Values with exactly eight integer digits lose their two leading digits. For
                // example, 34512345.67 becomes (int) 34512345, divided by 1000000 gives 34, which
                // becomes 34000000, leaving 512345.67. Values below 10000000 or at 100000000 and
                // above, including negatives, are returned unchanged.
                if (koordinate >= 10000000.0 && koordinate < 100000000.0)
                {
                    int prefix = (int)koordinate / 1000000;
                    prefix *= 1000000;
                    koordinate -= prefix;
                }

                return koordinate;
            }

            /// <summary>
            /// Read-only interface view of AuftragsTrafo. Reading it triggers the same lazy default
            /// and caching.
            /// </summary>
            [Browsable(false)]
            public GEObüro.Contracts.Data.ITrafoKoordinatensystem KoordinatensystemDerAuftragsdaten
            {
                get { return AuftragsTrafo; }
            }
            #endregion ------------Koordinatentransformation

            #region ------------------- Finanzbuchhaltung ----------------------
            [ml_Category(1258, "Finanzbuchhaltung")]
            [TypeConverter(typeof(GenericExpandableObjectConverter<Datev>))]
            [ml_DisplayName(5270, "DATEV-Einstellungen")]
            [ml_Description(5271, "Definition der Variablen, die zum Export von " +
                "Rechnungsdaten ins DATEV-Format benötigt werden.\n" +
                "Wenn BSMULTI lizensiert ist, sind diese Einstellungen firmenabhängig.")]
            public Datev DatevOptions
            {
                get
                {
                    // The per-company branch is used only when not saving, LizenzManager is
                    // non-null, and the filter combobox holds a positive int. In every other case
                    // the single global _datev is returned.
                    if (!saving &&
                        VELVORA.GEObüro.Windows.Forms.GEObüroMain.LizenzManager != null &&
                        VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue is int &&
                        (int)VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue > 0)
                    {
                        // The cached company object is reused until the selected company ID
                        // changes. For example, moving the filter from company 3 to company 5 runs
                        // the query again, while reselecting 5 does not.
                        if (_datevBSMULTI == null || 
                            _datevBSMULTI.FirmaID !=
                            (int)VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue)
                        {
                            // The selected ID is read again on each use, and for each call
                            // ExecuteScalar returns the _datevXML value of that one GBFirma row.
                            object datevXml = GBDB.Instance.CreateCommand("select _datevXML from GBFirma where GBFirma.ID = " + VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue.ToString())
                                                    .ExecuteScalar();
                            // A null or empty _datevXML column clears the cache, so the block
                            // below replaces it with a default Datev tagged with the selected
                            // company's ID.
                            if(!string.IsNullOrEmpty(datevXml as string))
                            {
                                // FirmaID is set on the deserialized object so that the cache
                                // check above matches on the next read.
                                _datevBSMULTI = (Datev)VELVORA.Core.Xml.Serializer.XmlTo(datevXml as string,typeof(Datev));
                                _datevBSMULTI.FirmaID = (int)VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;
                            }
                            else
                            {
                                _datevBSMULTI = null;
                            }
                        }
                        // The default Datev is only cached here and isn't written to GBFirma by
                        // this getter.
                        if (_datevBSMULTI == null)
                        {
                            _datevBSMULTI = new Datev() { FirmaID = (int)VELVORA.GEObüro.Windows.Forms.GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue };
                        }
                        return _datevBSMULTI;
                    }
                    else
                    {
                        // The global object is created on first use, so this branch never returns
                        // null.
                        if (_datev == null)
                        {
                            _datev = new Datev();
                        }
                        return _datev;
                    }
                }
                // Assigning always replaces the global _datev and clears the per-company cache.
                // While a company is selected, the next get reloads that company's data from
                // GBFirma instead of returning the assigned value.
                set
                {
                    _datev = value;
                    _datevBSMULTI = null;
                }
            }

            #endregion ------------- Finanzbuchhaltung

            #region IBasisPfad Members

            /// <summary>
            /// The `as int?` pattern yields the address only when Büroadresse holds a boxed int.
            /// For null or any other type, the result is null.
            /// </summary>
            public System.Nullable<int> GetRechnungsAbsenderAdresse()
            {
                return Büroadresse as int?;
            }

            #endregion

            #region ------------ Büroinformationen ------------------------
            /// <summary>
            /// die Büroadresse
            /// </summary>
            [ml_Category(5177, "Büroinformationen")]
            [ml_Description(5273, "Angabe der zum eigenen Büro gehörigen Hauptadresse.")]
            [ml_DisplayName(5272, "Büro-Adresse")]
            [TypeConverter(typeof(AdressConverter))]
            [Editor(typeof(AdressEditor), typeof(UITypeEditor))]
            public Object Büroadresse
            {
                // Both accessors use the same "#Adresse" key, so get and set refer to the same
                // entry.
                get { return getFirmaVariable("#Adresse", büroadresse); }
                set { setFirmaVariable("#Adresse", ref büroadresse, value); }
            }


            /// <summary>
            /// Stammnummer
            /// </summary>
            [ml_Category(5177, "Büroinformationen")]
            [ml_Description(5274, "Stammnummer, die vom Arbeitsamt vergeben wird.")]
            [ml_DisplayName(1562, "Stammnummer")]
            public string Stammnummer
            {
                // If the stored value isn't a string, `as string` turns it into null.
                get { return getFirmaVariable("Stammnummer", stammnummer) as string; }
                set { setFirmaVariable("Stammnummer", ref stammnummer, value); }
            }

            /// <summary>
            /// Aktiviert  die Amtsleistungen, falls diese noch nicht aktiviert waren.
            /// </summary>
            public void ActivateAmtsleistung()
            {
                // Sets the field directly, skipping the confirmation dialog and the one-way check
                // in the Amt setter.
                amt = true;
            }
            /// <summary>
            /// Amtsleistung aktiv
            /// </summary>
            [ml_Category(674, "Allgemein")]
            [DisplayName("Amtsleistungen aktiv")]
            [Description("Gibt an, ob in den Abrechnungsmodulen Amts-Leistungen verwendet werden sollen.\r\n" +
                "Wenn der Wert 'Ja' ist lässt sich dieser nicht mehr auf 'Nein' ändern!")]
            [DefaultValue(false)]
            [RechnungsdatenAttribute()]
            [TypeConverter(typeof(Core.ComponentModel.JaNeinConverter))]
            [VELVORA.Core.ComponentModel.PropertyOrder(1)]
            public bool Amt
            {
                get
                {
                    return amt;
                }
                // While the loading flag is set, any value is taken, including false. Otherwise a
                // true value is final and all later assignments are ignored. Assigning false while
                // it is false does nothing.
                set
                {
                    if(loading)
                    {
                        amt = value;
                        return;
                    }
                    else if (amt == true)
                        return;
                    else
                        if (value == true)
                        {
                            IUserCommunicator userCommunicator = CoreFactory.CreateUserCommunicator();
                            // The answer is a nullable bool. Only an explicit true activates the
                            // feature; false or null leaves Amt at false.
                            bool? answer = userCommunicator.WarningWithConfirmation(
                                "Abrechnungsmodule",
                                "VORSICHT!\r\n" +
                                "Wenn Sie diese Einstellung aktivieren werden die Artikelformate für die Amtsnutzung importiert.\r\n" +
                                "Dies überschreibt Ihre vorhandenen Artikelformate und aktiviert zusätzliche Leistungen.\r\n" +
                                "Führen Sie dies bitte nur dann aus, wenn Sie außschließlich nur Amtsleistungen nutzen möchten!\r\n\r\n",
                                "Mir ist bewußt, dass diese Einstellung nicht rückgängig gemacht werden kann.");
                            if (answer == true)
                            {
                                ActivateAmtsleistung();
                                userCommunicator.Info("Abrechnungsmodule", "Die Amtsleistungen sind nun aktiv.\r\nUm diese nutzen zu können, starten Sie bitte GEObüro neu.");
                            }

                        }
                }
            }
            // Amtsleistung Ende

            /// <summary>
            /// Overrides: Pfad zur Auswertung.xlst
            /// </summary>
            [ml_Category(5177, "Büroinformationen")]
            [DisplayName("Statistik für Ämter Excel-Datei")]
            [Description("Gibt den Datei-Pfad zur Auswertung.xlt für die Statistik für Ämter an.")]
            [DefaultValue(null)]
            [Editor(typeof(FileNameEditor), typeof(UITypeEditor))]
            [VELVORA.Core.ComponentModel.PropertyOrder(2)]
            public String AmtAuswertungExcelPath { get; set; }

            [ml_Category(5177, "Büroinformationen")]
            [DisplayName("LOG-Datei für BSAMT automatisch öffnen")]
            [Description("Gibt an, ob die Log-Datei die beim ersellen der Statistik für Ämter erstellt wird, automatisch geöffnet wird.")]
            [DefaultValue(false)]
            [TypeConverter(typeof(Core.ComponentModel.JaNeinConverter))]
            [VELVORA.Core.ComponentModel.PropertyOrder(3)]
            public bool OpenBsamtLog { get; set; }

            #endregion  --------- Büroinformationen
      
            #region ------------- Schnittstelle zur Stadtkasse -------------------

            /// <summary>
            /// Selects which city-treasury export format is written. The value keine is the grid's
            /// reset value.
            /// </summary>
            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_Description(5277, "Hiermit kann bestimmt werden welches Format erzeugt werden soll.")]
            [ml_DisplayName(5276, "Ausgabeformat")]
            [DefaultValue(SFIBUFormat.keine)]
            public SFIBUFormat SFibuFormat { get; set; }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_Description(5278, "legt fest, ob beim endgültigen Auswerten des Rechnungsbuches die zugehörigen Rechnungen " +
                                  "automatisch geschlossen werden sollen. Diese Einstellung ist nur relevant, wenn eine Schnittstelle zur Stadtkasse aktiv ist.")]
            [ml_DisplayName(5279, "Rechnungen automatisch schließen")]
            [TypeConverter(typeof(Core.ComponentModel.JaNeinConverter))]
            [DefaultValue(false)]
            public bool VorgängeSchliessen { get; set; }

            /// <summary>
            /// Like most interface settings below, this is a plain pass-through property with no
            /// lazy default, so it returns null until a value is assigned.
            /// </summary>
            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5280, "BENDA")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public BWEinstellungen SFibuBwEinstellungen { get { return sFibuBwEinstellungen; }  set { sFibuBwEinstellungen = value; } }
            
            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5281, "NKD_F")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public NWEinstellungen SFibuNwEinstellungen { get { return sFibuNwEinstellungen; } set { sFibuNwEinstellungen = value; } }
            
            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5282, "INFOMA")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public INFOMAEinstellungen SFibuInfomaEinstellungen { get { return sFibuInfomaEinstellungen; } set { sFibuInfomaEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5283, "INFOMA_DOPPIK")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public INFOMADOPPIKEinstellungen SFibuInfomaDoppikEinstellungen { get { return sFibuInfomaDoppikEinstellungen; } set { sFibuInfomaDoppikEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5284, "CIP")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public CIPEinstellungen SFibuCipEinstellungen 
            {
                // On the first read while the field is null, the object is filled from the type's
                // static Converter() and cached, so this property never returns null.
                get
                {
                    if (sFibuCipEinstellungen == null)
                        sFibuCipEinstellungen = CIPEinstellungen.Converter();
                    return sFibuCipEinstellungen;
                }
                
                set { sFibuCipEinstellungen = value; } 
            }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5285, "AKD-F")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public AKDFEinstellungen SFibuAkdfEinstellungen
            {
                // Works like SFibuCipEinstellungen: null is replaced once with
                // AKDFEinstellungen.Converter() and then cached.
                get
                {
                    if (sFibuAkdfEinstellungen == null)
                        sFibuAkdfEinstellungen = AKDFEinstellungen.Converter();
                    return sFibuAkdfEinstellungen;
                }

                set { sFibuAkdfEinstellungen = value; }
            }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [DisplayName("HIZ2")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public Hiz2Einstellungen SFibuHiz2Einstellungen
            {
                // Works like SFibuCipEinstellungen: null is replaced once with
                // Hiz2Einstellungen.Converter() and then cached.
                get
                {
                    if (sFibuHiz2Einstellungen == null)
                        sFibuHiz2Einstellungen = Hiz2Einstellungen.Converter();
                    return sFibuHiz2Einstellungen;
                }

                set { sFibuHiz2Einstellungen = value; }
            }

            /// <summary>
            /// Plain pass-through property; it stays null until a value is assigned.
            /// </summary>
            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(4548, "SAP")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public SAPEinstellungen SFibuSapEinstellungen { get { return sFibuSapEinstellungen; } set { sFibuSapEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5286, "SAP MDAT-IDAT")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public SAP_MDAT_IDATEinstellungen SFibuSap_MDAT_IDATEinstellungen { get { return sFibuSap_MDAT_IDATEinstellungen; } set { sFibuSap_MDAT_IDATEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5287, "HUEL")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public HUELEinstellungen SFibuHUELEinstellungen { get { return sFibuHuelEinstellungen; } set { sFibuHuelEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5288, "KIRP")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public KIRPEinstellungen SFibuKirpEinstellungen { get { return sFibuKirpEinstellungen; } set { sFibuKirpEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5289, "H&&H")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public HHEinstellungen SFibuHHEinstellungen { get { return sFibuHHEinstellungen; } set { sFibuHHEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5290, "H&&H Doppik")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public HHDoppikEinstellungen SFibuHHDoppikEinstellungen { get { return sFibuHHDoppikEinstellungen; } set { sFibuHHDoppikEinstellungen = value; } }

            /// <summary>
            /// Uses a plain DisplayName instead of the localized ml_DisplayName, so the grid label
            /// isn't translated.
            /// </summary>
            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [DisplayName("XFinanz")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public XFEinstellungen SFibuXFEinstellungen { get { return sFibuXFEinstellungen; } set { sFibuXFEinstellungen = value; } }

            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [DisplayName("Garmeza")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public SapGarmezaEinstellungen SapGarmezaEinstellungen { get { return sapGarmezaEinstellungen; } set { sapGarmezaEinstellungen = value; } }

            /// <summary>
            /// Plain pass-through for the FTP settings of the city-treasury interface. It stays
            /// null until a value is assigned.
            /// </summary>
            [ml_Category(5275, "Schnittstelle zur Stadtkasse")]
            [ml_DisplayName(5292, "FTP-Einstellungen")]
            [TypeConverter(typeof(Core.ComponentModel.ExtendedPropertyConverter))]
            public FTPDaten FTPEinstellungen { get { return ftpEinstellungen; } set { ftpEinstellungen = value; } }

            #endregion ----------- Schnittstelle zur Stadtkasse
        }
        #endregion

 
    }
}
