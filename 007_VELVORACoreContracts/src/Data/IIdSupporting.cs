/*
 * Exposes a settable Id typed as object, so any key type fits.
 */
namespace VELVORA.Core.Contracts.Data
{
    public interface IIdSupporting
    {
        object Id { get; set; }
    }
}
