/*
 * Two address deletion choices, all or only anonymized, each with a Description display text.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.DAL.Enums
{
    [TypeConverter(typeof(VELVORA.Core.ComponentModel.GenericEnumConverter))]
    public enum AdressenLöschenTyp : int
    {
        [Description("<alle>")]
        alle,
        [Description("<nur anonymisierte>")]
        nurAnonymisierte
    }
}
