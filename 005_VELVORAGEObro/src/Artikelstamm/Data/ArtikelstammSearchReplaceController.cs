/*
 * Drives find and replace over the Format HTML of the artikel in the controller's data source, one
 * focused artikel at a time in the HTML edit control. A search runs FindNext in the focused
 * artikel and, on a miss, focuses the next artikel and searches again until the list ends. The
 * newSearch flag carries state between calls: changing a search option sets it, and Replace uses
 * it with the current selection to choose between finding the next match and overwriting the
 * selected one.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.Components;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Html;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using System.Windows.Forms;
using System.Linq;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
	class ArtikelstammSearchReplaceController : ISearchReplaceController, INotifyPropertyChanged
    {
		private IEnumerator<IArtikel> searchingList;

		private readonly ArtikelstammController artikelstammController;
		private readonly AbrechnungsartHtmlEditControl htmlControl;
		private readonly IUserCommunicator userCommunicator;

		public event EventHandler Replaced;

		public event PropertyChangedEventHandler PropertyChanged;

		private string searchText;
		/// <summary>
		/// Changing the search text, whole-word or case option calls Reset so the next search
		/// starts over; an equal value returns early and raises no PropertyChanged.
		/// </summary>
		public string SearchText
		{ 
			set
			{
				if (string.Equals(searchText, value, StringComparison.Ordinal))
					return;

				searchText = value;
				Reset();
				PropertyChanged.Raise(() => SearchText);
			}
			get
			{
				return searchText;
			}
		}

		private string replaceText;
		/// <summary>
		/// Does not call Reset, as the replacement text has no effect on which matches are found.
		/// </summary>
		public string ReplaceText
		{ 
			set
			{
				if (string.Equals(replaceText, value, StringComparison.Ordinal))
					return;

				replaceText = value;
				PropertyChanged.Raise(() => ReplaceText);
			}
			get
			{
				return replaceText;
			}
		}

		private bool wholeWords;
		public bool WholeWords
		{
			set
			{
				if (wholeWords == value)
					return;

				wholeWords = value;
				Reset();
				PropertyChanged.Raise(() => WholeWords);
			}
			get
			{
				return wholeWords;
			}
		}

		private bool caseSensitive;
		public bool CaseSensitive
		{
			set
			{
				if (caseSensitive == value)
					return;

				caseSensitive = value;
				Reset();
				PropertyChanged.Raise(() => CaseSensitive);
			}
			get
			{
				return caseSensitive;
			}
		}

		public void Search()
		{
			if(!InternalSearch())
			{
				userCommunicator.Info(ml.ml_string(4504, "Text in Formaten Suchen"), ml.ml_string(4505, "Keine Übereinstimmung gefunden."));
			}
		}

		/// <summary>
		/// Works in two calls per hit: the first finds and selects the next match, the second,
		/// while the selection still equals SearchText, writes ReplaceText over it and copies the
		/// control's BodyHtml into the focused artikel's Format.
		/// </summary>
		public void Replace()
		{
			if (newSearch || !IsCorrectlySelected())
			{
				if (!InternalSearch())
				{
					userCommunicator.Info(ml.ml_string(4506, "Text ersetzen"), ml.ml_string(4507, "Es konnten keine weiteren Ergebnisse gefunden werden."));
					return;
				}
			}
			else
			{
				Application.DoEvents();
				htmlControl.WriteToDesigner(ReplaceText);
				artikelstammController.FocusedArtikel.Format = htmlControl.BodyHtml;
				OnReplaced ();
			}
		}

		/// <summary>
		/// Starts at the first artikel and calls Replace until a failed search sets newSearch
		/// again. Each hit costs one find call and one write call, plus one final failing call, so
		/// the count is halved: two hits give 5 calls and 5 / 2 = 2. When ReplaceText equals
		/// SearchText the loop is skipped and 0 is reported.
		/// </summary>
		public void ReplaceAll()
		{
			bool hasArtikel = artikelstammController.DataSourceArtikel.Any();
			if (hasArtikel)
				SetFirstArtikel();
			int numReplaces = 0;

			if (hasArtikel && ReplaceText != SearchText)
			{
				do
				{
					Replace();
					numReplaces++;
				} while (!newSearch);
			}

			numReplaces /= 2;
			userCommunicator.Info(ml.ml_string(4506, "Text ersetzen"), string.Format(ml.ml_string(4508, "Es wurde(n) {0} Ersetzung(en) durchgeführt."),numReplaces));

		}

		public void Reset()
		{
			newSearch = true;

		}


		private bool newSearch = true;

		public ArtikelstammSearchReplaceController (
			ArtikelstammController artikelstammController,
			AbrechnungsartHtmlEditControl htmlControl,
			IUserCommunicator userCommunicator
		) {
			this.artikelstammController = artikelstammController;
			searchingList = this.artikelstammController.DataSourceArtikel.GetEnumerator();
			this.htmlControl = htmlControl;
			this.userCommunicator = userCommunicator;
		}

		/// <summary>
		/// Searches on from the current position in the focused artikel; on a miss it moves to the
		/// next artikel and recurses, so the depth grows with each artikel without a hit. At the
		/// end of the list it resets, so the next call begins a new search.
		/// </summary>
		private bool InternalSearch()
		{
			if(newSearch)
			{
				Reset();
				newSearch = false;
			}

			bool success = htmlControl.FindNext(SearchText, WholeWords, CaseSensitive);
			if (!success)
			{
				if (!SetNextArtikel())
				{
					Reset();
				}
				else
				{
					success =  InternalSearch();
				}
			}



			return success;
		}

		/// <summary>
		/// If the focused artikel is not in the list, IndexOf gives -1 and index 0, the first
		/// artikel, is chosen; past the last artikel nothing changes and false is returned.
		/// </summary>
		private bool SetNextArtikel()
		{
			bool success = false;
			IArtikel focusedArtikel = artikelstammController.FocusedArtikel;

			List<IArtikel> artikels = artikelstammController.DataSourceArtikel.ToList();
			int index = artikels.IndexOf(focusedArtikel) + 1;
			if (artikels.Count() > index)
			{
				artikelstammController.FocusedArtikel = artikels.ElementAt(index);
				htmlControl.ResetSelection();
				// Processes pending window messages before the next FindNext runs on the newly
				// focused artikel.
				Application.DoEvents();
				success = true;
			}

			return success;
		}

		private void SetFirstArtikel()
		{
			artikelstammController.FocusedArtikel = artikelstammController.DataSourceArtikel.First();
		}

		/// <summary>
		/// Compares lower-cased text, so it ignores the CaseSensitive option; an empty selection
		/// counts as not selected.
		/// </summary>
		private bool IsCorrectlySelected()
		{
			string selection = htmlControl.GetSelection();
			return !string.IsNullOrEmpty(selection) && selection.ToLower() == SearchText.ToLower();
		}

		protected virtual void OnReplaced ()
		{
			if(Replaced != null)
			{
				Replaced(this, EventArgs.Empty);
			}
		}
    }
}
