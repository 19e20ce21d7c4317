namespace VELVORA.GEObüro.Abrechnungsmodule.Reports
{
	/// <summary>
	/// Marks an object whose properties go into the report XML of an estimate; its class and the
	/// properties to write carry ReportElement.
	/// </summary>
	public interface IReportData
	{
	}
}
