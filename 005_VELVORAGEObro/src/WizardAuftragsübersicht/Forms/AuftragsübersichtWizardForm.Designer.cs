using VELVORA.GEObüro.BL;
using System;
using System.Linq;
using DevExpress.XtraWizard;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Data;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using Autofac;

namespace VELVORA.GEObüro.WizardAuftragsübersicht.Forms
{
	public class AuftragsübersichtWizardForm : XtraForm
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private WizardControl wizardControl1;
		private WelcomeWizardPage welcomeWizardPage1;
		private WizardPage wizardPageVorgangsartenAuswahl;
		private CompletionWizardPage completionWizardPage1;
		private readonly AuftragsübersichtWizardFormViewModel viewModel;
		private DevExpress.XtraGrid.GridControl gridControlVorgangsartenAuswahl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewVorgangsartenAuswahl;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnKurzname;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnAuftragsübersicht;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSortierungAuftragsübersicht;
		private WizardPage wizardPageVorgangsartenNictAnzeigen;
		private DevExpress.XtraGrid.GridControl gridControlVorgangsartenNichtAnzeigen;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewVorgangsartenNichtAnzeigen;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnKurzeName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnAufträgeIgnorieren;
		private WizardPage wizardPageRechtegruppeAuswahl;
		private DevExpress.XtraGrid.GridControl gridControlRechtegruppeAuswahl;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewRechtegruppeAuswahl;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnRechtgruppeName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnRechtgruppeAuswahl;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumnSpeichern;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
		private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;

		public AuftragsübersichtWizardForm(AuftragsübersichtWizardFormViewModel viewModel)
		{
			this.InitializeComponent();
			this.viewModel = viewModel;
			this.wizardControl1.NextClick += wizardControl1_NextClick_OnPageChange;
			this.wizardControl1.PrevClick += WizardControl1_PrevClick_SkipRechtegruppe;

			gridViewVorgangsartenAuswahl.CellValueChanged += GridView1_CellValueChanged;
			this.wizardControl1.FinishClick += Wizard_finished;


		}

