namespace VELVORA.GEObüro.DAL
{
    /// <summary>
    /// Staff groups with a fixed ID. The hours of group 1 (the crew) are assigned to the crew
    /// members afterwards, so they create no Vorgang of their own.
    /// </summary>
    public enum EMitarbeiterGruppen
    {
        zurechnen = 1
    }
}
