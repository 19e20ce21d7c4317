namespace XFall {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class AlternativeRepraesentation {
        
        private byte[] repraesentationField;
        
        private string algorithmusField;
        
        private string hinweisField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] repraesentation {
            get {
                return this.repraesentationField;
            }
            set {
                this.repraesentationField = value;
            }
        }
        
        /// <remarks/>
        public string algorithmus {
            get {
                return this.algorithmusField;
            }
            set {
                this.algorithmusField = value;
            }
        }
        
        /// <remarks/>
        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class AllgemeinerName {
        
        private string nameField;
        
        private bool nichtVorhandenField;
        
        private bool nichtVorhandenFieldSpecified;
        
        private string namensartField;
        
        private AlternativeRepraesentation[] alternativeRepraesentationField;
        
        /// <remarks/>
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public bool nichtVorhanden {
            get {
                return this.nichtVorhandenField;
            }
            set {
                this.nichtVorhandenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nichtVorhandenSpecified {
            get {
                return this.nichtVorhandenFieldSpecified;
            }
            set {
                this.nichtVorhandenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string namensart {
            get {
                return this.namensartField;
            }
            set {
                this.namensartField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("alternativeRepraesentation")]
        public AlternativeRepraesentation[] alternativeRepraesentation {
            get {
                return this.alternativeRepraesentationField;
            }
            set {
                this.alternativeRepraesentationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class NameNatuerlichePerson {
        
        private string titelField;
        
        private string[] anredeField;
        
        private string[] namenssuffixField;
        
        private AllgemeinerName vornameField;
        
        private AllgemeinerName rufnameField;
        
        private AllgemeinerName[] fruehererVornameField;
        
        private AllgemeinerName familiennameField;
        
        private AllgemeinerName geburtsnameField;
        
        private AllgemeinerName ehenameField;
        
        private AllgemeinerName lebenspartnerschaftsnameField;
        
        private AllgemeinerName[] fruehererFamiliennameField;
        
        private AllgemeinerName ordensnameField;
        
        private AllgemeinerName[] kuenstlernameField;
        
        private AllgemeinerName[] weitererNameField;
        
        private AlternativeRepraesentation[] alternativeRepraesentationField;
        
        /// <remarks/>
        public string titel {
            get {
                return this.titelField;
            }
            set {
                this.titelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("anrede")]
        public string[] anrede {
            get {
                return this.anredeField;
            }
            set {
                this.anredeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("namenssuffix")]
        public string[] namenssuffix {
            get {
                return this.namenssuffixField;
            }
            set {
                this.namenssuffixField = value;
            }
        }
        
        /// <remarks/>
        public AllgemeinerName vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        /// <remarks/>
        public AllgemeinerName rufname {
            get {
                return this.rufnameField;
            }
            set {
                this.rufnameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fruehererVorname")]
        public AllgemeinerName[] fruehererVorname {
            get {
                return this.fruehererVornameField;
            }
            set {
                this.fruehererVornameField = value;
            }
        }
        
        /// <remarks/>
        public AllgemeinerName familienname {
            get {
                return this.familiennameField;
            }
            set {
                this.familiennameField = value;
            }
        }
        
        /// <remarks/>
        public AllgemeinerName geburtsname {
            get {
                return this.geburtsnameField;
            }
            set {
                this.geburtsnameField = value;
            }
        }
        
        /// <remarks/>
        public AllgemeinerName ehename {
            get {
                return this.ehenameField;
            }
            set {
                this.ehenameField = value;
            }
        }
        
        /// <remarks/>
        public AllgemeinerName lebenspartnerschaftsname {
            get {
                return this.lebenspartnerschaftsnameField;
            }
            set {
                this.lebenspartnerschaftsnameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("fruehererFamilienname")]
        public AllgemeinerName[] fruehererFamilienname {
            get {
                return this.fruehererFamiliennameField;
            }
            set {
                this.fruehererFamiliennameField = value;
            }
        }
        
        /// <remarks/>
        public AllgemeinerName ordensname {
            get {
                return this.ordensnameField;
            }
            set {
                this.ordensnameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kuenstlername")]
        public AllgemeinerName[] kuenstlername {
            get {
                return this.kuenstlernameField;
            }
            set {
                this.kuenstlernameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("weitererName")]
        public AllgemeinerName[] weitererName {
            get {
                return this.weitererNameField;
            }
            set {
                this.weitererNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("alternativeRepraesentation")]
        public AlternativeRepraesentation[] alternativeRepraesentation {
            get {
                return this.alternativeRepraesentationField;
            }
            set {
                this.alternativeRepraesentationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Organisation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NatuerlichePerson))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public abstract partial class Person {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Organisation : Person {
        
        private Identifikator idField;
        
        private string rechtsformField;
        
        private string[] brancheField;
        
        private string[] zweckField;
        
        private Anschrift[] anschriftField;
        
        private NameOrganisation nameField;
        
        private Identifikation[] identifikationField;
        
        private Zeitraum existenzzeitraumField;
        
        private Kommunikation[] kommunikationField;
        
        private Registrierung[] registrierungField;
        
        /// <remarks/>
        public Identifikator id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public string rechtsform {
            get {
                return this.rechtsformField;
            }
            set {
                this.rechtsformField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("branche")]
        public string[] branche {
            get {
                return this.brancheField;
            }
            set {
                this.brancheField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("zweck")]
        public string[] zweck {
            get {
                return this.zweckField;
            }
            set {
                this.zweckField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("anschrift")]
        public Anschrift[] anschrift {
            get {
                return this.anschriftField;
            }
            set {
                this.anschriftField = value;
            }
        }
        
        /// <remarks/>
        public NameOrganisation name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("identifikation")]
        public Identifikation[] identifikation {
            get {
                return this.identifikationField;
            }
            set {
                this.identifikationField = value;
            }
        }
        
        /// <remarks/>
        public Zeitraum existenzzeitraum {
            get {
                return this.existenzzeitraumField;
            }
            set {
                this.existenzzeitraumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kommunikation")]
        public Kommunikation[] kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("registrierung")]
        public Registrierung[] registrierung {
            get {
                return this.registrierungField;
            }
            set {
                this.registrierungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class NatuerlichePerson : Person {
        
        private Identifikator idField;
        
        private NameNatuerlichePerson nameNatuerlichePersonField;
        
        private Geschlecht[] geschlechtField;
        
        private Geburt geburtField;
        
        private Staatsangehoerigkeit[] staatsangehoerigkeitField;
        
        private Anschrift[] anschriftField;
        
        private Kommunikation[] kommunikationField;
        
        private Ausweisdokument[] ausweisdokumentField;
        
        private Identifikation[] identifikationsnummerField;
        
        private Familienstand[] familienstandField;
        
        /// <remarks/>
        public Identifikator id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public NameNatuerlichePerson nameNatuerlichePerson {
            get {
                return this.nameNatuerlichePersonField;
            }
            set {
                this.nameNatuerlichePersonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("geschlecht")]
        public Geschlecht[] geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
        
        /// <remarks/>
        public Geburt geburt {
            get {
                return this.geburtField;
            }
            set {
                this.geburtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit")]
        public Staatsangehoerigkeit[] staatsangehoerigkeit {
            get {
                return this.staatsangehoerigkeitField;
            }
            set {
                this.staatsangehoerigkeitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("anschrift")]
        public Anschrift[] anschrift {
            get {
                return this.anschriftField;
            }
            set {
                this.anschriftField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("kommunikation")]
        public Kommunikation[] kommunikation {
            get {
                return this.kommunikationField;
            }
            set {
                this.kommunikationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ausweisdokument")]
        public Ausweisdokument[] ausweisdokument {
            get {
                return this.ausweisdokumentField;
            }
            set {
                this.ausweisdokumentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("identifikationsnummer")]
        public Identifikation[] identifikationsnummer {
            get {
                return this.identifikationsnummerField;
            }
            set {
                this.identifikationsnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("familienstand")]
        public Familienstand[] familienstand {
            get {
                return this.familienstandField;
            }
            set {
                this.familienstandField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Verifikation {
        
        private string verifikationField;
        
        private System.DateTime zeitpunktField;
        
        private bool zeitpunktFieldSpecified;
        
        private string[] attributField;
        
        private System.DateTime gueltigkeitField;
        
        private bool gueltigkeitFieldSpecified;
        
        /// <remarks/>
        public string verifikation {
            get {
                return this.verifikationField;
            }
            set {
                this.verifikationField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime zeitpunkt {
            get {
                return this.zeitpunktField;
            }
            set {
                this.zeitpunktField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zeitpunktSpecified {
            get {
                return this.zeitpunktFieldSpecified;
            }
            set {
                this.zeitpunktFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("attribut")]
        public string[] attribut {
            get {
                return this.attributField;
            }
            set {
                this.attributField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime gueltigkeit {
            get {
                return this.gueltigkeitField;
            }
            set {
                this.gueltigkeitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool gueltigkeitSpecified {
            get {
                return this.gueltigkeitFieldSpecified;
            }
            set {
                this.gueltigkeitFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeteiligteOrganisation))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeteiligteNatPerson))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public abstract partial class Beteiligter {
        
        private CodeRolle rolleField;
        
        private Verifikation[] verifikationField;
        
        /// <remarks/>
        public CodeRolle rolle {
            get {
                return this.rolleField;
            }
            set {
                this.rolleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("verifikation")]
        public Verifikation[] verifikation {
            get {
                return this.verifikationField;
            }
            set {
                this.verifikationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class BeteiligteOrganisation : Beteiligter {
        
        private Organisation organisationField;
        
        /// <remarks/>
        public Organisation organisation {
            get {
                return this.organisationField;
            }
            set {
                this.organisationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class BeteiligteNatPerson : Beteiligter {
        
        private NatuerlichePerson natuerlichePersonField;
        
        /// <remarks/>
        public NatuerlichePerson natuerlichePerson {
            get {
                return this.natuerlichePersonField;
            }
            set {
                this.natuerlichePersonField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Transport {
        
        private string namensraumField;
        
        private System.DateTime erstelltUmField;
        
        private string erstelltVonField;
        
        /// <remarks/>
        public string namensraum {
            get {
                return this.namensraumField;
            }
            set {
                this.namensraumField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime erstelltUm {
            get {
                return this.erstelltUmField;
            }
            set {
                this.erstelltUmField = value;
            }
        }
        
        /// <remarks/>
        public string erstelltVon {
            get {
                return this.erstelltVonField;
            }
            set {
                this.erstelltVonField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LiegenschaftsKatasterAuszug))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Gewerbemeldung))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public abstract partial class XFallDatensatz {
        
        private Identifikator idField;
        
        private Transport transportField;
        
        private Beteiligter[] beteiligterField;
        
        private string produktbezeichnungField;
        
        private string produktherstellerField;
        
        private string produktversionField;
        
        private string xFallDatenVersionField;
        
        /// <remarks/>
        public Identifikator id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public Transport transport {
            get {
                return this.transportField;
            }
            set {
                this.transportField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("beteiligter")]
        public Beteiligter[] beteiligter {
            get {
                return this.beteiligterField;
            }
            set {
                this.beteiligterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string produktbezeichnung {
            get {
                return this.produktbezeichnungField;
            }
            set {
                this.produktbezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string produkthersteller {
            get {
                return this.produktherstellerField;
            }
            set {
                this.produktherstellerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string produktversion {
            get {
                return this.produktversionField;
            }
            set {
                this.produktversionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string xFallDatenVersion {
            get {
                return this.xFallDatenVersionField;
            }
            set {
                this.xFallDatenVersionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public abstract partial class Gewerbemeldung : XFallDatensatz {
        
        private string entgegennehmendeGemeindeField;
        
        private CodeAGS agsField;
        
        private string eingetragenerNameField;
        
        private int zahlGeschaeftsfuehrenderGesellschafterField;
        
        private bool zahlGeschaeftsfuehrenderGesellschafterFieldSpecified;
        
        private int zahlGesetzlicherVertreterField;
        
        private bool zahlGesetzlicherVertreterFieldSpecified;
        
        private Gewerbeeintrag gewerbeeintragField;
        
        private NatuerlichePerson betriebsleiterField;
        
        private NatuerlichePerson[] gesetzlicherVertreterField;
        
        private NatuerlichePerson[] geschaeftsfuehrenderGesellschafterField;
        
        private Betrieb betriebsstaetteField;
        
        private Betrieb hauptniederlassungField;
        
        private Betrieb fruehereBetriebsstaetteField;
        
        private Betrieb kuenftigeBetriebsstaetteField;
        
        private CodeArtBetrieb artDesGemeldetenBetriebsField;
        
        private int beschaeftigteVollzeitField;
        
        private bool beschaeftigteVollzeitFieldSpecified;
        
        private int beschaeftigteTeilzeitField;
        
        private bool beschaeftigteTeilzeitFieldSpecified;
        
        private bool keineBeschaeftigtenPersonenField;
        
        private bool keineBeschaeftigtenPersonenFieldSpecified;
        
        private CodeArtNiederlassung meldungErstattetFuerField;
        
        private Genehmigung erlaubnisField;
        
        private Genehmigung handwerkskarteField;
        
        private Genehmigung aufenthaltsgenehmigungField;
        
        private Genehmigung auflageOderBeschraenkungField;
        
        /// <remarks/>
        public string entgegennehmendeGemeinde {
            get {
                return this.entgegennehmendeGemeindeField;
            }
            set {
                this.entgegennehmendeGemeindeField = value;
            }
        }
        
        /// <remarks/>
        public CodeAGS ags {
            get {
                return this.agsField;
            }
            set {
                this.agsField = value;
            }
        }
        
        /// <remarks/>
        public string eingetragenerName {
            get {
                return this.eingetragenerNameField;
            }
            set {
                this.eingetragenerNameField = value;
            }
        }
        
        /// <remarks/>
        public int zahlGeschaeftsfuehrenderGesellschafter {
            get {
                return this.zahlGeschaeftsfuehrenderGesellschafterField;
            }
            set {
                this.zahlGeschaeftsfuehrenderGesellschafterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zahlGeschaeftsfuehrenderGesellschafterSpecified {
            get {
                return this.zahlGeschaeftsfuehrenderGesellschafterFieldSpecified;
            }
            set {
                this.zahlGeschaeftsfuehrenderGesellschafterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int zahlGesetzlicherVertreter {
            get {
                return this.zahlGesetzlicherVertreterField;
            }
            set {
                this.zahlGesetzlicherVertreterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool zahlGesetzlicherVertreterSpecified {
            get {
                return this.zahlGesetzlicherVertreterFieldSpecified;
            }
            set {
                this.zahlGesetzlicherVertreterFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public Gewerbeeintrag gewerbeeintrag {
            get {
                return this.gewerbeeintragField;
            }
            set {
                this.gewerbeeintragField = value;
            }
        }
        
        /// <remarks/>
        public NatuerlichePerson betriebsleiter {
            get {
                return this.betriebsleiterField;
            }
            set {
                this.betriebsleiterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("gesetzlicherVertreter")]
        public NatuerlichePerson[] gesetzlicherVertreter {
            get {
                return this.gesetzlicherVertreterField;
            }
            set {
                this.gesetzlicherVertreterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("geschaeftsfuehrenderGesellschafter")]
        public NatuerlichePerson[] geschaeftsfuehrenderGesellschafter {
            get {
                return this.geschaeftsfuehrenderGesellschafterField;
            }
            set {
                this.geschaeftsfuehrenderGesellschafterField = value;
            }
        }
        
        /// <remarks/>
        public Betrieb betriebsstaette {
            get {
                return this.betriebsstaetteField;
            }
            set {
                this.betriebsstaetteField = value;
            }
        }
        
        /// <remarks/>
        public Betrieb hauptniederlassung {
            get {
                return this.hauptniederlassungField;
            }
            set {
                this.hauptniederlassungField = value;
            }
        }
        
        /// <remarks/>
        public Betrieb fruehereBetriebsstaette {
            get {
                return this.fruehereBetriebsstaetteField;
            }
            set {
                this.fruehereBetriebsstaetteField = value;
            }
        }
        
        /// <remarks/>
        public Betrieb kuenftigeBetriebsstaette {
            get {
                return this.kuenftigeBetriebsstaetteField;
            }
            set {
                this.kuenftigeBetriebsstaetteField = value;
            }
        }
        
        /// <remarks/>
        public CodeArtBetrieb artDesGemeldetenBetriebs {
            get {
                return this.artDesGemeldetenBetriebsField;
            }
            set {
                this.artDesGemeldetenBetriebsField = value;
            }
        }
        
        /// <remarks/>
        public int beschaeftigteVollzeit {
            get {
                return this.beschaeftigteVollzeitField;
            }
            set {
                this.beschaeftigteVollzeitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool beschaeftigteVollzeitSpecified {
            get {
                return this.beschaeftigteVollzeitFieldSpecified;
            }
            set {
                this.beschaeftigteVollzeitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public int beschaeftigteTeilzeit {
            get {
                return this.beschaeftigteTeilzeitField;
            }
            set {
                this.beschaeftigteTeilzeitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool beschaeftigteTeilzeitSpecified {
            get {
                return this.beschaeftigteTeilzeitFieldSpecified;
            }
            set {
                this.beschaeftigteTeilzeitFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool keineBeschaeftigtenPersonen {
            get {
                return this.keineBeschaeftigtenPersonenField;
            }
            set {
                this.keineBeschaeftigtenPersonenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool keineBeschaeftigtenPersonenSpecified {
            get {
                return this.keineBeschaeftigtenPersonenFieldSpecified;
            }
            set {
                this.keineBeschaeftigtenPersonenFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public CodeArtNiederlassung meldungErstattetFuer {
            get {
                return this.meldungErstattetFuerField;
            }
            set {
                this.meldungErstattetFuerField = value;
            }
        }
        
        /// <remarks/>
        public Genehmigung erlaubnis {
            get {
                return this.erlaubnisField;
            }
            set {
                this.erlaubnisField = value;
            }
        }
        
        /// <remarks/>
        public Genehmigung handwerkskarte {
            get {
                return this.handwerkskarteField;
            }
            set {
                this.handwerkskarteField = value;
            }
        }
        
        /// <remarks/>
        public Genehmigung aufenthaltsgenehmigung {
            get {
                return this.aufenthaltsgenehmigungField;
            }
            set {
                this.aufenthaltsgenehmigungField = value;
            }
        }
        
        /// <remarks/>
        public Genehmigung auflageOderBeschraenkung {
            get {
                return this.auflageOderBeschraenkungField;
            }
            set {
                this.auflageOderBeschraenkungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    [System.Xml.Serialization.XmlRootAttribute("folgenachricht.versenden", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0", IsNullable=false)]
    public partial class folgenachrichtversenden {
        
        private Folgenachricht folgenachrichtField;
        
        /// <remarks/>
        public Folgenachricht folgenachricht {
            get {
                return this.folgenachrichtField;
            }
            set {
                this.folgenachrichtField = value;
            }
        }
    }
}
