/*
 * Holds one static, settable parameter object shared by every caller.
 */
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Data
{
    public class DefaultValues
    {
        public static IGEObüroParameter GEObüroParameter { get; set; }
    }
}
