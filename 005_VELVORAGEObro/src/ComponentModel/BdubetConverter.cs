/*
 * Text boolean converter built with two localized texts, each with a German fallback.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.ComponentModel
{
	public class BdubetConverter : VELVORA.Core.ComponentModel.TextBooleanConverter
	{
		public BdubetConverter() : base(ml.ml_string(4523, "Kameral abhängig"),
			ml.ml_string(1805, "Nein")) {}
	}
}
