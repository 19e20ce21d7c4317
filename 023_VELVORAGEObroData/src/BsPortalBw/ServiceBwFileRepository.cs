/*
 * Turns an XFall request of type liegenschaftsKatasterauszugbeantragen into the application's
 * Antrag model, and converts the folgenachrichtversenden message type to and from XML. Load takes
 * the XML from XmlDaten or, when that is empty, from the file at FilePath. It deserializes the XML
 * and builds the Antrag header from the applicant, payer and message data. It then appends one
 * Bestellung per listed grundstueck, and private Copy, Get and Set helpers map the plot
 * identification, the optional text extract, the optional map extract and the entitlement into it.
 * DocId is copied onto the Antrag, so it must be set before Load.
 */
using System.IO;
using VELVORA.GEObüro.Contracts.BsPortalBw;
using VELVORA.GEObüro.Contracts.DAL;
using VELVORA.Core.Xml;

namespace VELVORA.GEObüro.Data.BsPortalBw;

public class ServiceBwFileRepository : IServiceBwFileRepository
{
    /// <summary>
    /// Copied unchanged into Antrag.DocId by CreateAntrag, so assign it before calling Load.
    /// </summary>
    public int DocId { get; set; }
    /// <summary>
    /// Read only when XmlDaten is null or empty at the moment Load runs.
    /// </summary>
    public string FilePath { get; set; }

    /// <summary>
    /// Kann direkt gesetzt werden, sodass ggf eine Vorverarbeitung der XML Daten erfolgen kann
    /// </summary>
    public string XmlDaten { get; set; }

    /// <summary>
    /// Wraps the generic XML deserializer for the request type; Load is its caller here.
    /// </summary>
    public XFall.liegenschaftsKatasterauszugbeantragen DeserializeAntrag(string xml)
    {
        return Serializer.XmlTo<XFall.liegenschaftsKatasterauszugbeantragen>(xml);
    }
    /// <summary>
    /// DeserializeVersenden and SerializeVersenden convert the follow-up message type with the same
    /// Serializer and do not depend on the instance state that Load uses.
    /// </summary>
    public XFall.folgenachrichtversenden DeserializeVersenden(string xml)
    {
        return Serializer.XmlTo< XFall.folgenachrichtversenden>(xml);
    }

    public string SerializeVersenden(XFall.folgenachrichtversenden folgenachrichtversenden)
    {
        return Serializer.ToXml(folgenachrichtversenden, false);
    }

    public Antrag Load()
    {
        // The file content is stored back into XmlDaten, so a second Load on the same instance
        // reuses that text instead of reading the file again.
        if (string.IsNullOrEmpty(XmlDaten))
        {
            XmlDaten = File.ReadAllText(FilePath);
        }

        var xfallAntrag = DeserializeAntrag(XmlDaten);
        // CreateAntrag fills the header first; the loop below only appends to antrag.Bestellungen.
        var antrag = CreateAntrag(xfallAntrag);

        // Each plot entry becomes one Bestellung, in document order, so a request listing two
        // plots yields two Bestellungen.
        foreach (var grundstück in xfallAntrag.liegenschaftsKatasterAuszug.grundstueck)
        {
            var bestellung = new Bestellung
            {
                Verwendungszweck = grundstück.verwendungszweck,
                Grundstück = new Grundstück()
            };
            // Item is matched by its runtime type; a value of any other type matches no case and
            // leaves Grundstück with none of Adresse, Flurstück or Kartenausschnitt set.
            object item = grundstück.grundstuecksAuswahl.Item;
            switch (item)
            {
                case XFall.Adresse adresse :
                    CopyAdresse(bestellung, adresse);
                    break;
                case XFall.FlurstuecksNummer flurstücksnummer:
                    CopyFlurstück(bestellung, flurstücksnummer);
                    break;
                case XFall.Kartenauszug kartenauszug:
                    CopyKartenauszug(bestellung, kartenauszug);
                    break;
            }

            // A plot may request both a text extract and a map, so both blocks can run for the
            // same Bestellung.
            if (grundstück.beantragungsTyp.textAuszug is not null)
            {
                CopyTextAuszug(grundstück, bestellung);
                SetBerechtigung(bestellung, grundstück.beantragungsTyp.textAuszug.berechtigtesInteresseOderVollmacht);
            }

            // SetBerechtigung replaces Bestellung.Berechtigung whenever its argument is non-null.
            // If both the text extract and the map carry an entitlement, the map's entitlement
            // wins; a null map entitlement keeps the text one.
            if (grundstück.beantragungsTyp.karte != null)
            {
                var karte = grundstück.beantragungsTyp.karte;
                CopyKartenAuszug(bestellung, karte);
                SetBerechtigung(bestellung, karte.berechtigtesInteresseOderVollmacht);
            }

            antrag.Bestellungen.Add(bestellung);
        }

        return antrag;
    }

