/*
 * Declares report generation with a createDruckItem flag, matching
 * IDefaultController.CreateReport.
 */
namespace VELVORA.Core.Contracts
{
    public interface IReportGenerator
{
	void Generate(bool createDruckItem);
}
}
