/*
 * Defines the booking kinds with fixed integers: Storno -3, Zahlung -1, Invalid 0, then 1 to 4,
 * 11, 100 and 200. Each member has a Description text, and the type is tied to
 * GenericEnumConverter.
 */
using System.ComponentModel;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Contracts.Buchungen
{
    /// <summary>
    /// Numbers such as -2, or 5 to 10, have no member; casting one of them still yields a
    /// BuchungsArt, which Enum.IsDefined rejects.
    /// </summary>
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum BuchungsArt
    {
        /// <summary />
        [Description("Storno")]
        Storno = -3,

        /// <summary />
        [Description("Zahlung")]
        Zahlung = -1,

        /// <summary />
        [Description("Invalid")]
        Invalid = 0,

        /// <summary />
        [Description("Erlös")]
        Erlös = 1,

        /// <summary />
        [Description("Auslage")]
        Auslage = 2,

        /// <summary />
        [Description("Umsatzsteuer")]
        Umsatzsteuer = 3,

        /// <summary />
        [Description("Mahngebühr")]
        Mahngebühr = 4,

        /// <summary />
        [Description("Aufwand")]
        Aufwand = 11,

        /// <summary />
        [Description("Angerechnet")]
        Angerechnet = 100,

        /// <summary />
        [Description("Ausgebucht")]
        Ausgebucht = 200,
    }
}