    /// <summary>
    /// A null entitlement returns early and leaves any earlier Berechtigung in place.
    /// </summary>
    private void SetBerechtigung(Bestellung bestellung, XFall.BerechtigtesInteresseOderVollmacht berechtigtesInteresseOderVollmacht)
    {
        if (berechtigtesInteresseOderVollmacht == null) return;
        bestellung.Berechtigung = new Berechtigung();
        bestellung.Berechtigung.AuszugInteresse = GetGründe(berechtigtesInteresseOderVollmacht.ItemElementName);
        // Only Vollmacht and Sonstiges carry extra data, and the four plain reasons stop here. A
        // null reason from GetGründe matches no case, which leaves a Berechtigung whose
        // AuszugInteresse is null.
        switch (bestellung.Berechtigung.AuszugInteresse)
        {
            case Gründe.Eigentümer:
            case Gründe.Recht:
            case Gründe.Erbbauberechtigt:
            case Gründe.Gefahr:
                return;
            case Gründe.Vollmacht:
                // For the vollmacht choice, Item is read as XFall.Vollmacht, and its attached
                // document is copied as a file name plus data.
                var vollmacht = (XFall.Vollmacht) berechtigtesInteresseOderVollmacht.Item;
                bestellung.Berechtigung.VollmachtDokument = new DateiAnhang
                {
                    DateiName = vollmacht.vollmachtDokument.dateiname,
                    Daten = vollmacht.vollmachtDokument.datei
                };
                break;
            case Gründe.Sonstiges:
                // For sonstiges, Item is read as text; the as-cast yields null for any other type.
                bestellung.Berechtigung.Sonstiges = berechtigtesInteresseOderVollmacht.Item as string;
                break;
        }
    }

    /// <summary>
    /// Maps the XML choice element to a reason; "vorhandenerEintrag" yields Recht. Unknown
    /// elements give null.
    /// </summary>
    private Gründe? GetGründe(XFall.ItemChoiceType gründe)
    {
        switch (gründe)
        {
            case XFall.ItemChoiceType.eigentuemer :
                return Gründe.Eigentümer;
            case XFall.ItemChoiceType.vorhandenerEintrag:
                return Gründe.Recht;
            case XFall.ItemChoiceType.erbbauberechtigt:
                return Gründe.Erbbauberechtigt;
            case XFall.ItemChoiceType.gefahrFuerGrundstueck:
                return Gründe.Gefahr;
            case XFall.ItemChoiceType.vollmacht:
                return Gründe.Vollmacht;
            case XFall.ItemChoiceType.sonstiges :
                return Gründe.Sonstiges;
            default:
                return null;
        }
    }

    /// <summary>
    /// Builds the map order in this sequence: supplementary notes first, then the format from the
    /// element name, then either a requested map section or a scale, depending on Item's runtime
    /// type.
    /// </summary>
    private void CopyKartenAuszug(Bestellung bestellung, XFall.KartenBeantragung karte)
    {
        var kartenAuszug = new KartenAuszug();
        AddErgänzung(karte, kartenAuszug);
        kartenAuszug.Formate = GetKartenFormat(karte.liegenschaftsKarte.ItemElementName);
        // If Item is neither a section document nor a scale value, both Kartenausschnitt and
        // Maßstab stay unset.
        if (karte.liegenschaftsKarte.Item is XFall.LiegenschaftsKarteBenoetigterKartenausschnitt ausschnitt)
        {
            CopyKartenausschnitt(kartenAuszug, ausschnitt);
        }
        else if (karte.liegenschaftsKarte.Item is XFall.LiegenschaftsKarteMassstab massstab)
        {
            kartenAuszug.Maßstab = GetMaßstab(massstab);
        }
        bestellung.KartenAuszug = kartenAuszug;
    }

