/*
 * Adds a bottom panel with a "search in Auskunft" button to a grid lookup popup inside a bar edit
 * item. While the editor is shown, a 100 ms timer copies the editor's text into CurrentInput. Each
 * change updates the button caption and shows the panel only for non-blank text. A click passes
 * the current text to openAuskunftFor. On each popup the panel is attached, and rebuilt if
 * disposed, while the popup's grid is docked to fill the remaining space.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

namespace VELVORA.GEObüro.Forms.Initializer
{
    internal class SchnellstartAuskunftPanelInitializer
    {
        private readonly Action<string> openAuskunftFor;
        private readonly Timer inputChangedTimer;
        private GridLookUpEdit? currentEdit;

        private Panel auskunftÖffnenPanel;
        private SimpleButton auskunftÖffnenButton;

        private event EventHandler<string?>? CurrentInputChanged;
        private string? currentInput;

        public string? CurrentInput
        {
            get => this.currentInput;
            set
            {
                // If currentInput is set, Equals decides. If it is null, any non-null value counts
                // as a change. For example, null to "" fires the event, while "ab" to "ab" does
                // not.
                if(!this.currentInput?.Equals(value) ?? this.currentInput != value)
                {
                    this.currentInput = value;
                    this.CurrentInputChanged?.Invoke(this, this.currentInput);
                }
            }
        }

        public SchnellstartAuskunftPanelInitializer(RepositoryItemGridLookUpEdit lookupEdit,
            BarEditItem barEditItem,
            Action<string> openAuskunftFor)
        {
            this.openAuskunftFor = openAuskunftFor;
            this.InitAuskunftPanel();

            // Disposing the bar item stops and releases the timer, button and panel.
            barEditItem.Disposed += (s, e) =>
            {
                this.inputChangedTimer.Stop();
                this.inputChangedTimer.Dispose();
                this.auskunftÖffnenButton.Dispose();
                this.auskunftÖffnenPanel.Dispose();
            };

            this.inputChangedTimer = this.CreateInputChangedTimer();
            // Every input change updates the panel's visibility and caption.
            this.CurrentInputChanged += (_, inputText) => this.SetAuskunftÖffnenPanelFor(inputText);

            barEditItem.ShownEditor += (_, e) =>
            {
                this.inputChangedTimer.Start();
                // If the active editor is not a GridLookUpEdit, currentEdit is null and the timer
                // reports null input.
                this.currentEdit = e.Item.Manager.ActiveEditor as GridLookUpEdit;
            };
            barEditItem.HiddenEditor += (_, __) =>
            {
                this.inputChangedTimer.Stop();
                this.currentEdit = null;
            };
            // The handler is on the repository item, so it applies to every editor created from
            // it.
            lookupEdit.Popup += this.Schnellstart_AddAuskunftÖffnenPanel;
        }

        private void InitAuskunftPanel()
        {
            this.auskunftÖffnenButton = this.CreateAuskunftÖffnenButton();
            this.auskunftÖffnenPanel = this.CreateAuskunftÖffnenPanel(this.auskunftÖffnenButton);
        }

        private SimpleButton CreateAuskunftÖffnenButton()
        {
            SimpleButton instance = new SimpleButton
            {
                Dock = DockStyle.Fill,
                Appearance = {TextOptions = {HAlignment = HorzAlignment.Near}},
                AllowFocus = false,
                Cursor = Cursors.Hand,
                ImageOptions = {Image = Ressource.Icons16.info_search_16x16},
                Padding = new Padding(10),
                ShowFocusRectangle = DefaultBoolean.False,
                PaintStyle = DevExpress.XtraEditors.Controls.PaintStyles.Light
            };
            instance.Click += this.AuskunftÖffnenButton_Click;

            return instance;
        }

        private Panel CreateAuskunftÖffnenPanel(SimpleButton auskunftÖffnenButton)
        {
            return new Panel
            {
                Height = 40,
                Dock = DockStyle.Bottom,
                BorderStyle = BorderStyle.None,
                Controls = {auskunftÖffnenButton}
            };
        }

        private void AuskunftÖffnenButton_Click(object sender, EventArgs e)
        {
            // Blank or whitespace input never reaches the callback.
            if (string.IsNullOrWhiteSpace(this.CurrentInput))
            {
                return;
            }

            this.openAuskunftFor(this.CurrentInput);
        }

        private Timer CreateInputChangedTimer()
        {
            Timer timer = new Timer { Interval = 100 };
            // Polls the editor text every 100 ms; with no current editor this sets CurrentInput to
            // null.
            timer.Tick += (_, __) => this.CurrentInput = this.currentEdit?.Text;

            return timer;
        }

        private void SetAuskunftÖffnenPanelFor(string? searchText)
        {
            // For input abc the caption reads "abc" in quotes followed by "in der Auskunft
            // suchen". For null or whitespace the panel is hidden.
            this.auskunftÖffnenPanel.Visible = !string.IsNullOrWhiteSpace(searchText);
            this.auskunftÖffnenButton.Text = $"\"{searchText}\" in der Auskunft suchen";
        }

        private void Schnellstart_AddAuskunftÖffnenPanel(object sender, EventArgs e)
        {
            GridLookUpEdit edit = (GridLookUpEdit)sender;
            Control popupControl = this.GetPopUpControl(edit);
            // After disposal, such as through the bar item's Disposed handler, a new button and
            // panel are built before being attached.
            if (this.IsAuskunftPanelDisposed())
            {
                this.InitAuskunftPanel();
            }

            this.AddAuskunftÖffnenPanelToControl(popupControl);
            this.SetGridControlForAddedControls(popupControl);
        }

        private bool IsAuskunftPanelDisposed()
        {
            // Yields false when no panel exists yet.
            return this.auskunftÖffnenPanel?.IsDisposed ?? false;
        }

        private void SetGridControlForAddedControls(Control popupControl)
        {
            // The popup's grid fills whatever the 40 px bottom panel leaves. Nothing changes if
            // the popup has no grid.
            GridControl gridControl = this.GetGridControlIn(popupControl);
            this.SetDockFilled(gridControl);
        }

        private Control GetPopUpControl(GridLookUpEdit edit)
        {
            return edit.GetPopupEditForm();
        }

        private void AddAuskunftÖffnenPanelToControl(Control control)
        {
            // Repeated popups of the same form do not add the panel twice.
            if (control.Controls.Contains(this.auskunftÖffnenPanel))
            {
                return;
            }

            control.Controls.Add(this.auskunftÖffnenPanel);
        }

        private void SetDockFilled(GridControl gridControl)
        {
            if (gridControl == null)
            {
                return;
            }

            gridControl.Dock = DockStyle.Fill;
        }

        private GridControl GetGridControlIn(Control control)
        {
            return control.Controls.OfType<GridControl>().FirstOrDefault();
        }
    }
}
