/*
 * Shows the rows of one stored search query in a grid window and reloads them through a result
 * repository on demand, on a timer and when the window is activated. The parameterless constructor
 * builds the controls and registers the form as the IExecutor in the column manager's container.
 * The query constructor then sets the query, the repository and the flags, hooks up the
 * auto-refresh and registers the settings. When the window handle is created, the context menu is
 * built, the query runs once if it has SQL, and the reload on activation is wired up. The
 * loadedData flag and a null grid DataSource, which marks a first load, decide whether LoadData
 * runs the query again.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using static VELVORA.Core.Forms.Views.WaitView;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms;
using static VELVORA.GEObüro.Forms.Behaviors.Visualisieren;
using VELVORA.GEObüro.Suche;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Suche.Initializers;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;

using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Windows.Forms
{
	public class FormAbfragen : 
		GBForm,
		IExecutor
	{
		private GBButton btnSchliessen;
		private GBCheckBox checkBoxNichtAnzeigen;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
		private SpinEdit spinEditAutoRefresh;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private System.Windows.Forms.Timer timerAutoRefresh;
		private IContainer components;
		/// <summary>
		/// When true, OnVisibleChanged never closes the window for an empty result.
		/// </summary>
		private readonly bool forceShow;
		private GBCheckBox gbCheckBoxDistinct;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private GBCheckBox checkBoxLoadOnActivate;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLoadOnActivate;
		/// <summary>
		/// Detached from the view while LoadData swaps the data source, and attached again in its
		/// finally block.
		/// </summary>
		private GridViewDistinctDataInitializer distinct;
		private readonly SucheErgebnisRepository sucheErgebnisRepository;
		/// <summary>
		/// Replaced by whatever the settings controller restores; it becomes null if that object is
		/// not a FormAbfragenSettings, and the save delegate then creates a new one.
		/// </summary>
		private FormAbfragenSettings formAbfragenSettings = new FormAbfragenSettings();

		public FormAbfragen() : base()
		{
			InitializeComponent();

			autoGridColumnInitializer1.ActiveLoaderFilter = true;

			distinct = new GridViewDistinctDataInitializer(gridView1, gbCheckBoxDistinct);
			_ = new SucheGridViewInitializer(gridView1);

			// Any resolution of IExecutor through the column manager's Autofac builder gets this
			// form, whose CanExecute and Execute forward to the main form.
			Autofac.RegistrationExtensions.RegisterInstance<IExecutor>(autoGridColumnInitializer1.AutoGridColumnManager.ContainerBuilder, this);

			// Work that needs the window handle waits for it; the handler removes itself, so it
			// runs only once.
			HandleCreated += FormAbfragen_HandleCreated;
		}

		/// <summary>
		/// Only an explicit Checked counts; Unchecked and Indeterminate both give false.
		/// </summary>
		private bool IsLoadOnActivateCheckedByUser()
		{
			return checkBoxLoadOnActivate.CheckState == CheckState.Checked;
		}

		/// <summary>
		/// Chains to the parameterless constructor, which subscribes the HandleCreated handler;
		/// that handler reads the repository and Abfrage, so both are set here before the handle
		/// exists. The resource Text holds a format placeholder, so a Text of "Abfrage {0}" with
		/// the name "Kunden" becomes "Abfrage Kunden".
		/// </summary>
		public FormAbfragen(
			SuchAbfrage abfrage,
			bool forceShow,
			SucheErgebnisRepository sucheErgebnisRepository
		) : this()
		{
			this.sucheErgebnisRepository = sucheErgebnisRepository;
			Name += abfrage.AbfrageName;
			this.forceShow = forceShow;
			Abfrage = abfrage;

			Text = string.Format(Text, Abfrage.AbfrageName);
			Tag = abfrage.AbfrageName;

			// The auto-refresh starts now if the form counts as shown, otherwise on its first
			// Shown event.
			if (IsShown)
			{
				InitAutoRefresh();
			}
			else
			{
				Shown += (_, __) => InitAutoRefresh();
			}

			InitSettings();
		}

		#region Event Handling

		/// <summary>
		/// Set only after LoadSql succeeds, so the first LoadData can bind the table already loaded
		/// in the HandleCreated handler instead of running the query again.
		/// </summary>
		bool loadedData = false;

		private void FormAbfragen_HandleCreated(object sender, EventArgs e)
		{
			HandleCreated -= FormAbfragen_HandleCreated;
			new GridColumnNameInitializer(gridView1);

			var dataTableAbfrage = sucheErgebnisRepository.DataTable;

			// Each menu entry gets a delegate that returns the repository table read just above;
			// the address and order entries also receive Refresh.
			this.gridControl1.ContextMenu = new System.Windows.Forms.ContextMenu()
				.AddRowHeaderMonitor()
				.AddDokumente(gridView1, () => dataTableAbfrage)
				.AddAdresse(gridView1, this, () => dataTableAbfrage, Refresh)
				.AddAufträge(gridView1, this, () => dataTableAbfrage, Refresh)
				.AddVisualisieren(gridView1, () => dataTableAbfrage, () => VisualisierungsArt.Abschnitt)
				;

			// Beim ersten Start lade direkt die Abfrage
			// Wenn es mehrere Tabs gibt und die See die Daten nicht sehen kann, weil das Fenster nicht angezeit wird
			if (!string.IsNullOrEmpty(Abfrage.SQLStatement))
			{
				// Loading here means the first LoadData after activation only binds the rows.
				LoadDataTable();
			}

			// Reloading on activation is hooked up only once the form has been shown. After that,
			// each activation reloads if the box is checked or the grid is still unbound.
			Action loadOnActivate = () =>
			{
				Activated += (_, __) =>
				{
					if (IsLoadOnActivateCheckedByUser() || IsFirstLoad())
					{
						LoadData();
					}
				};
			};

			// Handle bei explizitem öffnen über die Abfragen
			if (IsShown)
			{
				loadOnActivate();
			}
			else
			{
				Shown += (_, __) => loadOnActivate();
			}
		}

		/// <summary>
		/// Registers three settings items under fixed keys: the form, the grid layout and the
		/// values for this query. Restoring the grid layout waits for the SetSettings event of the
		/// column initializer.
		/// </summary>
		private void InitSettings()
		{
			UseDetailSettings = true;
			SettingsNurSpeichernWennDatenGeladen();

			// SettingsController
			string settingsGuidForm = "EE6889E4-B114-4EF4-9859-167234496A45";
			SettingsController.SettingItemProvider.Add(this, settingsGuidForm);

			string settingsGuidGrid = "815CD2A1-FBA1-43B4-8A00-279B14256C70";
			ISettingsItem gridSettingsItem = SettingsController.SettingItemProvider.Add(gridControl1, settingsGuidGrid, "ErinnerungenGridControl");

			// AbfrageSpezifisch
			string settingsGuidAbfragenSpezifisch = "374F5E6D-6262-41B8-AB4D-8367CE7F0007";
			// Save copies the current control state into the settings object. Restore applies only
			// a FormAbfragenSettings and ignores anything else.
			var dataSettingsItem = new DataSettingsItem(GetType().Name, this,
				() =>
				{
					if (formAbfragenSettings == null)
					{
						formAbfragenSettings = new FormAbfragenSettings();
					}

					formAbfragenSettings.Save(this);
					return formAbfragenSettings;
				}, settings =>
				{
					formAbfragenSettings = settings as FormAbfragenSettings;
					formAbfragenSettings?.Restore(this);
				});
			SettingsController.SettingItemProvider.AddSettingItem(settingsGuidAbfragenSpezifisch, dataSettingsItem);

			autoGridColumnInitializer1.SetSettings += () =>
			{
				SettingsController.Restore(settingsGuidGrid, gridSettingsItem);
			};
		}

		private void SettingsNurSpeichernWennDatenGeladen()
		{
			SettingsController.Saving += (_, args) =>
			{
				if (args.Cancel) return;
				// Vetoes a save while the grid is unbound, so an unloaded window cannot overwrite
				// the stored layout; a cancel set earlier is kept.
				args.Cancel = gridControl1.DataSource == null;
			};
		}

		private void InitAutoRefresh()
		{
			// Subscribed before the default is set, so the default of 300 seconds already reaches
			// the timer as 300000 ms.
			spinEditAutoRefresh.EditValueChanged += (_, __) =>
			{
				timerAutoRefresh.Interval = GetRefreshIntervallForTimer();
			};

			spinEditAutoRefresh.Properties.MinValue = 1;
			spinEditAutoRefresh.Properties.MaxValue = 60 * 60;
			spinEditAutoRefresh.EditValue = 5 * 60;

			// Ticks while another window is active do nothing; the timer keeps running.
			timerAutoRefresh.Tick += (_, __) =>
			{
				if (IsActive)
				{
					LoadData();
				}
			};
			timerAutoRefresh.Start();
		}

		private int GetRefreshIntervallForTimer()
		{
			// Converts seconds to milliseconds: 90 becomes 90000, and the maximum of 3600 becomes
			// 3600000, which fits in an int.
			return Convert.ToInt32(GetRefreshInterval() * 1000);
		}

		private decimal GetRefreshInterval()
		{
			decimal result = spinEditAutoRefresh.Value;

			// A zero value falls back to 300 seconds, which keeps the timer interval above zero.
			if (result == 0)
			{
				result = 5 * 60;
			}

			return result;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if ((disposing)
				&& (components != null)
			)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FormAbfragen));
			checkBoxNichtAnzeigen = new GBCheckBox();
			layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			checkBoxLoadOnActivate = new GBCheckBox();
			btnSchliessen = new GBButton();
			gbCheckBoxDistinct = new GBCheckBox();
			gridControl1 = new DevExpress.XtraGrid.GridControl();
			gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			spinEditAutoRefresh = new SpinEdit();
			Root = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
			layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
			emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
			layoutControlItemLoadOnActivate = new DevExpress.XtraLayout.LayoutControlItem();
			autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
			timerAutoRefresh = new System.Windows.Forms.Timer(components);
			((ISupportInitialize)checkBoxNichtAnzeigen.Properties).BeginInit();
			((ISupportInitialize)layoutControl1).BeginInit();
			layoutControl1.SuspendLayout();
			((ISupportInitialize)checkBoxLoadOnActivate.Properties).BeginInit();
			((ISupportInitialize)gbCheckBoxDistinct.Properties).BeginInit();
			((ISupportInitialize)gridControl1).BeginInit();
			((ISupportInitialize)gridView1).BeginInit();
			((ISupportInitialize)spinEditAutoRefresh.Properties).BeginInit();
			((ISupportInitialize)Root).BeginInit();
			((ISupportInitialize)layoutControlItem1).BeginInit();
			((ISupportInitialize)layoutControlItem2).BeginInit();
			((ISupportInitialize)emptySpaceItem1).BeginInit();
			((ISupportInitialize)layoutControlItem4).BeginInit();
			((ISupportInitialize)layoutControlGroup1).BeginInit();
			((ISupportInitialize)layoutControlItem3).BeginInit();
			((ISupportInitialize)emptySpaceItem2).BeginInit();
			((ISupportInitialize)layoutControlItem5).BeginInit();
			((ISupportInitialize)layoutControlItemLoadOnActivate).BeginInit();
			SuspendLayout();
			// 
			// checkBoxNichtAnzeigen
			// 
			resources.ApplyResources(checkBoxNichtAnzeigen, "checkBoxNichtAnzeigen");
			checkBoxNichtAnzeigen.Checked = false;
			checkBoxNichtAnzeigen.Name = "checkBoxNichtAnzeigen";
			checkBoxNichtAnzeigen.Properties.Caption = resources.GetString("checkBoxNichtAnzeigen.Properties.Caption");
			checkBoxNichtAnzeigen.Properties.ValueGrayed = false;
			checkBoxNichtAnzeigen.StyleController = layoutControl1;
			checkBoxNichtAnzeigen.ThreeState = false;
			checkBoxNichtAnzeigen.UseVisualStyleBackColor = false;
			// 
			// layoutControl1
			// 
			layoutControl1.Controls.Add(checkBoxLoadOnActivate);
			layoutControl1.Controls.Add(btnSchliessen);
			layoutControl1.Controls.Add(gbCheckBoxDistinct);
			layoutControl1.Controls.Add(checkBoxNichtAnzeigen);
			layoutControl1.Controls.Add(gridControl1);
			layoutControl1.Controls.Add(spinEditAutoRefresh);
			resources.ApplyResources(layoutControl1, "layoutControl1");
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1302, 739, 650, 400);
			layoutControl1.OptionsFocus.EnableAutoTabOrder = false;
			layoutControl1.Root = Root;
			// 
			// checkBoxLoadOnActivate
			// 
			resources.ApplyResources(checkBoxLoadOnActivate, "checkBoxLoadOnActivate");
			checkBoxLoadOnActivate.AutoSizeInLayoutControl = true;
			checkBoxLoadOnActivate.Checked = false;
			checkBoxLoadOnActivate.Name = "checkBoxLoadOnActivate";
			checkBoxLoadOnActivate.Properties.Caption = resources.GetString("checkBoxLoadOnActivate.Properties.Caption");
			checkBoxLoadOnActivate.Properties.ValueGrayed = false;
			checkBoxLoadOnActivate.StyleController = layoutControl1;
			checkBoxLoadOnActivate.ThreeState = false;
			checkBoxLoadOnActivate.UseVisualStyleBackColor = false;
			// 
			// btnSchliessen
			// 
			resources.ApplyResources(btnSchliessen, "btnSchliessen");
			btnSchliessen.Name = "btnSchliessen";
			btnSchliessen.StyleController = layoutControl1;
			btnSchliessen.UseVisualStyleBackColor = false;
			btnSchliessen.Click += btnSchliessen_Click;
			// 
			// gbCheckBoxDistinct
			// 
			resources.ApplyResources(gbCheckBoxDistinct, "gbCheckBoxDistinct");
			gbCheckBoxDistinct.AutoSizeInLayoutControl = true;
			gbCheckBoxDistinct.Checked = false;
			gbCheckBoxDistinct.Name = "gbCheckBoxDistinct";
			gbCheckBoxDistinct.Properties.Caption = resources.GetString("gbCheckBoxDistinct.Properties.Caption");
			gbCheckBoxDistinct.Properties.ValueGrayed = false;
			gbCheckBoxDistinct.StyleController = layoutControl1;
			gbCheckBoxDistinct.ThreeState = false;
			gbCheckBoxDistinct.UseVisualStyleBackColor = false;
			// 
			// gridControl1
			// 
			resources.ApplyResources(gridControl1, "gridControl1");
			gridControl1.MainView = gridView1;
			gridControl1.Name = "gridControl1";
			gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
			gridView1});
			// 
			// gridView1
			// 
			gridView1.GridControl = gridControl1;
			gridView1.Name = "gridView1";
			// 
			// spinEditAutoRefresh
			// 
			resources.ApplyResources(spinEditAutoRefresh, "spinEditAutoRefresh");
			spinEditAutoRefresh.Name = "spinEditAutoRefresh";
			spinEditAutoRefresh.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton((DevExpress.XtraEditors.Controls.ButtonPredefines)resources.GetObject("spinEditAutoRefresh.Properties.Buttons")) });
			spinEditAutoRefresh.Properties.IsFloatValue = false;
			spinEditAutoRefresh.Properties.MaskSettings.Set("mask", "N00");
			spinEditAutoRefresh.StyleController = layoutControl1;
			// 
			// Root
			// 
			Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
			Root.GroupBordersVisible = false;
			Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem1, layoutControlItem2, emptySpaceItem1, layoutControlItem4, layoutControlGroup1, emptySpaceItem2, layoutControlItem5, layoutControlItemLoadOnActivate });
			Root.Name = "Root";
			Root.Size = new System.Drawing.Size(1254, 972);
			Root.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			layoutControlItem1.Control = spinEditAutoRefresh;
			layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.Size = new System.Drawing.Size(223, 24);
			resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
			layoutControlItem1.TextSize = new System.Drawing.Size(147, 13);
			// 
			// layoutControlItem2
			// 
			layoutControlItem2.Control = gridControl1;
			layoutControlItem2.Location = new System.Drawing.Point(0, 24);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.Size = new System.Drawing.Size(1234, 902);
			layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem2.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new System.Drawing.Point(223, 0);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new System.Drawing.Size(1011, 24);
			emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem4
			// 
			layoutControlItem4.Control = btnSchliessen;
			layoutControlItem4.Location = new System.Drawing.Point(1088, 926);
			layoutControlItem4.MaxSize = new System.Drawing.Size(146, 0);
			layoutControlItem4.MinSize = new System.Drawing.Size(146, 26);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.Size = new System.Drawing.Size(146, 26);
			layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem4.TextVisible = false;
			// 
			// layoutControlGroup1
			// 
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem3 });
			layoutControlGroup1.LayoutMode = DevExpress.XtraLayout.Utils.LayoutMode.Table;
			layoutControlGroup1.Location = new System.Drawing.Point(0, 926);
			layoutControlGroup1.Name = "layoutControlGroup1";
			layoutControlGroup1.Size = new System.Drawing.Size(256, 26);
			// 
			// layoutControlItem3
			// 
			layoutControlItem3.Control = checkBoxNichtAnzeigen;
			layoutControlItem3.Location = new System.Drawing.Point(0, 0);
			layoutControlItem3.MaxSize = new System.Drawing.Size(256, 24);
			layoutControlItem3.MinSize = new System.Drawing.Size(256, 24);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.Size = new System.Drawing.Size(256, 24);
			layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem3.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new System.Drawing.Point(563, 926);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.Size = new System.Drawing.Size(525, 26);
			emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// layoutControlItem5
			// 
			layoutControlItem5.Control = gbCheckBoxDistinct;
			layoutControlItem5.Location = new System.Drawing.Point(256, 926);
			layoutControlItem5.Name = "layoutControlItem5";
			layoutControlItem5.Size = new System.Drawing.Size(159, 26);
			layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItem5.TextVisible = false;
			// 
			// layoutControlItemLoadOnActivate
			// 
			layoutControlItemLoadOnActivate.Control = checkBoxLoadOnActivate;
			layoutControlItemLoadOnActivate.Location = new System.Drawing.Point(415, 926);
			layoutControlItemLoadOnActivate.Name = "layoutControlItemLoadOnActivate";
			layoutControlItemLoadOnActivate.Size = new System.Drawing.Size(148, 26);
			layoutControlItemLoadOnActivate.TextSize = new System.Drawing.Size(0, 0);
			layoutControlItemLoadOnActivate.TextVisible = false;
			// 
			// autoGridColumnInitializer1
			// 
			autoGridColumnInitializer1.GridControl = gridControl1;
			// 
			// FormAbfragen
			// 
			resources.ApplyResources(this, "$this");
			Controls.Add(layoutControl1);
			IconOptions.Icon = (System.Drawing.Icon)resources.GetObject("FormAbfragen.IconOptions.Icon");
			IsShown = true;
			Name = "FormAbfragen";
			((ISupportInitialize)checkBoxNichtAnzeigen.Properties).EndInit();
			((ISupportInitialize)layoutControl1).EndInit();
			layoutControl1.ResumeLayout(false);
			((ISupportInitialize)checkBoxLoadOnActivate.Properties).EndInit();
			((ISupportInitialize)gbCheckBoxDistinct.Properties).EndInit();
			((ISupportInitialize)gridControl1).EndInit();
			((ISupportInitialize)gridView1).EndInit();
			((ISupportInitialize)spinEditAutoRefresh.Properties).EndInit();
			((ISupportInitialize)Root).EndInit();
			((ISupportInitialize)layoutControlItem1).EndInit();
			((ISupportInitialize)layoutControlItem2).EndInit();
			((ISupportInitialize)emptySpaceItem1).EndInit();
			((ISupportInitialize)layoutControlItem4).EndInit();
			((ISupportInitialize)layoutControlGroup1).EndInit();
			((ISupportInitialize)layoutControlItem3).EndInit();
			((ISupportInitialize)emptySpaceItem2).EndInit();
			((ISupportInitialize)layoutControlItem5).EndInit();
			((ISupportInitialize)layoutControlItemLoadOnActivate).EndInit();
			ResumeLayout(false);
		}

		#endregion


		#region IAbfragenWindow Members

		public override void LoadData()
		{
			LogWriter.Trace(Logger, this);
			// Disabled for the whole load so that a tick cannot start a second load; the finally
			// block turns it back on even after an error.
			timerAutoRefresh.Enabled = false;

			try
			{
				WaitController.Show(Abfrage.AbfrageName, "Laden...", GEObüroMain.splashForm);

				distinct?.Unregister();

				gridControl1.BeginUpdate();
				// Read before the data source is cleared, because after clearing every call would
				// look like a first load.
				var isFirstLoad = IsFirstLoad();
				gridControl1.DataSource = null;

				// A first bind after a successful early load only binds; a first bind without data
				// runs the query; every later call runs it again.
				if (
					(!isFirstLoad)
					|| (!loadedData)
				)
				{
					LoadDataTable();
				}

				gridControl1.DataSource = sucheErgebnisRepository.DataTable;
			}
			catch (Exception ex)
			{
				LogWriter.Debug(Logger, this, (string)null, ex);
				ShowMessage(ex);
			}
			finally
			{
				distinct?.Register();

				gridControl1.EndUpdate();
				WaitController.Hide();
				timerAutoRefresh.Enabled = true;
			}
		}

		private bool IsFirstLoad()
		{
			return gridControl1.DataSource == null;
		}

		/// <summary>
		/// Errors are reported and swallowed; loadedData stays false, so the next first load tries
		/// again.
		/// </summary>
		private void LoadDataTable()
		{
			try
			{
				string statement = Abfrage.GetSQLStatement();
				sucheErgebnisRepository.LoadSql(statement);
				loadedData = true;
			}
			catch (Exception ex)
			{
				LogWriter.Debug(Logger, this, (string)null, ex);
				ShowMessage(ex);
			}
		}

		private void ShowMessage(Exception ex)
		{
			this.CreateUserCommunicator()
				.Error(Text, ex);
		}

		#endregion

		#region Ereignishandler

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (
				(Visible)
				&& (!forceShow)
			)
			{
				// Closes the window as it becomes visible when the "do not show" box holds true
				// and the query returned no rows, unless forceShow is set.
				if (
					(true.Equals(checkBoxNichtAnzeigen.Checked))
					&& (sucheErgebnisRepository.DataTable.Rows.Count == 0)
				)
				{
					Close();
				}
			}
		}

		private void btnSchliessen_Click(object sender, EventArgs e)
		{
			Close();
		}

		#endregion

		#region IExecutable
		public bool CanExecute(string fieldName)
		{
			return GEObüroMain.gbform.CanExecute(fieldName);
		}

		public void Execute(string tableName, object id)
		{
			GEObüroMain.gbform.Execute(tableName, id);
		}

		public bool ExecuteOnDoubleClick { get => GEObüroMain.GBEinstellungen.ÖffnenMitDoppelklick; }
		#endregion

		public SuchAbfrage Abfrage { get; private set; }
		private static NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Stores the per-query values. Restore sets the two CheckState values only when present,
		/// but assigns the "do not show" flag and the interval even when they are null or zero.
		/// </summary>
		public class FormAbfragenSettings
		{
			public bool? NichtAnzeigenWennKeineDaten { get; set; }
			public decimal UpdateIntervall { get; set; }
			public CheckState? DistinctActive { get; set; }
			public CheckState? LoadOnActivate { get; set; }

			public void Restore(FormAbfragen form)
			{
				form.checkBoxNichtAnzeigen.Checked = NichtAnzeigenWennKeineDaten;
				form.spinEditAutoRefresh.EditValue = UpdateIntervall;
				SetCheckState(form.gbCheckBoxDistinct, DistinctActive);
				SetCheckState(form.checkBoxLoadOnActivate, LoadOnActivate);
			}

			private void SetCheckState(GBCheckBox checkBox, CheckState? checkState)
			{
				if (checkState.HasValue)
				{
					checkBox.CheckState = checkState.Value;
				}
			}

			public void Save(FormAbfragen form)
			{
				LoadOnActivate = form.checkBoxLoadOnActivate.CheckState;
				DistinctActive = form.gbCheckBoxDistinct.CheckState;
				// Goes through GetRefreshInterval, so a zero in the spinner is saved as 300.
				UpdateIntervall = form.GetRefreshInterval();
				NichtAnzeigenWennKeineDaten = form.checkBoxNichtAnzeigen.Checked as bool?;
			}
		}
	}
}