		private void GridView1_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			if (IsSortierungspalte(e))
			{
				ShowCheckboxForAuftragsübersicht(e);
			}
		}

		private bool IsSortierungspalte(CellValueChangedEventArgs e)
		{
			return e.Column.FieldName == "SortierungAuftragsübersicht";
		}

		private void ShowCheckboxForAuftragsübersicht(CellValueChangedEventArgs e)
		{
			gridViewVorgangsartenAuswahl.SetRowCellValue(e.RowHandle, gridViewVorgangsartenAuswahl.Columns["Auftragsübersicht"], true);
		}

		private void wizardControl1_NextClick_OnPageChange(object sender, WizardCommandButtonClickEventArgs e)
		{
			ChangePage(e);

		}

		private void ChangePage(WizardCommandButtonClickEventArgs e)
		{
			DetectNextPage(e.Page,
			onWelcomePage: ChangePageToVorgangsartAuswahl,
			onVorgangsartenAuswahlPage: ChangePageToVorgangsartenNichtAnzeigen,
			onAufträgeMitVorgangNichtAnzeigenPage: ChangePageToRechtegruppeAuswahl,
			onDefault: ChangePageToZusammenfassung);
			e.Handled = true;
		}

		private void ChangePageToZusammenfassung()
		{
			wizardControl1.SelectedPage = completionWizardPage1;
		}

		private void DetectNextPage(BaseWizardPage page, Action onWelcomePage, Action onVorgangsartenAuswahlPage, Action onAufträgeMitVorgangNichtAnzeigenPage, Action onDefault)
		{
			if (page == welcomeWizardPage1)
			{
				onWelcomePage();
				return;
			}
			if (page == wizardPageVorgangsartenAuswahl)
			{
				onVorgangsartenAuswahlPage();
				return;
			}
			if (page == wizardPageVorgangsartenNictAnzeigen && this.CanSaveRechtegruppe())
			{
				onAufträgeMitVorgangNichtAnzeigenPage();
				return;
			}
			onDefault();
		}

		private void ChangePageToRechtegruppeAuswahl()
		{
			SetDataSourceToRechteGruppeControl();
			SetSelectedPageTo(wizardPageRechtegruppeAuswahl);
		}

		private void ChangePageToVorgangsartAuswahl()
		{
			SetDataSourceToVorgangsartenAuswahl();
			SetSelectedPageTo(wizardPageVorgangsartenAuswahl);
		}

		private void ChangePageToVorgangsartenNichtAnzeigen()
		{
			if (!HasCheckedItems("Auftragsübersicht"))
			{
				ShowVorgangsartAuswahlWarnung();
				return;
			}
			SetSelectedPageTo(wizardPageVorgangsartenNictAnzeigen);
			SetDataSourceToVorgangsartenNichtAnzeigenControl();
		}

		private bool CanSaveRechtegruppe()
		{
			return VELVORA.GEObüro.Windows.Forms.GEObüroMain.getZugriffsRecht("Rechtegruppe", true).Speichern.Erlaubt;
		}

		private void SetDataSourceToRechteGruppeControl()
		{
			gridControlRechtegruppeAuswahl.DataSource = viewModel.RechtegruppeDataSource;
		}

		private void SetSelectedPageTo(WizardPage wizardPage)
		{
			wizardControl1.SelectedPage = wizardPage;
		}

		private void ShowVorgangsartAuswahlWarnung()
		{
			System.Windows.Forms.MessageBox.Show("Bitte wählen Sie mindestens eine Vorgangsart aus.", "Vorgangsart Auswahl");
		}

		private void SetDataSourceToVorgangsartenNichtAnzeigenControl()
		{
			gridControlVorgangsartenNichtAnzeigen.DataSource = viewModel.VorgangsartenDataSource;
		}

		private void SetDataSourceToVorgangsartenAuswahl()
		{
			gridControlVorgangsartenAuswahl.DataSource = viewModel.VorgangsartenDataSource;
		}

		private bool HasCheckedItems(string columnName)
		{
			return Enumerable.Range(0, gridViewVorgangsartenAuswahl.RowCount)
				.Select(i => gridViewVorgangsartenAuswahl.GetRowCellValue(i, columnName))
				.OfType<bool>()
				.Any(val => val);
		}

		private void WizardControl1_PrevClick_SkipRechtegruppe(object sender, WizardCommandButtonClickEventArgs e)
		{
			if (e.Page == completionWizardPage1)
			{
				if (!CanSaveRechtegruppe())
				{
					wizardControl1.SelectedPage = wizardPageVorgangsartenNictAnzeigen;
					e.Handled = true;
					return;
				}
			}

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuftragsübersichtWizardForm));
			this.wizardControl1 = new DevExpress.XtraWizard.WizardControl();
			this.welcomeWizardPage1 = new DevExpress.XtraWizard.WelcomeWizardPage();
			this.wizardPageVorgangsartenAuswahl = new DevExpress.XtraWizard.WizardPage();
			this.gridControlVorgangsartenAuswahl = new DevExpress.XtraGrid.GridControl();
			this.gridViewVorgangsartenAuswahl = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnKurzname = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnAuftragsübersicht = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumnSortierungAuftragsübersicht = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
			this.completionWizardPage1 = new DevExpress.XtraWizard.CompletionWizardPage();
			this.wizardPageVorgangsartenNictAnzeigen = new DevExpress.XtraWizard.WizardPage();
			this.gridControlVorgangsartenNichtAnzeigen = new DevExpress.XtraGrid.GridControl();
			this.gridViewVorgangsartenNichtAnzeigen = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnKurzeName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnAufträgeIgnorieren = new DevExpress.XtraGrid.Columns.GridColumn();
			this.wizardPageRechtegruppeAuswahl = new DevExpress.XtraWizard.WizardPage();
			this.gridControlRechtegruppeAuswahl = new DevExpress.XtraGrid.GridControl();
			this.gridViewRechtegruppeAuswahl = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnRechtgruppeName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnRechtgruppeAuswahl = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnSpeichern = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).BeginInit();
			this.wizardControl1.SuspendLayout();
			this.wizardPageVorgangsartenAuswahl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsartenAuswahl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewVorgangsartenAuswahl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
			this.wizardPageVorgangsartenNictAnzeigen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsartenNichtAnzeigen)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewVorgangsartenNichtAnzeigen)).BeginInit();
			this.wizardPageRechtegruppeAuswahl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlRechtegruppeAuswahl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewRechtegruppeAuswahl)).BeginInit();
			this.SuspendLayout();
			// 
			// wizardControl1
			// 
			this.wizardControl1.Controls.Add(this.welcomeWizardPage1);
			this.wizardControl1.Controls.Add(this.wizardPageVorgangsartenAuswahl);
			this.wizardControl1.Controls.Add(this.completionWizardPage1);
			this.wizardControl1.Controls.Add(this.wizardPageVorgangsartenNictAnzeigen);
			this.wizardControl1.Controls.Add(this.wizardPageRechtegruppeAuswahl);
			this.wizardControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardControl1.Name = "wizardControl1";
			this.wizardControl1.Pages.AddRange(new DevExpress.XtraWizard.BaseWizardPage[] {
            this.welcomeWizardPage1,
            this.wizardPageVorgangsartenAuswahl,
            this.wizardPageVorgangsartenNictAnzeigen,
            this.wizardPageRechtegruppeAuswahl,
            this.completionWizardPage1});
			this.wizardControl1.Size = new System.Drawing.Size(715, 539);
			// 
			// welcomeWizardPage1
			// 
			this.welcomeWizardPage1.IntroductionText = resources.GetString("welcomeWizardPage1.IntroductionText");
			this.welcomeWizardPage1.Name = "welcomeWizardPage1";
			this.welcomeWizardPage1.Size = new System.Drawing.Size(498, 407);
			this.welcomeWizardPage1.Text = "Assistent zur Auftragsübersicht";
			// 
			// wizardPageVorgangsartenAuswahl
			// 
			this.wizardPageVorgangsartenAuswahl.Controls.Add(this.gridControlVorgangsartenAuswahl);
			this.wizardPageVorgangsartenAuswahl.DescriptionText = "Welche Vorgangsarten sollen den Fortschritt des Auftrags darstellen? Jede Vorgang" +
    "sart ist eine Spalte mit allen Aufträgen, die diesen nicht geschlossenen Vorgang" +
    " haben.";
			this.wizardPageVorgangsartenAuswahl.Name = "wizardPageVorgangsartenAuswahl";
			this.wizardPageVorgangsartenAuswahl.Size = new System.Drawing.Size(683, 396);
			this.wizardPageVorgangsartenAuswahl.Text = "Vorgangsarten Auswahl";
			// 
			// gridControlVorgangsartenAuswahl
			// 
			this.gridControlVorgangsartenAuswahl.Location = new System.Drawing.Point(3, 3);
			this.gridControlVorgangsartenAuswahl.MainView = this.gridViewVorgangsartenAuswahl;
			this.gridControlVorgangsartenAuswahl.Name = "gridControlVorgangsartenAuswahl";
			this.gridControlVorgangsartenAuswahl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemTextEdit1});
			this.gridControlVorgangsartenAuswahl.Size = new System.Drawing.Size(680, 393);
			this.gridControlVorgangsartenAuswahl.TabIndex = 0;
			this.gridControlVorgangsartenAuswahl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewVorgangsartenAuswahl});
			// 
			// gridViewVorgangsartenAuswahl
			// 
			this.gridViewVorgangsartenAuswahl.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnKurzname,
            this.gridColumnName,
            this.gridColumnAuftragsübersicht,
            this.gridColumnSortierungAuftragsübersicht});
			this.gridViewVorgangsartenAuswahl.GridControl = this.gridControlVorgangsartenAuswahl;
			this.gridViewVorgangsartenAuswahl.GroupPanelText = "Bitte wählen Sie mindestens eine Vorgangsart aus.";
			this.gridViewVorgangsartenAuswahl.Name = "gridViewVorgangsartenAuswahl";
			this.gridViewVorgangsartenAuswahl.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnSortierungAuftragsübersicht, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnAuftragsübersicht, DevExpress.Data.ColumnSortOrder.Descending)});
			// 
			// gridColumnKurzname
			// 
			this.gridColumnKurzname.Caption = "Kurzname";
			this.gridColumnKurzname.FieldName = "Kurzname";
			this.gridColumnKurzname.Name = "gridColumnKurzname";
			this.gridColumnKurzname.OptionsColumn.AllowEdit = false;
			this.gridColumnKurzname.OptionsColumn.AllowFocus = false;
			this.gridColumnKurzname.OptionsColumn.ReadOnly = true;
			this.gridColumnKurzname.Visible = true;
			this.gridColumnKurzname.VisibleIndex = 0;
			// 
			// gridColumnName
			// 
			this.gridColumnName.Caption = "Name";
			this.gridColumnName.FieldName = "Name";
			this.gridColumnName.Name = "gridColumnName";
			this.gridColumnName.OptionsColumn.AllowEdit = false;
			this.gridColumnName.OptionsColumn.AllowFocus = false;
			this.gridColumnName.OptionsColumn.ReadOnly = true;
			this.gridColumnName.Visible = true;
			this.gridColumnName.VisibleIndex = 1;
			// 
			// gridColumnAuftragsübersicht
			// 
			this.gridColumnAuftragsübersicht.Caption = "Auftragsübersicht";
			this.gridColumnAuftragsübersicht.ColumnEdit = this.repositoryItemCheckEdit1;
			this.gridColumnAuftragsübersicht.FieldName = "Auftragsübersicht";
			this.gridColumnAuftragsübersicht.Name = "gridColumnAuftragsübersicht";
			this.gridColumnAuftragsübersicht.Visible = true;
			this.gridColumnAuftragsübersicht.VisibleIndex = 2;
			// 
			// repositoryItemCheckEdit1
			// 
			this.repositoryItemCheckEdit1.AutoHeight = false;
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// gridColumnSortierungAuftragsübersicht
			// 
			this.gridColumnSortierungAuftragsübersicht.Caption = "Sortierung";
			this.gridColumnSortierungAuftragsübersicht.ColumnEdit = this.repositoryItemTextEdit1;
			this.gridColumnSortierungAuftragsübersicht.FieldName = "SortierungAuftragsübersicht";
			this.gridColumnSortierungAuftragsübersicht.Name = "gridColumnSortierungAuftragsübersicht";
			this.gridColumnSortierungAuftragsübersicht.Visible = true;
			this.gridColumnSortierungAuftragsübersicht.VisibleIndex = 3;
			// 
			// repositoryItemTextEdit1
			// 
			this.repositoryItemTextEdit1.AutoHeight = false;
			this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
			// 
			// completionWizardPage1
			// 
			this.completionWizardPage1.FinishText = resources.GetString("completionWizardPage1.FinishText");
			this.completionWizardPage1.Name = "completionWizardPage1";
			this.completionWizardPage1.Size = new System.Drawing.Size(498, 407);
			this.completionWizardPage1.Text = "Tipps zur Nutzung";
			// 
			// wizardPageVorgangsartenNictAnzeigen
			// 
			this.wizardPageVorgangsartenNictAnzeigen.Controls.Add(this.gridControlVorgangsartenNichtAnzeigen);
			this.wizardPageVorgangsartenNictAnzeigen.DescriptionText = "Legen Sie optional fest, ob es Vorgangsarten gibt, die Aufträge von dieser Übersi" +
    "cht ausschließen sollen, z.B. \"Auftrag fertig\", \"Auftrag storniert\", o.ä.";
			this.wizardPageVorgangsartenNictAnzeigen.Name = "wizardPageVorgangsartenNictAnzeigen";
			this.wizardPageVorgangsartenNictAnzeigen.Size = new System.Drawing.Size(683, 396);
			this.wizardPageVorgangsartenNictAnzeigen.Text = "Vorgangsarten nicht anzeigen";
			// 
			// gridControlVorgangsartenNichtAnzeigen
			// 
			this.gridControlVorgangsartenNichtAnzeigen.Location = new System.Drawing.Point(3, 1);
			this.gridControlVorgangsartenNichtAnzeigen.MainView = this.gridViewVorgangsartenNichtAnzeigen;
			this.gridControlVorgangsartenNichtAnzeigen.Name = "gridControlVorgangsartenNichtAnzeigen";
			this.gridControlVorgangsartenNichtAnzeigen.Size = new System.Drawing.Size(680, 395);
			this.gridControlVorgangsartenNichtAnzeigen.TabIndex = 1;
			this.gridControlVorgangsartenNichtAnzeigen.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewVorgangsartenNichtAnzeigen});
			// 
			// gridViewVorgangsartenNichtAnzeigen
			// 
			this.gridViewVorgangsartenNichtAnzeigen.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnKurzeName,
            this.gridColumnAufträgeIgnorieren});
			this.gridViewVorgangsartenNichtAnzeigen.GridControl = this.gridControlVorgangsartenNichtAnzeigen;
			this.gridViewVorgangsartenNichtAnzeigen.Name = "gridViewVorgangsartenNichtAnzeigen";
			// 
			// gridColumnKurzeName
			// 
			this.gridColumnKurzeName.Caption = "Kurzname";
			this.gridColumnKurzeName.FieldName = "Kurzname";
			this.gridColumnKurzeName.Name = "gridColumnKurzeName";
			this.gridColumnKurzeName.OptionsColumn.AllowEdit = false;
			this.gridColumnKurzeName.OptionsColumn.AllowFocus = false;
			this.gridColumnKurzeName.OptionsColumn.ReadOnly = true;
			this.gridColumnKurzeName.Visible = true;
			this.gridColumnKurzeName.VisibleIndex = 0;
			// 
			// gridColumnAufträgeIgnorieren
			// 
			this.gridColumnAufträgeIgnorieren.Caption = "Aufträge ignorieren";
			this.gridColumnAufträgeIgnorieren.FieldName = "Vorgang_blendet_Auftrag_in_Auftragsübersicht_aus";
			this.gridColumnAufträgeIgnorieren.Name = "gridColumnAufträgeIgnorieren";
			this.gridColumnAufträgeIgnorieren.Visible = true;
			this.gridColumnAufträgeIgnorieren.VisibleIndex = 1;
			// 
			// wizardPageRechtegruppeAuswahl
			// 
			this.wizardPageRechtegruppeAuswahl.Controls.Add(this.gridControlRechtegruppeAuswahl);
			this.wizardPageRechtegruppeAuswahl.DescriptionText = "Welche Rechtegruppen sollen Zugriff auf diese Übersicht bekommen?";
			this.wizardPageRechtegruppeAuswahl.Name = "wizardPageRechtegruppeAuswahl";
			this.wizardPageRechtegruppeAuswahl.Size = new System.Drawing.Size(683, 396);
			this.wizardPageRechtegruppeAuswahl.Text = "Rechtegruppen Auswahl";
			// 
			// gridControlRechtegruppeAuswahl
			// 
			this.gridControlRechtegruppeAuswahl.Location = new System.Drawing.Point(3, 0);
			this.gridControlRechtegruppeAuswahl.MainView = this.gridViewRechtegruppeAuswahl;
			this.gridControlRechtegruppeAuswahl.Name = "gridControlRechtegruppeAuswahl";
			this.gridControlRechtegruppeAuswahl.Size = new System.Drawing.Size(680, 396);
			this.gridControlRechtegruppeAuswahl.TabIndex = 0;
			this.gridControlRechtegruppeAuswahl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewRechtegruppeAuswahl});
			// 
			// gridViewRechtegruppeAuswahl
			// 
			this.gridViewRechtegruppeAuswahl.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnRechtgruppeName,
            this.gridColumnRechtgruppeAuswahl,
            this.gridColumnSpeichern});
			this.gridViewRechtegruppeAuswahl.GridControl = this.gridControlRechtegruppeAuswahl;
			this.gridViewRechtegruppeAuswahl.Name = "gridViewRechtegruppeAuswahl";
			// 
			// gridColumnRechtgruppeName
			// 
			this.gridColumnRechtgruppeName.Caption = "Name";
			this.gridColumnRechtgruppeName.FieldName = "Name";
			this.gridColumnRechtgruppeName.Name = "gridColumnRechtgruppeName";
			this.gridColumnRechtgruppeName.OptionsColumn.AllowEdit = false;
			this.gridColumnRechtgruppeName.OptionsColumn.AllowFocus = false;
			this.gridColumnRechtgruppeName.OptionsColumn.ReadOnly = true;
			this.gridColumnRechtgruppeName.Visible = true;
			this.gridColumnRechtgruppeName.VisibleIndex = 0;
			// 
			// gridColumnRechtgruppeAuswahl
			// 
			this.gridColumnRechtgruppeAuswahl.Caption = "Auswahl";
			this.gridColumnRechtgruppeAuswahl.FieldName = "Aufrufen";
			this.gridColumnRechtgruppeAuswahl.Name = "gridColumnRechtgruppeAuswahl";
			this.gridColumnRechtgruppeAuswahl.Visible = true;
			this.gridColumnRechtgruppeAuswahl.VisibleIndex = 1;
			// 
			// gridColumnSpeichern
			// 
			this.gridColumnSpeichern.Caption = "Speichern";
			this.gridColumnSpeichern.FieldName = "Speichern";
			this.gridColumnSpeichern.Name = "gridColumnSpeichern";
			this.gridColumnSpeichern.Visible = true;
			this.gridColumnSpeichern.VisibleIndex = 2;
			// 
			// AuftragsübersichtWizardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(715, 539);
			this.Controls.Add(this.wizardControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AuftragsübersichtWizardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Assistent zur Auftragsübersicht";
			((System.ComponentModel.ISupportInitialize)(this.wizardControl1)).EndInit();
			this.wizardControl1.ResumeLayout(false);
			this.wizardPageVorgangsartenAuswahl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsartenAuswahl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewVorgangsartenAuswahl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
			this.wizardPageVorgangsartenNictAnzeigen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsartenNichtAnzeigen)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewVorgangsartenNichtAnzeigen)).EndInit();
			this.wizardPageRechtegruppeAuswahl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlRechtegruppeAuswahl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewRechtegruppeAuswahl)).EndInit();
			this.ResumeLayout(false);

		}

		private void Wizard_finished(object sender, System.ComponentModel.CancelEventArgs __)
		{
			this.viewModel.ProcessCommand.Execute();
		}

		#endregion
	}
}
