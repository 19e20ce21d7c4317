/*
 * Turns a toolbar edit item into a quick-start search box built on a DevExpress grid lookup
 * editor. The constructor creates the repository and binds the editor to its table view, then
 * attaches helper initializers for selection, free-text execution and fuzzy filtering, and
 * registers shortcuts, a tooltip and a 500 ms input timer. Each text change runs
 * Search_OnTextChanged: text starting with "*", or text for which no popup row is shown, is held
 * back until the timer fires, and other text goes straight to SearchText. The shared
 * SchnellStartCondition.SearchText decides what Load fetches. The pastingText flag keeps the text
 * handlers out of the way while PasteText loads and types a value.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using NLog;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Editors.Filter;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Data;
using VELVORA.GEObüro.Forms.Initializer;

namespace VELVORA.GEObüro.Forms
{
    public class BarEditItemSchnellstartInitializer
    {
        private const string GroupName = "Schnellstart";
        private readonly SchnellStartBarItemRepository barItemRepository;
        private readonly BarManager barManager;
        private DevExpress.XtraGrid.Columns.GridColumn captionColumn;
        private readonly SchnellStartCondition condition;
        private readonly BarEditItem editItem;
        private DevExpress.XtraGrid.Columns.GridColumn iconColumn;
        /// <summary>
        /// Receives the item's table name with its first two characters removed, together with the
        /// row id.
        /// </summary>
        private readonly Action<string, int> start;
        private readonly Action<string> openAuskunftWithInput;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// True only inside PasteText's try block; Edit_Enter, ReloadFirst_OnTextChanged and
        /// Search_OnTextChanged check it so that text changes raised meanwhile neither reset the
        /// condition nor trigger another load.
        /// </summary>
        private bool pastingText;
        /// <summary>
        /// Maintained by the Enter/Leave lambdas in the constructor; PasteText does nothing unless
        /// it is true.
        /// </summary>
        private bool hasFocus;
        /// <summary>
        /// Debounce timer; its Tag carries the editor that InputTimer_Tick passes to SearchText.
        /// </summary>
        private Timer inputTimer;

        public BarEditItemSchnellstartInitializer(BarManager barManager, BarEditItem editItem, IDbConnector connector, Func<string, Image> getImage, Func<BarItem, Image> getImageByItem, Action<string, int> start, SchnellStartCondition condition, Action<string> openAuskunftWithInput)
        {
            inputTimer = new Timer();
            this.openAuskunftWithInput = openAuskunftWithInput;
            this.start = start;
            this.editItem = editItem;
            this.barManager = barManager;
            this.condition = condition;

            // Must run before CreateRepositoryItemGridLookUpEdit and AddColumns, because both read
            // column names from the repository.
            barItemRepository = new SchnellStartBarItemRepository(barManager, connector, this.condition, getImage, getImageByItem);
            RepositoryItemGridLookUpEdit repo = CreateRepositoryItemGridLookUpEdit();
            repo.DataSource = barItemRepository.DataTable.DefaultView;
            // Choosing a row with Enter raises SelectedItemChanged, which leads to
            // PerformSchnellStart.
            new SelectFirstByEnterLookUpEditInitializer(repo, barItemRepository.SchnellStartColumnName).SelectedItemChanged += BarEditItemSchnellstartInitializer_SelectedSchnellStartChanged;
            // Text that is executed rather than selected is handed on unchanged to
            // openAuskunftWithInput.
            new ExecuteInputByEnterLookUpEditInitializer(repo).ExecutingInput += BarEditItemSchnellstartInitializer_ExecutingInput;
            new GridLookUpEditFilterInitializer(repo).FindFilter = new SchnellStartUnschärfeFilter(barItemRepository.SearchTextColumnName, repo.DisplayMember);

            editItem.Edit = repo;
            // Two Enter handlers are attached: this one tracks focus for PasteText, and Edit_Enter
            // attaches the text handlers and resets the list.
            repo.Enter += (_, __) => hasFocus = true;
            repo.Leave += (_, __) => hasFocus = false;
            repo.Enter += Edit_Enter;

            editItem.ItemShortcut = new BarShortcut(Keys.Control | Keys.Q);
            AddColumns(repo);
            new RepositoryItemActivateQueryKey(repo, Keys.F11);
            // F12 focuses the box through AktivateEingabeFeld, in addition to the Ctrl+Q bar
            // shortcut.
            new ControlShortCut(this.barManager.Form, Keys.F12, AktivateEingabeFeld);

            SetToolTipFor(editItem);

            // The tick comes 500 ms after the last restart, so a deferred search waits until
            // typing pauses for half a second.
            inputTimer.Interval = 500;
            inputTimer.Tick += InputTimer_Tick;

            new SchnellstartAuskunftPanelInitializer(repo, editItem, OpenAuskunftFor);
        }

        private void AktivateEingabeFeld()
        {
            Logger.LogAction(GroupName, p => p.Method = "F12KeyUsedToOpen");
            // Requires the item to be placed on at least one bar; with no links, Links[0] throws.
            editItem.Links[0].Focus();
        }

        private void Edit_Enter(object sender, EventArgs e)
        {
            Logger.LogOpen(GroupName);

            // Enter fires on every focus, so each handler is detached before being attached;
            // without this, every visit would add one more subscription.
            var edit = (Control)sender;
            edit.TextChanged -= ReloadFirst_OnTextChanged;
            edit.TextChanged += ReloadFirst_OnTextChanged;
            edit.TextChanged -= Search_OnTextChanged;
            edit.TextChanged += Search_OnTextChanged;

            // On ordinary entry the search text is cleared and the full list reloaded; during a
            // paste this is skipped so the condition set by PasteText survives.
            if (!pastingText)
            {
                condition.SearchText = null;
                barItemRepository.Load();
            }
        }

        private void ReloadFirst_OnTextChanged(object sender, EventArgs e)
        {
            ((Control)sender).TextChanged -= ReloadFirst_OnTextChanged;
            // One-shot handler: it detaches itself on the first text change after each Enter and
            // loads only if the table has no columns yet, meaning it was never filled.
            if (!pastingText && barItemRepository.DataTable.Columns.Count == 0)
            {
                barItemRepository.Load();
            }
        }

        private void Search_OnTextChanged(object sender, EventArgs e)
        {
            if (pastingText)
            {
                return;
            }
            var edit = (DevExpress.XtraEditors.GridLookUpEdit)sender;
            // Stopping first restarts the countdown on each keystroke, so a pending search is
            // counted from the latest change.
            StopInputTimer();
            inputTimer.Tag = edit;
            var text = edit.Text;
            // "*" searches always wait for the timer. Example: typing "xyz" with no matching row
            // stores "xyz" as the condition and waits, while typing "Rech" with visible rows calls
            // SearchText at once. Empty text also takes the immediate path.
            if (text.StartsWith("*"))
            {
                StartInputTimer();
            }
            else if (DerBenutzerHatTextEingegeben(text) && WurdeDerEingegebeneTextNichtInDenDatenGefunden(edit))
            {
                condition.SearchText = text;
                StartInputTimer();
            }
            else
            {
                SearchText(edit);
            }
            LogWriter.Trace(Logger, this, () => LogOutputSearchForInput(edit));
        }

        private void StartInputTimer()
        {
            inputTimer.Start();
        }

        private string LogOutputSearchForInput(DevExpress.XtraEditors.GridLookUpEdit edit)
        {
            return $"Gefundene Zeilen = {AnzahlGefundenerZeilen(edit)}\r\ncondition.SearchText = {condition.SearchText}\r\nAnzahl Daten = {barItemRepository.DataTable?.Rows.Count}\r\nTimer.Enabled = {inputTimer.Enabled}";
        }

        private bool DerBenutzerHatTextEingegeben(string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        private bool WurdeDerEingegebeneTextNichtInDenDatenGefunden(DevExpress.XtraEditors.GridLookUpEdit edit)
        {
            return AnzahlGefundenerZeilen(edit) == 0;
        }

        private int AnzahlGefundenerZeilen(DevExpress.XtraEditors.GridLookUpEdit edit)
        {
            // Counts the rows the popup view currently shows after its filter, not the rows of the
            // data table.
            return edit.Properties.View.RowCount;
        }

        private void InputTimer_Tick(object sender, EventArgs e)
        {
            // Stopped first so that one pause produces exactly one search.
            StopInputTimer();
            var edit = (DevExpress.XtraEditors.GridLookUpEdit)inputTimer.Tag;
            SearchText(edit);
        }

        private void StopInputTimer()
        {
            inputTimer.Stop();
        }

        private void SearchText(DevExpress.XtraEditors.GridLookUpEdit edit)
        {
            var oldSearchText = condition.SearchText;

            var text = edit.Text;
            LogWriter.Trace(Logger, this, "START condition.SearchText=" + condition.SearchText + "\r\n" + "text=" + text);
            // The condition becomes the text after "*" for star searches and null otherwise;
            // TextBegintNichtMitEinemStern relies on this null.
            condition.SearchText = text.StartsWith("*") ? text.Substring(1) : null;

            // First plain-text search after an empty one, or a pending search for exactly this text:
            // the text itself becomes the search text.
            // Clearing oldSearchText guarantees the comparison below reloads.
            if (TextBegintNichtMitEinemStern() && (!BenutzerHatteBereitsNachTextGesucht(oldSearchText) || oldSearchText == text) && BenutzerHatTextEingegeben(text))
            {
                LogWriter.Trace(Logger, this, "Daten sollen geladen werden");
                condition.SearchText = text;
                oldSearchText = null;
            }

            LogWriter.Trace(Logger, this, "oldSearchText=" + oldSearchText + "\r\n" + "condition.SearchText=" + condition.SearchText + "\r\n" + "text=" + text);
            // Reload when the condition changed, or when the text is exactly "*" (condition "" may
            // equal the old one). Trace: old null, text "Adresse" gives condition "Adresse" and a
            // load. Old "2009", text "*2009" gives "2009" and no load. Old "xyz", text "abc"
            // leaves the condition null, which differs from "xyz", so the full list loads.
            if (oldSearchText != condition.SearchText || text == "*")
            {
                barItemRepository.Load();
            }
        }

        private bool BenutzerHatTextEingegeben(string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        private bool BenutzerHatteBereitsNachTextGesucht(string oldSearchText)
        {
            return !string.IsNullOrEmpty(oldSearchText);
        }

        /// <summary>
        /// Only meaningful after SearchText has set the condition; null there means the text had no
        /// leading "*".
        /// </summary>
        private bool TextBegintNichtMitEinemStern()
        {
            return condition.SearchText == null;
        }

        private void BarEditItemSchnellstartInitializer_ExecutingInput(object sender, string inputText)
        {
            OpenAuskunftFor(inputText);
        }

        private void OpenAuskunftFor(string inputText)
        {
            openAuskunftWithInput(inputText);
        }

        private void BarEditItemSchnellstartInitializer_SelectedSchnellStartChanged(object sender, EventArgs e)
        {
            // Selections that are not a SchnellStartItem, including null, are ignored.
            if (((SelectFirstByEnterLookUpEditInitializer)sender).SelectedItem is SchnellStartItem item)
            {
                PerformSchnellStart(item);
            }
        }

        protected void PerformSchnellStart(SchnellStartItem item)
        {
            DecidePerformExecute(item, () => OpenPerItemClick(item), () => OpenPerExecute(item));
            // Runs after either branch, so the box is empty again after every start.
            ClearTextField();
        }

        private void ClearTextField()
        {
            editItem.EditValue = null;
        }

        private void OpenPerExecute(SchnellStartItem item)
        {
            // TableId is non-null here because DecidePerformExecute takes this branch only then; a
            // table name shorter than two characters makes Substring throw.
            start(item.TableName.Substring(2), item.TableId.Value);
        }

        private void OpenPerItemClick(SchnellStartItem item)
        {
            item.Item.PerformClick();
        }

        private void DecidePerformExecute(SchnellStartItem item, Action onBarItemExecute, Action onTableExecute)
        {
            // Items without a table id are menu entries and are opened by clicking their bar item;
            // items with an id open a record.
            if (item.TableId == null)
            {
                Logger.LogAction(GroupName, p => p.Method = "OpenForm");
                onBarItemExecute();
            }
            else
            {
                Logger.LogAction(GroupName, p => p.Method = "OpenFormById");
                onTableExecute();
            }
        }

        private void AddColumns(RepositoryItemGridLookUpEdit ri)
        {
            // Fixed 30-pixel icon column; the picture editor's NullText " " keeps rows without an
            // image blank.
            iconColumn = ri.View.Columns.AddField(barItemRepository.IconColumnName);
            iconColumn.VisibleIndex = 0;
            iconColumn.Width = 30;
            iconColumn.MaxWidth = 30;
            iconColumn.MinWidth = 30;
            var edit = new RepositoryItemPictureEdit();
            iconColumn.ColumnEdit = edit;
            edit.NullText = " ";
            captionColumn = ri.View.Columns.AddField(barItemRepository.CaptionColumnName);
            captionColumn.VisibleIndex = 1;
            ConfigSortView(ri);
        }

        private void ConfigSortView(RepositoryItemGridLookUpEdit ri)
        {
            // Hidden column used only for sorting: rows are ordered by sort order descending, then
            // by caption descending.
            var sortView = ri.View.Columns.AddField(barItemRepository.SortOrderColumnName);
            sortView.VisibleIndex = 2;
            sortView.Visible = false;
            ri.View.SortInfo.AddRange(
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                    new DevExpress.XtraGrid.Columns.GridColumnSortInfo(sortView, DevExpress.Data.ColumnSortOrder.Descending),
                    new DevExpress.XtraGrid.Columns.GridColumnSortInfo(captionColumn, DevExpress.Data.ColumnSortOrder.Descending)});
        }

        private RepositoryItemGridLookUpEdit CreateRepositoryItemGridLookUpEdit()
        {
            var edit = new RepositoryItemGridLookUpEdit();
            // The caption is shown and filtered on, while the quick-start column is the edit
            // value.
            edit.DisplayMember = barItemRepository.CaptionColumnName;
            edit.ValueMember = barItemRepository.SchnellStartColumnName;
            edit.View.OptionsView.ShowColumnHeaders = false;
            edit.View.OptionsView.ShowIndicator = false;
            edit.View.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            edit.View.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            // Turned off so that only the columns added in AddColumns appear in the popup.
            edit.View.OptionsBehavior.AutoPopulateColumns = false;
            edit.View.OptionsView.ColumnAutoWidth = true;
            edit.View.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            edit.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
            edit.ShowFooter = false;
            edit.ImmediatePopup = true;
            edit.AutoComplete = false;
            edit.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.Standard;
            edit.PopupFilterMode = DevExpress.XtraEditors.PopupFilterMode.StartsWith;
            edit.NullText = "";
            edit.NullValuePrompt = "Schnellstart (Strg + Q)";
            edit.PopupResizeMode = DevExpress.XtraEditors.Controls.ResizeMode.FrameResize;
            edit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            edit.Buttons[0].Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Search;
            // The search button and the bar item each get their own SuperToolTip instance with the
            // same text.
            edit.Buttons[0].SuperTip = CreateSuperTip();
            return edit;
        }

        public bool PasteText(string text)
        {
            Logger.LogAction(GroupName, p => p.Method = "PasteText");
            // Returns false without any change when the box does not have focus, so the caller can
            // handle the paste another way.
            if (hasFocus)
            {
                pastingText = true;
                try
                {
                    condition.SearchText = text;
                    barItemRepository.Load();
                    // The leading "*" makes the typed text a record search, matching the condition
                    // loaded just before; EscapeSendKeys keeps characters such as "+" from being
                    // read as SendKeys modifiers.
                    System.Windows.Forms.SendKeys.Send("*" + EscapeSendKeys(text));
                }
                finally
                {
                    // Reset in finally so that a failing Load or Send does not leave the text
                    // handlers disabled.
                    pastingText = false;
                }

                return true;
            }

            return false;
        }

        private static string EscapeSendKeys(string text)
        {
            // Wraps each SendKeys special character in braces so it is typed literally; for
            // example "a+(b)" becomes "a{+}{(}b{)}".
            return Regex.Replace(text, @"[+^%~(){}\[\]]", "{$0}");
        }

        private void SetToolTipFor(BarEditItem barItem)
        {
            // The delay is set on the manager's shared controller, so it applies to every tooltip
            // shown through it.
            barItem.Manager.ToolTipController.AutoPopDelay = 99999;
            barItem.SuperTip = CreateSuperTip();
        }

        private SuperToolTip CreateSuperTip()
        {
            var tip = new SuperToolTip();
            tip.MaxWidth = 600;
            tip.Items.Add("<B>Schnellsuche nach Menüeinträgen, Aufträgen, Adressen (Kurznamen), Rechnungen und Schnellzugriff-Einträgen</B>\r\n\r\nWort  - unscharfe Suche in Namen und Kategorien\r\n#Wort - das gesuchte Wort muss wie angegeben beginnen\r\n>Wort - suche nach Schnellzugriff-Einträgen\r\nWort! - sucht nach exakt diesem Wort\r\n*Wort - sucht nach Auftrag, Adresse (Kurzname), Angebot und Rechnung\r\n\r\n<U>Beispiele:</U>\r\n\r\nAnsatz - Es wird Abrechnungsmodule vorgeschlagen\r\nNiedersachsen - Es wird Abrechnungsmodule und Artikelstamm vorgeschlagen\r\n#Auftrag - Es werden alle Einträge angezeigt, die mit Auftrag beginnen\r\n*2009 - Es werden alle Aufträge, Adressen, Angebote und Rechnungen die mit 2009 beginnen angezeigt\r\n*A2009 - Es werden alle Angebote die mit 2009 beginnen angezeigt\r\n*R2009 - Es werden alle Rechnungen die mit 2009 beginnen angezeigt\r\n>TODO - es werden alle Schnellzugriff-Einträge mit TODO angezeigt\r\nAdresse! - es wird nur Adresse angezeigt\r\n").AllowHtmlText = DefaultBoolean.True;
            return tip;
        }
    }
}