    /// <summary>
    /// Example: Item2500 gives Maßstäbe._1_2500; any scale value not listed returns null.
    /// </summary>
    private Maßstäbe? GetMaßstab(XFall.LiegenschaftsKarteMassstab massstab)
    {
        switch (massstab)
        {
            case XFall.LiegenschaftsKarteMassstab.Item1000 : 
                return Maßstäbe._1_1000;
            case XFall.LiegenschaftsKarteMassstab.Item500: 
                return Maßstäbe._1_500;
            case XFall.LiegenschaftsKarteMassstab.Item2500:
                return Maßstäbe._1_2500;
            default:
                return null;
        }
    }

    private void CopyKartenausschnitt(KartenAuszug kartenAuszug, XFall.LiegenschaftsKarteBenoetigterKartenausschnitt ausschnitt)
    {
        kartenAuszug.Kartenausschnitt = new Kartenausschnitt
        {
            Dokument = new DateiAnhang
            {
                DateiName = ausschnitt.benoetigterKartenausschnitt.dateiname,
                Daten = ausschnitt.benoetigterKartenausschnitt.datei
            }
        };
    }

    /// <summary>
    /// Both NAS element variants map to Nas; unknown ones give null.
    /// </summary>
    private KartenFormate? GetKartenFormat(XFall.ItemChoiceType1 format)
    {
        switch (format)
        {
            case XFall.ItemChoiceType1.pdf:
                return KartenFormate.Pdf;
            case XFall.ItemChoiceType1.nas:
            case XFall.ItemChoiceType1.nasMitEigentuemerDaten:
                return KartenFormate.Nas;
            case XFall.ItemChoiceType1.dxf:
                return KartenFormate.Dxf;
            case XFall.ItemChoiceType1.papier:
                return KartenFormate.Papier;
            default:
                return null;
        }
    }

    /// <summary>
    /// weitereAngaben is taken whenever ergaenzung exists, but the document is only added when
    /// ergaenzendesDokument is present as well.
    /// </summary>
    private void AddErgänzung(XFall.KartenBeantragung karte, KartenAuszug kartenAuszug)
    {
        if (karte.ergaenzung != null)
        {
            kartenAuszug.Ergänzung = karte.ergaenzung.weitereAngaben;
            if (karte.ergaenzung.ergaenzendesDokument != null)
            {
                kartenAuszug.ErgänzungDokument = new DateiAnhang
                {
                    DateiName = karte.ergaenzung.ergaenzendesDokument.dateiname,
                    Daten = karte.ergaenzung.ergaenzendesDokument.datei
                };
            }
        }
    }

    /// <summary>
    /// Copies the six proof-type values of the text extract one to one. It reads textAuszug without
    /// a null check, so it must only be called when textAuszug is set, as Load does.
    /// </summary>
    private void CopyTextAuszug(XFall.Grundstueck grundstück, Bestellung bestellung)
    {
        bestellung.TextAuszug = new TextAuszug
        {
            Bestandsnachweis = grundstück.beantragungsTyp.textAuszug.bestandsNachweis,
            Flurstücksnachweis = grundstück.beantragungsTyp.textAuszug.flurstuecksNachweis,
            Flurstücksnachweis_mit_Bodenschätzung = grundstück.beantragungsTyp.textAuszug.flurstuecksNachweisMitBodenschaetzung,
            Flurstücks_und_Eigentumsnachweis = grundstück.beantragungsTyp.textAuszug.flurstuecksUndEigentumsNachweis,
            Flurstücks_und_Eigentumsnachweis_mit_Bodenschätzung = grundstück.beantragungsTyp.textAuszug.flurstuecksUndEigentumsNachweisMitBodenschaetzung,
            Grundstücksnachweis = grundstück.beantragungsTyp.textAuszug.grundstuecksNachweis
        };
    }

    /// <summary>
    /// Stores the attached map section and its note on the plot itself, unlike
    /// CopyKartenausschnitt, which stores it on the KartenAuszug.
    /// </summary>
    private void CopyKartenauszug(Bestellung auszug, XFall.Kartenauszug kartenauszug)
    {
        auszug.Grundstück.Kartenausschnitt = new Kartenausschnitt
        {
            Dokument = new DateiAnhang
            {
                DateiName = kartenauszug.kartenausschnitt.dateiname,
                Daten = kartenauszug.kartenausschnitt.datei
            },
            Hinweis = kartenauszug.anmerkung
        };
    }

    private void CopyFlurstück(Bestellung auszug, XFall.FlurstuecksNummer flurstücksnummer)
    {
        auszug.Grundstück.Flurstück = new Flurstück
        {
            Flurstücksnummer = flurstücksnummer.flurstuecksNummer,
            Gemarkungsschlüssel = GetNummer(flurstücksnummer),
            GemarkungsName = flurstücksnummer.gemarkung.bezeichnung,
            Weitere_Flurstücksnummern = flurstücksnummer.weitereFlurstuecksNummern
        };
    }

