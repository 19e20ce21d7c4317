/*
 * A billing module that creates a plain KOBerechnung for every billing type, ignoring the GUID.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class KostenordnungsModul : Abrechnungsmodul, IKostenordnung
	{
		protected override AbrechnungsartBerechnung createBerechnung(Guid abrechnungsartGuid) {
			return new KOBerechnung();
		}
	}
}
