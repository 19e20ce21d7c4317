/*
 * Declares reading a single order by its integer id.
 */
namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IAuftragController
    {
        IAuftrag GetAuftrag(int id);
    }
}
