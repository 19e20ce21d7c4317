/*
 * Address deletion scope: all addresses or only anonymized ones, each with an angle-bracketed
 * Description.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.DAL.Enums
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum AdressenLöschenTyp
    {
        [Description("<alle>")]
        alle,

        [Description("<nur anonymisierte>")]
        nurAnonymisierte
    }
}
