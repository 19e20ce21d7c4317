namespace XFall
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd" , "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://xoev.de/schemata/xfall_daten/4_0_0")]
    public enum status
    {
        AntragsstellerAntwort,

        SystemAbbruch,

        SachbearbeiterRueckfrage,

        SachbearbeiterAbbruch,

        Erfolg,
    }
}
