namespace XFall
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd" , "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public enum LiegenschaftsKarteMassstab
    {
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,

        [System.Xml.Serialization.XmlEnumAttribute("500")]
        Item500,

        [System.Xml.Serialization.XmlEnumAttribute("1000")]
        Item1000,

        [System.Xml.Serialization.XmlEnumAttribute("2500")]
        Item2500,
    }
}
