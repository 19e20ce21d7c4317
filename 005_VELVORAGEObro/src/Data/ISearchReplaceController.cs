/*
 * Holds a search text, a replacement text and whole-word and case options. Search, Replace and
 * ReplaceAll take no arguments, so the texts and options must be set on the controller first.
 */
using VELVORA.Core;
using VELVORA.GEObüro.Dienstreisen.Data;
using VELVORA.GEObüro.ML;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
	public interface ISearchReplaceController
	{
		string SearchText { get; set; }
		string ReplaceText { get; set; }
		bool WholeWords { get; set; }
		bool CaseSensitive { get; set; }

		void Search();
		void Replace();
		void ReplaceAll();
	}
}