    /// <summary>
    /// Example: nummer "123" becomes "0123". Values of four or more characters are unchanged, and a
    /// null nummer stays null through the null-conditional call.
    /// </summary>
    private string GetNummer(XFall.FlurstuecksNummer flurstücksnummer)
    { // durch die korrekte 0 am Anfang soll im buchungsportal ein Leerzeichen vorgebaut werden. Dies ist aber so nicht klar. Daher setze ich hier auf 4 stellen auf
        return flurstücksnummer.gemarkung.nummer?.PadLeft(4, '0');
    }

    private void CopyAdresse(Bestellung auszug, XFall.Adresse adresse)
    {
        auszug.Grundstück.Adresse = new Adresse()
        {
            Straße = adresse.strasse,
            Hausnr = adresse.nummer,
            Ort = adresse.ort,
            Plz = adresse.plz
        };
        // The address suffix is appended to the house number with one space, so nummer "12" and
        // zusatz "a" give "12 a"; an empty or null suffix adds nothing.
        if (!string.IsNullOrEmpty(adresse.zusatz))
        {
            auszug.Grundstück.Adresse.Hausnr += " " + adresse.zusatz;
        }
    }

    /// <summary>
    /// Writes the applicant and payer details into the Kontakt objects the new Antrag already holds
    /// rather than creating new ones.
    /// </summary>
    private Antrag CreateAntrag(XFall.liegenschaftsKatasterauszugbeantragen xfallAntrag)
    {
        var antrag = new Antrag();
        antrag.ProcessId = xfallAntrag.liegenschaftsKatasterAuszug.prozessId;
        antrag.DocId = DocId;

        SetKontaktdaten(xfallAntrag.liegenschaftsKatasterAuszug.antragsteller, antrag.Antragsteller);
        var rechnungsEmpfänger = xfallAntrag.liegenschaftsKatasterAuszug.kostenuebernahme?.rechnungsEmpfaenger;
        // Without a rechnungsEmpfaenger, or without any kostenuebernahme, the Kostenträger object
        // is dropped, so a null Kostenträger means no separate payer was given.
        if (rechnungsEmpfänger != null)
        {
            SetKontaktdaten(rechnungsEmpfänger, antrag.Kostenträger);
        }
        else
        {
            // reset
            antrag.Kostenträger = null;
        }
        antrag.Mitteilung = xfallAntrag.liegenschaftsKatasterAuszug.mitteilungAnSachbearbeiter;
        // The cost-acceptance document is optional; a missing kostenuebernahme or a missing
        // declaration leaves KostenübernahmeErklärung unset.
        if (xfallAntrag.liegenschaftsKatasterAuszug.kostenuebernahme?.kostenuebernahmeErklaerung is not null)
        {
            antrag.KostenübernahmeErklärung = new DateiAnhang
            {
                DateiName = xfallAntrag.liegenschaftsKatasterAuszug.kostenuebernahme.kostenuebernahmeErklaerung.dateiname,
                Daten = xfallAntrag.liegenschaftsKatasterAuszug.kostenuebernahme.kostenuebernahmeErklaerung.datei,
            };
        }

        return antrag;
    }

    /// <summary>
    /// A null angaben leaves the contact untouched. A missing kontaktdaten or anschrift sets the
    /// related fields to null instead of throwing.
    /// </summary>
    private void SetKontaktdaten(XFall.PersoenlicheAngaben angaben, Kontakt kontakt)
    {
        if (angaben is not null)
        {
            kontakt.Vorname = angaben.vorname;
            kontakt.Nachname = angaben.name;
            kontakt.Firma = angaben.organisation;
            kontakt.Telefon = angaben.kontaktdaten?.telefonnummer;
            kontakt.Adresse.Straße = angaben.anschrift?.strasse;
            kontakt.Adresse.Hausnr = angaben.anschrift?.nummer;
            // Applies the same house-number suffix rule as CopyAdresse, this time to the contact
            // address.
            if (!string.IsNullOrEmpty(angaben.anschrift?.zusatz))
            {
                kontakt.Adresse.Hausnr += " " + angaben.anschrift.zusatz;
            }
            kontakt.Adresse.Plz = angaben.anschrift?.plz;
            kontakt.Adresse.Ort = angaben.anschrift?.ort;
        }
    }
}
