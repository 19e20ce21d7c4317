/*
 * Chooses between Beide = -1, Person_1 = 1 and Person_2 = 2. Empty = 0 has an empty label and is
 * the default value of the type.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.VorOrtTermin.Contracts
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum GrenzterminPerson
    {
        [Description("Beide")]
        Beide = -1,

        [Description("")]
        Empty = 0,

        [Description("Person 1")]
        Person_1 = 1,

        [Description("Person 2")]
        Person_2 = 2
    }
}
