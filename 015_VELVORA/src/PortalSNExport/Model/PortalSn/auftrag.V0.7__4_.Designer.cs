namespace PortalSNExport.Model.PortalSn {
    using System;
    using System.Data;
    using System.Xml.Serialization;
    using VELVORA.AuftragsexportSNExport.BL;
    using VELVORA.PortalSnExport.Model.PortalSn;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public class langgestreckteAnlage {
        
        private string anteilUebernahmegebuehrenField;
        
        private string[] flurstueckeField;
        
        private anlageLangKategorieType kategorieField;
        
        private decimal streckenLaengeField;
        
        private flurstuecksDichteType flurstuecksDichteField;
        
        private bool innerhalbGeschlossenerOrtschaftenField;
        
        private bool vierOderMehrVerkehrswegeField;
        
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
        
        public anlageLangKategorieType kategorie {
            get {
                return this.kategorieField;
            }
            set {
                this.kategorieField = value;
            }
        }
        
        public decimal streckenLaenge {
            get {
                return this.streckenLaengeField;
            }
            set {
                this.streckenLaengeField = value;
            }
        }
        
        public flurstuecksDichteType flurstuecksDichte {
            get {
                return this.flurstuecksDichteField;
            }
            set {
                this.flurstuecksDichteField = value;
            }
        }
        
        public bool innerhalbGeschlossenerOrtschaften {
            get {
                return this.innerhalbGeschlossenerOrtschaftenField;
            }
            set {
                this.innerhalbGeschlossenerOrtschaftenField = value;
            }
        }
        
        public bool vierOderMehrVerkehrswege {
            get {
                return this.vierOderMehrVerkehrswegeField;
            }
            set {
                this.vierOderMehrVerkehrswegeField = value;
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
                return !string.IsNullOrWhiteSpace(hinweis);
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public class flurstuecksBildung {
        
        private string anteilUebernahmegebuehrenField;
        
        private string trennstueckField;
        
        private decimal flaecheField;
        
        private flurstuecksBildungKategorieType kategorieField;
        
        private string hinweisField;
        
        public string anteilUebernahmegebuehren {
            get {
                return this.anteilUebernahmegebuehrenField;
            }
            set {
                this.anteilUebernahmegebuehrenField = value;
            }
        }
        
        public string trennstueck {
            get {
                return this.trennstueckField;
            }
            set {
                this.trennstueckField = value;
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
        
        public flurstuecksBildungKategorieType kategorie {
            get {
                return this.kategorieField;
            }
            set {
                this.kategorieField = value;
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
                return !string.IsNullOrWhiteSpace(hinweis);
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(antragstellerItemType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(bevollmaechtigterItemType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(kostenschuldnerItemType))]
    public class kontaktType : IkontaktType, IEmptyCheckProperties {
        private string nameField;

        private string vornameField;

        private string organisationField;

        private adresseType adresseField;

        private string emailField;

        private string telefonField;

        private string hinweisField;
        
        public string name {
            get {
                return this.nameField;
            }
            set {
                if (PropertyValidation.IsValidString(value)) this.nameField = value;
                else this.nameField = "";
            }
        }  
        
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                if (PropertyValidation.IsValidString(value)) this.vornameField = value;
                else this.vornameField = null;
            }
        } 
        
        public string organisation {
            get {
                return this.organisationField;
            }
            set {
                if (PropertyValidation.IsValidString(value)) this.organisationField = value.Replace(Environment.NewLine, " ");
                else this.organisationField = null;
            }
        }  
        
        public adresseType adresse {
            get {
                return this.adresseField;
            }
            set {
                this.adresseField = value;
            }
        }
        
        public string email {
            get {
                return this.emailField;
            }
            set {
                if (PropertyValidation.IsValidString(value)) this.emailField = value;
            }
        }
        
        public string telefon {
            get {
                return this.telefonField;
            }
            set {
                if (PropertyValidation.IsValidString(value)) this.telefonField = value;
            }
        }
        
        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                if (PropertyValidation.IsValidString(value)) this.hinweisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool vornameSpecified {
            get {
                return !string.IsNullOrWhiteSpace(vorname);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool organisationSpecified {
            get {
                return !string.IsNullOrWhiteSpace(organisation);
            }
        } 
        
        [System.Xml.Serialization.XmlIgnore]
        public bool emailSpecified {
            get {
                return !string.IsNullOrWhiteSpace(email);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool telefonSpecified {
            get {
                return !string.IsNullOrWhiteSpace(telefon);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(hinweis);
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public class antragstellerItemType : kontaktType {
        
        private string[] flurstueckeField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("flurstuecksKennzeichen", IsNullable=false)]
        public string[] flurstuecke {
            get {
                return this.flurstueckeField;
            }
            set {
                this.flurstueckeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public class bevollmaechtigterItemType : kontaktType, IbevollmaechtigterItemType, IEmptyCheckProperties {
        
        private string[] vertreteneEigentuemerField;
        
        private string[] flurstueckeField;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("vertretenerEigentuemer", IsNullable=false)]
        public string[] vertreteneEigentuemer {
            get {
                return this.vertreteneEigentuemerField;
            }
            set {
                this.vertreteneEigentuemerField = value;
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public class kostenschuldnerItemType : kontaktType, IkostenschuldnerItemType, IEmptyCheckProperties {
        
        private angabeUebernahmegebuehrenType angabeUebernahmegebuehrenField;
        
        public angabeUebernahmegebuehrenType angabeUebernahmegebuehren {
            get {
                return this.angabeUebernahmegebuehrenField;
            }
            set {
                this.angabeUebernahmegebuehrenField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public class sicherungGrenzmarken {
        private string anteilUebernahmegebuehrenField;
        
        private string anzahlGrenzmarkenField;
        
        private string hinweisField;
        
        [System.Xml.Serialization.XmlIgnore]
        public bool anzahlGrenzmarkenSpecified {
            get {
                return this.anzahlGrenzmarken != null;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(hinweis);
            }
        }

        public string anteilUebernahmegebuehren {
            get {
                return this.anteilUebernahmegebuehrenField;
            }
            set {
                this.anteilUebernahmegebuehrenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
        public string anzahlGrenzmarken {
            get {
                return this.anzahlGrenzmarkenField;
            }
            set {
                this.anzahlGrenzmarkenField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7", IsNullable=false)]
    public class Sonderung {
        private string anteilUebernahmegebuehrenField;

        private string trennstueckField;

        private decimal flaecheField;

        private string hinweisField;

        [System.Xml.Serialization.XmlIgnore]
        public bool hinweisSpecified {
            get {
                return !string.IsNullOrWhiteSpace(hinweis);
            }
        }

        public string anteilUebernahmegebuehren {
            get {
                return this.anteilUebernahmegebuehrenField;
            }
            set {
                this.anteilUebernahmegebuehrenField = value;
            }
        }

        public string trennstueck {
            get {
                return this.trennstueckField;
            }
            set {
                this.trennstueckField = value;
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

        public string hinweis {
            get {
                return this.hinweisField;
            }
            set {
                this.hinweisField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://svn.landesvermessung.sachsen.de/dms-karibu/auftrag/v0.7")]
    public class uebernehmendeStelleType : IuebernehmendeStelleType, IEmptyCheckProperties  {
        
        private string schluesselField;
        
        private string geschaeftsbuchNummerField;
        
        private kontaktType kontaktTypeField;
        
        [System.Xml.Serialization.XmlIgnore]
        public bool schluesselSpecified {
            get {
                return !String.IsNullOrWhiteSpace(schluessel);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool geschaeftsbuchNummerSpecified {
            get {
                return !String.IsNullOrWhiteSpace(geschaeftsbuchNummer);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool kontaktSpecified {
            get {
                return this.kontakt != null;
            }
        }
        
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
        
        public kontaktType kontakt {
            get {
                return this.kontaktTypeField;
            }
            set {
                this.kontaktTypeField = value;
            }
        }
    }

    public class uebernehmendeStelleTypeRowItem : VELVORA.Core.Data.DataRowItem {
        private readonly VELVORA.AuftragsexportSNExport.Config.Parameter parameter;

        public uebernehmendeStelleTypeRowItem(DataRow row, VELVORA.AuftragsexportSNExport.Config.Parameter parameter) : base(row) => this.parameter = parameter;
    }
}

namespace VELVORA.PortalSnExport.Model.PortalSn {
    using System;
    using System.Reflection;

    public class CheckForEmptyProperties {
        public static Boolean? IsEmpty(object obj) {
            if(obj == null) return null;

            if(obj is IEmptyCheckProperties == false)
                return null;

            PropertyInfo[] properties = FindPropertyInterface(obj.GetType()).GetProperties();
            return AreAllPropertiesEmpty(obj, properties);
        }

        static bool AreAllPropertiesEmpty(object obj, PropertyInfo[] properties) {
            foreach(var property in properties)
                if(HasValue(property.GetValue(obj))) return false;

            return true;
        }

        static bool HasValue(object value) {
            if(value == null)
                return false;

            string stringValue = value as string;
            if (stringValue != null)
                return !String.IsNullOrEmpty(stringValue);

            return true;
        }

        static Type FindPropertyInterface(Type objectType) {
            foreach (Type interfaceType in objectType.GetInterfaces())
                if (IsSubInterface(interfaceType, typeof(IEmptyCheckProperties)))
                    return interfaceType;

            return null;
        }

        static bool IsSubInterface(Type candidateInterface, Type baseInterface)
            => baseInterface.IsAssignableFrom(candidateInterface) && candidateInterface != baseInterface;
    }
}
