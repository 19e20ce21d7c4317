/*
 * Builds IReportData for one given AbrechnungsartBerechnung.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Reports
{
	public interface IReportDataFactory
	{
		IReportData CreateReportData(AbrechnungsartBerechnung berechnung);
	}
}
