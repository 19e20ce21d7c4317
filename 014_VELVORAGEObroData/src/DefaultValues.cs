/*
 * Process-wide holder for the parameters object; it stays null until some code assigns it.
 */
namespace VELVORA.GEObüro.Data;

public class DefaultValues
{
    public static Contracts.IGEObüroParameter GEObüroParameter { get; set; }
}
