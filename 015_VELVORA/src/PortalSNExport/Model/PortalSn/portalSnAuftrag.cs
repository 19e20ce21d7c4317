using System.Linq;

namespace PortalSNExport.Model.PortalSn {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public partial class abmarkungGrenzpunkte {
        
        private string anteilUebernahmegebuehrenField;
        
        private string[] flurstueckeField;
        
        private string anzahlGrenzpunkteField;
        
        private string hinweisField;
        
        public string anteilUebernahmegebuehren {
            get {
                return this.anteilUebernahmegebuehrenField;
            }
            set {
                this.anteilUebernahmegebuehrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("flurstuecksKennzeichen", IsNullable=false)]
        public string[] flurstuecke {
            get {
                return this.flurstueckeField;
            }
            set {
                this.flurstueckeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string anzahlGrenzpunkte {
            get {
                return this.anzahlGrenzpunkteField;
            }
            set {
                this.anzahlGrenzpunkteField = value;
            }
        }
        
        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public string abmarkungQuelle { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.hinweis);
            }
        }
    }

   
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public partial class adresseType {
        
        private string strasseField;
        
        private string hnrField;
        
        private string plzField;
        
        private string ortField;
        
        private string landField;
        
        [System.Xml.Serialization.XmlIgnore]
        public int ID { get; set; }

        public string strasse {
            get {
                return this.strasseField;
            }
            set {
                this.strasseField = value;
            }
        }
        
        public string hnr {
            get {
                return this.hnrField;
            }
            set {
                this.hnrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }

        public string land {
            get {
                return this.landField;
            }
            set {
                if (VELVORA.AuftragsexportSNExport.BL.PropertyValidation.IsValidString(value))
                    this.landField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool strasseSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.strasse);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool hnrSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.hnr);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool plzSpecified {
            get {
                return this.plz != null;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool ortSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.ort);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool landSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.land);
            }
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public partial class angabenVerwaltungsaktType {
        
        private bool keinVerwaltungsaktField;

        private bool keinVerwaltungsaktFieldSpecified;

        private string bestandskraftVerwaltungsaktField;

        private bool? verzichtAufRechtsbehelfField;

        private bool verzichtAufRechtsbehelfFieldSpecified;

        private bool? rechtsbehelfEingelegtField;

        private bool rechtsbehelfEingelegtFieldSpecified;

        private bool? offenlegungField;

        private bool offenlegungFieldSpecified;

        public bool IsEmpty() {
            return !this.keinVerwaltungsaktField
                && string.IsNullOrEmpty(this.bestandskraftVerwaltungsakt)
                && !this.verzichtAufRechtsbehelfFieldSpecified
                && !this.rechtsbehelfEingelegtFieldSpecified
                && !this.offenlegungFieldSpecified;
        }
        
        public bool keinVerwaltungakt {
            get {
                return this.keinVerwaltungsaktField;
            }
            set {
                this.keinVerwaltungsaktField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool keinVerwaltungaktSpecified {
            get {
                return this.keinVerwaltungsaktFieldSpecified;
            }
            set {
                this.keinVerwaltungsaktFieldSpecified = value;
            }
        }

        public string bestandskraftVerwaltungsakt {
            get {
                return this.bestandskraftVerwaltungsaktField;
            }
            set {
                this.bestandskraftVerwaltungsaktField = value;
            }
        }

        public bool? verzichtAufRechtsbehelf {
            get {
                return this.verzichtAufRechtsbehelfField;
            }
            set {
                this.verzichtAufRechtsbehelfField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool verzichtAufRechtsbehelfSpecified {
            get {
                return this.verzichtAufRechtsbehelfFieldSpecified;
            }
            set {
                this.verzichtAufRechtsbehelfFieldSpecified = value;
            }
        }

        public bool? rechtsbehelfEingelegt {
            get {
                return this.rechtsbehelfEingelegtField;
            }
            set {
                this.rechtsbehelfEingelegtField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool rechtsbehelfEingelegtSpecified {
            get {
                return this.rechtsbehelfEingelegtFieldSpecified;
            }
            set {
                this.rechtsbehelfEingelegtFieldSpecified = value;
            }
        }

        public bool? offenlegung {
            get {
                return this.offenlegungField;
            }
            set {
                this.offenlegungField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool offenlegungSpecified {
            get {
                return this.offenlegungFieldSpecified;
            }
            set {
                this.offenlegungFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool bestandskraftVerwaltungsaktSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.bestandskraftVerwaltungsakt);
            }
        }
    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public partial class angabeUebernahmegebuehrenType {
        
        private object[] itemsField;
        
        [System.Xml.Serialization.XmlElementAttribute("abmarkungGrenzpunkte", typeof(abmarkungGrenzpunkte))]
        [System.Xml.Serialization.XmlElementAttribute("aufnahmeGebaeude", typeof(aufnahmeGebaeude))]
        [System.Xml.Serialization.XmlElementAttribute("aufnahmeNutzungFlurstueck", typeof(aufnahmeNutzungFlurstueck))]
        [System.Xml.Serialization.XmlElementAttribute("grenzwiederherstellung", typeof(grenzwiederherstellung))]
        [System.Xml.Serialization.XmlElementAttribute("langgestreckteAnlage", typeof(langgestreckteAnlage))]
        [System.Xml.Serialization.XmlElementAttribute("flurstuecksBildung", typeof(flurstuecksBildung))]
        [System.Xml.Serialization.XmlElementAttribute("sicherungGrenzmarken", typeof(sicherungGrenzmarken))]
        [System.Xml.Serialization.XmlElementAttribute("sonderung", typeof(Sonderung))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public UebernahmegebuehrenElementType[] ItemsElementName { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public partial class anlagenType : IanlagenType, VELVORA.PortalSnExport.Model.PortalSn.IEmptyCheckProperties {
        
        private string bdaField;
        
        private string ffaField;

        private string ffUebersichtField;

        private string apField;

        private string strittigeGrenzeField;

        private string strittigeGrenzeHinweisField;

        private string katasterfehlerField;

        private string katasterfehlerHinweisField;

        private string abweichungNameAdresseField;

        private string sonstigesField;

        public string bda {
            get {
                return this.bdaField;
            }
            set {
                this.bdaField = value;
            }
        }
        
        public string ffa {
            get {
                return this.ffaField;
            }
            set {
                this.ffaField = value;
            }
        }

        public string ffUebersicht {
            get {
                return this.ffUebersichtField;
            }
            set {
                this.ffUebersichtField = value;
            }
        }
        
        public string ap {
            get {
                return this.apField;
            }
            set {
                this.apField = value;
            }
        }

        public string strittigeGrenze {
            get {
                return this.strittigeGrenzeField;
            }
            set {
                this.strittigeGrenzeField = value;
            }
        }

        public string strittigeGrenzeHinweis {
            get {
                return this.strittigeGrenzeHinweisField;
            }
            set {
                this.strittigeGrenzeHinweisField = value;
            }
        }
        
        public string katasterfehler {
            get {
                return this.katasterfehlerField;
            }
            set {
                this.katasterfehlerField = value;
            }
        }
        
        public string katasterfehlerHinweis {
            get {
                return this.katasterfehlerHinweisField;
            }
            set {
                this.katasterfehlerHinweisField = value;
            }
        }
        
        public string abweichungNameAdresse {
            get {
                return this.abweichungNameAdresseField;
            }
            set {
                this.abweichungNameAdresseField = value;
            }
        }
        
        public string sonstiges {
            get {
                return this.sonstigesField;
            }
            set {
                this.sonstigesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool bdaSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.bda);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool ffaSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.ffa);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool ffUebersichtSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.ffUebersicht);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool apSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.ap);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool strittigeGrenzeSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.strittigeGrenze);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool strittigeGrenzeHinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.strittigeGrenzeHinweis);
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        public bool katasterfehlerSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.katasterfehler);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool katasterfehlerHinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.katasterfehlerHinweis);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool abweichungNameAdresseSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.abweichungNameAdresse);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool sonstigesSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.sonstiges);
            }
        }

    }

    public class anlagenTypeRowItem : VELVORA.Core.Data.DataRowItem {

        private readonly VELVORA.AuftragsexportSNExport.Config.Parameter parameter;

        public anlagenTypeRowItem(System.Data.DataRow row, VELVORA.AuftragsexportSNExport.Config.Parameter parameter) : base(row) {
            this.parameter = parameter;
        }

        public string katasterfehlerHinweis {
            get {
                if (string.IsNullOrWhiteSpace(this.parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis)) return null;
                return this.GetValue<string>(this.parameter.ZusätzlicheAuftragsDatenKatasterfehlerHinweis, null, "katasterfehlerHinweis");
            }
        }
    }

   
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public partial class aufnahmeGebaeude {
        
        private string anteilUebernahmegebuehrenField;
        
        private string[] flurstueckeField;
        
        private bool vor1991Field;
        
        private decimal flaecheField;
        
        private string anzahlField;

        private string hinweisField;

        public string anteilUebernahmegebuehren {
            get {
                return this.anteilUebernahmegebuehrenField;
            }
            set {
                this.anteilUebernahmegebuehrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("flurstuecksKennzeichen", IsNullable=false)]
        public string[] flurstuecke {
            get {
                return this.flurstueckeField;
            }
            set {
                this.flurstueckeField = value;
            }
        }
        
        public bool vor1991 {
            get {
                return this.vor1991Field;
            }
            set {
                this.vor1991Field = value;
            }
        }
        
        public decimal flaeche {
            get {
                return this.flaecheField;
            }
            set {
                this.flaecheField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string anzahl {
            get {
                return this.anzahlField;
            }
            set {
                this.anzahlField = value;
            }
        }

        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool anzahlSpecified {
            get {
                return this.anzahl != null;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.hinweis);
            }
        }
    }

   
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public partial class aufnahmeNutzungFlurstueck {
        
        private string anteilUebernahmegebuehrenField;
        
        private string[] flurstueckeField;

        private string hinweisField;

        public string anteilUebernahmegebuehren {
            get {
                return this.anteilUebernahmegebuehrenField;
            }
            set {
                this.anteilUebernahmegebuehrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("flurstuecksKennzeichen", IsNullable=false)]
        public string[] flurstuecke {
            get {
                return this.flurstueckeField;
            }
            set {
                this.flurstueckeField = value;
            }
        }

        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.hinweis);
            }
        }
    }
    
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public partial class auftragsGebietType : IauftragsGebietType, VELVORA.PortalSnExport.Model.PortalSn.IEmptyCheckProperties {

        private string wktField;
        
        public string wkt {
            get {
                return this.wktField;
            }
            set {
                this.wktField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool wktSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.wkt);
            }
        }

    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute("auftrag", Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public partial class auftragType {

        private System.DateTime xmlErstellungsDatumField;

        private string xmlQuelleField;

        private System.DateTime auftragsErstellungsDatumField;

        private bool auftragsErstellungsDatumFieldSpecified;

        private System.DateTime auftragsAenderungsDatumField;

        private bool auftragsAenderungsDatumFieldSpecified;

        private string auftragsNummerField;

        private ausfuehrendeStelleType ausfuehrendeStelleField;

        private uebernehmendeStelleType uebernehmendeStelleField;

        private string auftragsAnlassField;

        private string[] beantragteFlurstueckeField;

        private auftragsGebietType auftragsGebietField;

        private antragstellerItemType[] antragstellerField;

        private kostenschuldnerItemType[] kostenschuldnerField;

        private bevollmaechtigterItemType[] bevollmaechtigteField;

        private string hinweisField;

        private angabenVerwaltungsaktType angabenVerwaltungsaktField;

        private decimal schemaVersionField;

        private anlagenType anlagenField;

        public auftragType()
        {
        }

        public auftragType(System.DateTime auftragsErstellungsDatum, System.DateTime auftragsAenderungsDatum, string auftragsNummerField, ausfuehrendeStelleType ausfuehrendeStelle, uebernehmendeStelleType uebernehmendeStelle, string auftragsAnlass, auftragsGebietType auftragsGebiet, antragstellerItemType[] antragsteller, kostenschuldnerItemType[] kostenschuldner,bevollmaechtigterItemType[] bevollmaechtigteField, angabenVerwaltungsaktType angabenVerwaltungsakt, anlagenType anlagen, string hinweis)
        {
            this.xmlErstellungsDatum = System.DateTime.Now;
            this.xmlQuelle = "GEObüro";
            this.auftragsErstellungsDatum = auftragsErstellungsDatum;
            this.auftragsAenderungsDatum = auftragsAenderungsDatum;
            this.auftragsNummer = auftragsNummerField;
            this.ausfuehrendeStelle = ausfuehrendeStelle;
            this.uebernehmendeStelle = uebernehmendeStelle;
            this.auftragsAnlass = auftragsAnlass;
            this.auftragsGebiet = auftragsGebiet;
            this.antragsteller = antragsteller;
            this.kostenschuldner = kostenschuldner;
            this.bevollmaechtigte = bevollmaechtigteField;
            this.angabenVerwaltungsakt = angabenVerwaltungsakt;
            this.hinweis = hinweis;
            this.anlagen = anlagen;
            this.schemaVersionField = 0.7M;
        }
        
        public System.DateTime xmlErstellungsDatum {
            get {
                return this.xmlErstellungsDatumField;
            }
            set {
                this.xmlErstellungsDatumField = value;
            }
        }
        
        public string xmlQuelle {
            get {
                return this.xmlQuelleField;
            }
            set {
                this.xmlQuelleField = value;
            }
        }
        
        public System.DateTime auftragsErstellungsDatum {
            get {
                return this.auftragsErstellungsDatumField;
            }
            set {
                this.auftragsErstellungsDatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool auftragsErstellungsDatumSpecified {
            get {
                System.DateTime dum = this.auftragsErstellungsDatum;
                return true;
            }
        }
        
        public System.DateTime auftragsAenderungsDatum {
            get {
                return this.auftragsAenderungsDatumField;
            }
            set {
                this.auftragsAenderungsDatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool auftragsAenderungsDatumSpecified {
            get {
                System.DateTime dum = this.auftragsAenderungsDatum;
                return true;
            }
        }
        
        public string auftragsNummer {
            get {
                return this.auftragsNummerField;
            }
            set {
                this.auftragsNummerField = value;
            }
        }
        
        public ausfuehrendeStelleType ausfuehrendeStelle {
            get {
                return this.ausfuehrendeStelleField;
            }
            set {
                this.ausfuehrendeStelleField = VELVORA.PortalSnExport.Model.PortalSn.CheckForEmptyProperties.IsEmpty(value) == true ? null : value;
            }
        }
        
        public uebernehmendeStelleType uebernehmendeStelle {
            get {
                return this.uebernehmendeStelleField;
            }
            set {
                this.uebernehmendeStelleField = VELVORA.PortalSnExport.Model.PortalSn.CheckForEmptyProperties.IsEmpty(value) == true ? null : value;
            }
        }
        
        public string auftragsAnlass {
            get {
                return this.auftragsAnlassField;
            }
            set {
                this.auftragsAnlassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("flurstuecksKennzeichen", IsNullable=false)]
        public string[] beantragteFlurstuecke {
            get {
                return this.beantragteFlurstueckeField;
            }
            set {
                var error = value?.Where(f => !string.IsNullOrEmpty(f));
                this.beantragteFlurstueckeField = error?.Any() == true ? error.ToArray() : null;
            }
        }
        
        public auftragsGebietType auftragsGebiet {
            get {
                return this.auftragsGebietField;
            }
            set {
                this.auftragsGebietField = VELVORA.PortalSnExport.Model.PortalSn.CheckForEmptyProperties.IsEmpty(value) == true ? null : value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("antragsteller", IsNullable=false)]
        public antragstellerItemType[] antragsteller {
            get {
                return this.antragstellerField;
            }
            set {
                var v = value?.Where(a => VELVORA.PortalSnExport.Model.PortalSn.CheckForEmptyProperties.IsEmpty(a) != true);
                this.antragstellerField = (v != null && v.Any()) ? v.ToArray() : null;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("kostenschuldner", IsNullable=false)]
        public kostenschuldnerItemType[] kostenschuldner {
            get {
                return this.kostenschuldnerField;
            }
            set {
                var v = value?.Where(a => VELVORA.PortalSnExport.Model.PortalSn.CheckForEmptyProperties.IsEmpty(a) != true);
                this.kostenschuldnerField = (v != null && v.Any()) ? v.ToArray() : null;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("bevollmaechtigter", IsNullable=false)]
        public bevollmaechtigterItemType[] bevollmaechtigte {
            get {
                return this.bevollmaechtigteField;
            }
            set {
                var v = value?.Where(b => VELVORA.PortalSnExport.Model.PortalSn.CheckForEmptyProperties.IsEmpty(b) != true);
                this.bevollmaechtigteField = (v != null && v.Any()) ? v.ToArray() : null;
            }
        }
        
        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }
        
        public angabenVerwaltungsaktType angabenVerwaltungsakt {
            get {
                return this.angabenVerwaltungsaktField;
            }
            set {
                this.angabenVerwaltungsaktField = value;
            }
        }

        public anlagenType anlagen {
            get {
                return this.anlagenField;
            }
            set {
                this.anlagenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal schemaVersion {
            get {
                return this.schemaVersionField;
            }
            set {
                this.schemaVersionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool auftragsNummerSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.auftragsNummer);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.hinweis);
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public partial class ausfuehrendeStelleType : IausfuehrendeStelleType, VELVORA.PortalSnExport.Model.PortalSn.IEmptyCheckProperties {
        
        private string schluesselField;
        
        private string geschaeftsbuchNummerField;
        
        private string geschaeftsbuchNummerLfdNrField;
        
        private kontaktType kontaktTypeField;
        
        [System.Xml.Serialization.XmlIgnore]
        public string schluessel {
            get {
                return this.schluesselField;
            }
            set {
                this.schluesselField = value;
            }
        }
        
        public string geschaeftsbuchNummer {
            get {
                return this.geschaeftsbuchNummerField;
            }
            set {
                this.geschaeftsbuchNummerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string geschaeftsbuchNummerLfdNr {
            get {
                return this.geschaeftsbuchNummerLfdNrField;
            }
            set {
                this.geschaeftsbuchNummerLfdNrField = value;
            }
        }
        
        public kontaktType kontakt {
            get {
                return this.kontaktTypeField;
            }
            set {
                this.kontaktTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool schluesselSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.schluessel);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool geschaeftsbuchNummerSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.geschaeftsbuchNummer);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool geschaeftsbuchNummerLfdNrSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.geschaeftsbuchNummerLfdNr);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool kontaktSpecified {
            get {
                return this.kontakt != null;
            }
        }

    }


    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public partial class grenzwiederherstellung {
        
        private string anteilUebernahmegebuehrenField;
        
        private string[] flurstueckeField;
        
        private string anzahlGrenzpunkteField;
        
        private string hinweisField;
        
        public string anteilUebernahmegebuehren {
            get {
                return this.anteilUebernahmegebuehrenField;
            }
            set {
                this.anteilUebernahmegebuehrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("flurstuecksKennzeichen", IsNullable=false)]
        public string[] flurstuecke {
            get {
                return this.flurstueckeField;
            }
            set {
                this.flurstueckeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string anzahlGrenzpunkte {
            get {
                return this.anzahlGrenzpunkteField;
            }
            set {
                this.anzahlGrenzpunkteField = value;
            }
        }
        
        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(this.hinweis);
            }
        }
    }
}
