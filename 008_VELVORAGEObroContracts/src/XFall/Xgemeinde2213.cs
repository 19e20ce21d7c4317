namespace XFall
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0", IncludeInSchema = false)]
    public enum ItemChoiceType
    {
        eigentuemer,

        erbbauberechtigt,

        gefahrFuerGrundstueck,

        sonstiges,

        vollmacht,

        vorhandenerEintrag,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0", IncludeInSchema = false)]
    public enum ItemChoiceType1
    {
        dxf,

        nas,

        nasMitEigentuemerDaten,

        papier,

        pdf,
    }
}
