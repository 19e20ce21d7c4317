namespace XFall {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeStaatsangehoerigkeit))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeStaat))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeSchulabschluss))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeRolle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodePruefung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeKfzVerwendung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeKfzSteuerentrichtung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeKfzArtZulassung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeKanal))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeGrundGewerbeanmeldung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeGrundGewerbeabmeldung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeGrundFamilienstand))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeGesetzlicherVertreter))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeGeschlecht))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeFamilienstand))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeElterngeldEinkommensgrenze))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeBeruflicheVorbildung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeBeruf))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeBVQualifizierung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeAusbildungsfoerderung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeArtNiederlassung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeArtGeburtsurkunde))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeArtFachlicheEignung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeArtBezahlung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeArtBetrieb))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeArtAusweis))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeArtAushaendigungDokument))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeAntragstellung))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeAnhaengerZuschlag))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CodeAGS))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/basisdatentypen/1_1")]
    public partial class Code {
        private string codeField;
        private string nameField;
        private string listURIField;
        private string listVersionIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="normalizedString")]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string listURI {
            get {
                return this.listURIField;
            }
            set {
                this.listURIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="normalizedString")]
        public string listVersionID {
            get {
                return this.listVersionIDField;
            }
            set {
                this.listVersionIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Staatsangehoerigkeit", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeStaatsangehoerigkeit : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Schulabschluss", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeSchulabschluss : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Rolle", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeRolle : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Pruefung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodePruefung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.KfzVerwendung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeKfzVerwendung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.KfzSteuerentrichtung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeKfzSteuerentrichtung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.KfzArtZulassung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeKfzArtZulassung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Kanal", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeKanal : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.GrundGewerbeanmeldung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeGrundGewerbeanmeldung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.GrundGewerbeabmeldung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeGrundGewerbeabmeldung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.GrundFamilienstand", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeGrundFamilienstand : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.GesetzlicherVertreter", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeGesetzlicherVertreter : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Geschlecht", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeGeschlecht : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Familienstand", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeFamilienstand : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ElterngeldEinkommensgrenze", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeElterngeldEinkommensgrenze : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.BeruflicheVorbildung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeBeruflicheVorbildung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Beruf", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeBeruf : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.BVQualifizierung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeBVQualifizierung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Ausbildungsfoerderung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeAusbildungsfoerderung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ArtNiederlassung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeArtNiederlassung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ArtGeburtsurkunde", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeArtGeburtsurkunde : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ArtFachlicheEignung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeArtFachlicheEignung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ArtBezahlung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeArtBezahlung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ArtBetrieb", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeArtBetrieb : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ArtAusweis", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeArtAusweis : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.ArtAushaendigungDokument", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeArtAushaendigungDokument : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.Antragstellung", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeAntragstellung : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.AnhaengerZuschlag", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeAnhaengerZuschlag : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Code.AGS", Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class CodeAGS : Code {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Kommunikation {
        private CodeKanal kanalField;
        private string kennungField;
        private bool istDienstlichField;
        private bool istDienstlichFieldSpecified;
        private string zusatzField;
        
        /// <remarks/>
        public CodeKanal kanal {
            get {
                return this.kanalField;
            }
            set {
                this.kanalField = value;
            }
        }
        
        /// <remarks/>
        public string kennung {
            get {
                return this.kennungField;
            }
            set {
                this.kennungField = value;
            }
        }
        
        /// <remarks/>
        public bool istDienstlich {
            get {
                return this.istDienstlichField;
            }
            set {
                this.istDienstlichField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool istDienstlichSpecified {
            get {
                return this.istDienstlichFieldSpecified;
            }
            set {
                this.istDienstlichFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Gewerbeeintrag {
        private string nrField;
        private string rechtsformField;
        private string plzField;
        private string ortField;
        private string gerichtsschluesselField;
        
        /// <remarks/>
        public string nr {
            get {
                return this.nrField;
            }
            set {
                this.nrField = value;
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
        public string plz {
            get {
                return this.plzField;
            }
            set {
                this.plzField = value;
            }
        }
        
        /// <remarks/>
        public string ort {
            get {
                return this.ortField;
            }
            set {
                this.ortField = value;
            }
        }
        
        /// <remarks/>
        public string gerichtsschluessel {
            get {
                return this.gerichtsschluesselField;
            }
            set {
                this.gerichtsschluesselField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Registrierung {
        private Identifikator idField;
        private string registertypField;
        private Zeitraum gueltigkeitField;
        private Behoerde registrierendeBehoerdeField;
        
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
        public string registertyp {
            get {
                return this.registertypField;
            }
            set {
                this.registertypField = value;
            }
        }
        
        /// <remarks/>
        public Zeitraum gueltigkeit {
            get {
                return this.gueltigkeitField;
            }
            set {
                this.gueltigkeitField = value;
            }
        }
        
        /// <remarks/>
        public Behoerde registrierendeBehoerde {
            get {
                return this.registrierendeBehoerdeField;
            }
            set {
                this.registrierendeBehoerdeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Zeitraum {
        private System.DateTime beginnField;
        private bool beginnFieldSpecified;
        private System.DateTime endeField;
        private bool endeFieldSpecified;
        private string zusatzField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime beginn {
            get {
                return this.beginnField;
            }
            set {
                this.beginnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool beginnSpecified {
            get {
                return this.beginnFieldSpecified;
            }
            set {
                this.beginnFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ende {
            get {
                return this.endeField;
            }
            set {
                this.endeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endeSpecified {
            get {
                return this.endeFieldSpecified;
            }
            set {
                this.endeFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Behoerde {
        private Identifikator idField;
        private string typField;
        private string zusatzField;
        private NameOrganisation behoerdennameField;
        private Kommunikation[] kommunikationField;
        private Anschrift[] anschriftField;
        private Identifikation behoerdenidentifikationField;
        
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
        public string typ {
            get {
                return this.typField;
            }
            set {
                this.typField = value;
            }
        }
        
        /// <remarks/>
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
        
        /// <remarks/>
        public NameOrganisation behoerdenname {
            get {
                return this.behoerdennameField;
            }
            set {
                this.behoerdennameField = value;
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
        public Identifikation behoerdenidentifikation {
            get {
                return this.behoerdenidentifikationField;
            }
            set {
                this.behoerdenidentifikationField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class NameOrganisation {
        private string nameField;
        private string kurzbezeichnungField;
        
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
        public string kurzbezeichnung {
            get {
                return this.kurzbezeichnungField;
            }
            set {
                this.kurzbezeichnungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Identifikation {
        private Identifikator idField;
        private string beschreibungField;
        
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
        public string beschreibung {
            get {
                return this.beschreibungField;
            }
            set {
                this.beschreibungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Familienstand {
        private CodeFamilienstand familienstandField;
        private string zusatzField;
        private CodeGrundFamilienstand grundField;
        private Zeitraum gueltigkeitField;
        private Behoerde behoerdeField;
        
        /// <remarks/>
        public CodeFamilienstand familienstand {
            get {
                return this.familienstandField;
            }
            set {
                this.familienstandField = value;
            }
        }
        
        /// <remarks/>
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
        
        /// <remarks/>
        public CodeGrundFamilienstand grund {
            get {
                return this.grundField;
            }
            set {
                this.grundField = value;
            }
        }
        
        /// <remarks/>
        public Zeitraum gueltigkeit {
            get {
                return this.gueltigkeitField;
            }
            set {
                this.gueltigkeitField = value;
            }
        }
        
        /// <remarks/>
        public Behoerde behoerde {
            get {
                return this.behoerdeField;
            }
            set {
                this.behoerdeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Ausweisdokument {
        private CodeArtAusweis ausweisartField;
        private Staat ausstellenderStaatField;
        private Identifikation ausweisIDField;
        private Behoerde ausstellendeBehoerdeField;
        private Zeitraum gueltigkeitField;
        
        /// <remarks/>
        public CodeArtAusweis ausweisart {
            get {
                return this.ausweisartField;
            }
            set {
                this.ausweisartField = value;
            }
        }
        
        /// <remarks/>
        public Staat ausstellenderStaat {
            get {
                return this.ausstellenderStaatField;
            }
            set {
                this.ausstellenderStaatField = value;
            }
        }
        
        /// <remarks/>
        public Identifikation ausweisID {
            get {
                return this.ausweisIDField;
            }
            set {
                this.ausweisIDField = value;
            }
        }
        
        /// <remarks/>
        public Behoerde ausstellendeBehoerde {
            get {
                return this.ausstellendeBehoerdeField;
            }
            set {
                this.ausstellendeBehoerdeField = value;
            }
        }
        
        /// <remarks/>
        public Zeitraum gueltigkeit {
            get {
                return this.gueltigkeitField;
            }
            set {
                this.gueltigkeitField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Staatsangehoerigkeit {
        private CodeStaatsangehoerigkeit staatsangehoerigkeitField;
        
        /// <remarks/>
        public CodeStaatsangehoerigkeit staatsangehoerigkeit {
            get {
                return this.staatsangehoerigkeitField;
            }
            set {
                this.staatsangehoerigkeitField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Geburt {
        private System.DateTime datumField;
        private bool datumFieldSpecified;
        private string zusatzField;
        private string partiellesDatumField;
        private Anschrift geburtsortField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime datum {
            get {
                return this.datumField;
            }
            set {
                this.datumField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool datumSpecified {
            get {
                return this.datumFieldSpecified;
            }
            set {
                this.datumFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string zusatz {
            get {
                return this.zusatzField;
            }
            set {
                this.zusatzField = value;
            }
        }
        
        /// <remarks/>
        public string partiellesDatum {
            get {
                return this.partiellesDatumField;
            }
            set {
                this.partiellesDatumField = value;
            }
        }
        
        /// <remarks/>
        public Anschrift geburtsort {
            get {
                return this.geburtsortField;
            }
            set {
                this.geburtsortField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://xoev.de/schemata/xfall_daten/4_0_0")]
    public partial class Geschlecht {
        private CodeGeschlecht geschlechtField;
        
        /// <remarks/>
        public CodeGeschlecht geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
    }
}
