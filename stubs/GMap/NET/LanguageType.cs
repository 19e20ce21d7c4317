// Stand-in for GMap.NET's LanguageType (the language of map labels).
namespace GMap.NET
{
    public enum LanguageType
    {
        English,
        German,
    }
}
