/*
 * Lists five communication kinds with fixed numeric values 0 to 4, each carrying a description
 * attribute.
 */
using MultiLang;
using System.ComponentModel;

namespace VELVORA.GEObüro.Contracts.Data
{
    public enum Kommunikationstyp
    {
        [ml_Description(603, "Telefon")]
        Telefon = 0,

        /// <summary>
        /// Uses the standard Description attribute, while the other members use ml_Description with
        /// a number and a default text.
        /// </summary>
        [Description("Mobil")]
        Handy = 1,

        [ml_Description(605, "Fax")]
        Fax = 2,

        [ml_Description(5713, "E-mail")]
        Email = 3,

        [ml_Description(4656, "URL")]
        URL = 4
    }
}
