/*
 * Lets the user tick which tables should show a colour or a short name in their combo boxes. The
 * constructor picks a repository for the requested kind and loads its table names. Each name is
 * listed without "GB" and is pre-ticked if it appears in the current list. Only when the form is
 * closed with OK are the ticked items written back into ComboListe. Otherwise ComboListe returns
 * the list exactly as it was passed in.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using VELVORA.GEObüro .Data;
using VELVORA.Core.Contracts.Data;
using System.Diagnostics .CodeAnalysis;
using System.Linq;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Summary description for FormAnzeigenFür.
    /// </summary>
    [ComVisible(false)]
    [ExcludeFromCodeCoverage]
    public class FormAnzeigenFür : FormCheckedListBox
    {
        public enum AnzeigenFürEnum
        {
            #region AnzeigenFürEnum
            Farbe,
            Kurzname
            #endregion
        }

        string _aktListe;
        /// <summary>
        /// Read this after the form closes. It holds the new space-separated list after OK, or the
        /// original list otherwise.
        /// </summary>
        public string ComboListe
        {
            get
            {
                return _aktListe;
            }
        }

        readonly IDbConnector dbConnector;

        public FormAnzeigenFür(AnzeigenFürEnum art, string aktListe, IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
            _aktListe = aktListe;

            var repo = CreateRepository(art);
            AddItems(repo);
            SetDescription(art);
        }

        private TabellenMitColumnRepository CreateRepository(AnzeigenFürEnum art)
        {
            // Any kind other than Kurzname, i.e. Farbe, gets the colour repository.
            return art == AnzeigenFürEnum.Kurzname ? new TabellenMitKurznamenRepository(dbConnector) : new TabellenMitFarbenRepository(dbConnector);
        }

        private void SetDescription(AnzeigenFürEnum art)
        {
            var farbeOderKurzname = art == AnzeigenFürEnum.Kurzname ? "der Kurzname" : "die Farbe";
            Description = "Geben Sie an, in welchen Comboboxen " + farbeOderKurzname + " mit angegeben werden soll:";
        }

        private void AddItems(TabellenMitColumnRepository repo)
        {
            var tabellen = GetTabellen(repo);
            AddItems(tabellen);
            ListIsSorted = true;
        }

        private string[] GetTabellen(TabellenMitColumnRepository repo)
        {
            return repo.GetTabellen();
        }

        private void AddItems(string[] tabellen)
        {
            foreach (var tabName in tabellen)
                AddItem(tabName);
        }

        private void AddItem(string tabelle)
        {
            var tabellenNameOhnePrefix = GetTabellenNameOhnePrefix(tabelle);
            var existsInListe = ExistsTableinListe(tabellenNameOhnePrefix);
            AddItem(tabellenNameOhnePrefix, existsInListe);
        }

        private string GetTabellenNameOhnePrefix(string tabelle)
        {
            // Removes every case-sensitive "GB", not only a leading one; "GBAuftrag" becomes
            // "Auftrag".
            return tabelle.Replace("GB", "");
        }

        private bool ExistsTableinListe(string tabName)
        {
            // The current list is split again for each table, and always reflects the list passed
            // in, not the items ticked so far.
            var checkedTableNames = GetCheckedTableNames();
            return ExistsTableInListe(tabName, checkedTableNames);
        }

        private bool ExistsTableInListe(string tableName, string[] tableNames)
        {
            // Matches ignoring case, so "auftrag" in the list ticks "Auftrag".
            return tableNames.Any(checkedTableName => string.Compare(checkedTableName, tableName, true) == 0);
        }

        private string[] GetCheckedTableNames()
        {
            // Comma, semicolon and space all separate names. "Auftrag, Kunde" yields "Auftrag", ""
            // and "Kunde"; the empty piece never matches a real table name.
            return _aktListe.Split(",; ".ToCharArray());
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // The base handler runs first. Saving happens only for OK, so cancelling leaves
            // ComboListe unchanged.
            if (DialogResult == DialogResult.OK)
                SaveCheckedTabellenNamen();
        }

        private void SaveCheckedTabellenNamen()
        {
            _aktListe = string.Empty;
            foreach (var item in CheckedItems)
            {
                // Each name gets a trailing space, e.g. "Auftrag Kunde ". If nothing is ticked the
                // result is empty, and the format can be read back by GetCheckedTableNames.
                _aktListe += item.ToString() + " ";
            }
        }
    }
}
