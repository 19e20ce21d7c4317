/*
 * License states valued 0 to 2: Gekauft, Demo and DemoAbgelaufen.
 */
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    public enum LizenzStatus
    { 
        Gekauft,

        Demo,

        DemoAbgelaufen
    }
}
