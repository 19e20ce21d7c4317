/*
 * Shows ISchriftverkehrsItem rows in a grid and acts as the IExecutor for the grid's lookup
 * columns, handing calls to an inner executor except for Vorlage and GBVorlage. The constructor
 * sets up the navigator, policies, foreign key columns, executor registration, distinct-value data
 * and the loader filter. It also arranges for the current user id to be added to the GBBenutzer
 * filter list before columns load. Data binding wires the buttons to view model commands, with the
 * visible rows in grid order as the parameter. Each DataSource change rebinds the grid, then sets
 * up auto-fill defaults and tracking of the Adresstyp column's visibility.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Binding;
using VELVORA.Core.Forms.Controls.Initializer;
using VELVORA.Core.Forms.Extensions;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Security;
using VELVORA.GEObüro.Adressen;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Binding;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using Autofac;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class GBSchriftverkehr: GBSchriftverkehrBase, IExecutor
	{
		private readonly IExecutor executor;
		/// <summary>
		/// Factory for the auto-fill behavior of a grid view; InitAutoFill invokes it at most once.
		/// </summary>
		private readonly Func<GridView, VorlagenAutoFillGridDefaultValuesBehavior> defaultValuesBehavior;
		private GridControlBarSettingsInitializer barSettingsInitializer;
		private GridViewDistinctDataInitializer distinctInitializer;
		private VorlagenAutoFillGridDefaultValuesBehavior vorlagenAutoFillGridDefaultValuesBehavior;

		public GBSchriftverkehr(
			SchriftverkehrViewModel viewModel, 
			SchriftverkehrControl control,
			IExecutor executor,
			Func<GridView, VorlagenAutoFillGridDefaultValuesBehavior> defaultValuesBehavior,
			VELVORA.GEObüro.Contracts.IGEObüroParameter parameter
			)
			: base(viewModel, control)
		{
			this.executor = executor;
			this.defaultValuesBehavior = defaultValuesBehavior;
			SettingsControlManager.QueryItems += (ISettingItemProvider provider) =>
			{
				this.AddSettingsItems(provider);
			};
			InitNavigator();
			InitPolicies();
			InitForeignKeyColumnNames();
			InitExecutor();
			InitDistinctData();
			InitActiveLoaderfilter();
			// Hooks this class's InitDataBinding to the base event, so the binding runs when the
			// base raises it.
			OnInitDataBinding += this.InitDataBinding;

			LoadUserIdIntoBearbeiterLookUpForDefaultValue(control, parameter);
		}

		protected override object GetPrintValues()
		{
			// Printing through the base uses the same visible, ordered row list as the buttons;
			// the null argument is ignored by that method.
			return GetVisibleSchriftverkehrsItemsInCorrectOrder(null);
		}
		
		private void LoadUserIdIntoBearbeiterLookUpForDefaultValue(SchriftverkehrControl control, GEObüro.Contracts.IGEObüroParameter parameter)
		{

			control.AutoGridColumnInitializer.BeforeLoad += (_,__) =>
			{
				// Runs whenever the column initializer raises BeforeLoad, and adds the current
				// user's id as a string to the filter list of the GBBenutzer lookup.
				control.AutoGridColumnManager.RepositoryItemAdapter.GetFilterListFor("GBBenutzer").Add(parameter.UserID.ToString());
			};
		}

		private SchriftverkehrControl SchriftverkehrControl
		{
			// Casts the main control held by the base; the constructor passes a
			// SchriftverkehrControl, so the cast holds for views built that way.
			get { return (SchriftverkehrControl)this.MainControl; }
		}

		public override string Typ
		{
			get { return "Auftrag"; }
		}


		private void InitNavigator()
		{
			AutoUpdateNavigator = true;
		}

		private void InitPolicies()
		{
			var policyManager = new DefaultPolicyManager(new SchriftverkehrPolicy());
			// The policy manager is set for this grid view only.
			SchriftverkehrControl.AutoGridColumnManager.SetPolicyManager(SchriftverkehrControl.GridView, policyManager);
		}

		private void InitForeignKeyColumnNames()
		{
			// Each call links an ISchriftverkehrsItem property to a '#'-prefixed key, and
			// BenutzerBearbeiterId uses the two-part key #Benutzer#Bearbeiter.
			SchriftverkehrControl.AddForeignKey(nameof(VELVORA.GEObüro.Contracts.Data.ISchriftverkehrsItem.AdresseId), "#Adresse");
			SchriftverkehrControl.AddForeignKey(nameof(VELVORA.GEObüro.Contracts.Data.ISchriftverkehrsItem.Vorlage), "#Vorlage");
			SchriftverkehrControl.AddForeignKey(nameof(VELVORA.GEObüro.Contracts.Data.ISchriftverkehrsItem.BenutzerBearbeiterId), "#Benutzer#Bearbeiter");
		}


		private void InitAutoFill()
		{
			// ExecuteBindingFor calls this after every DataSource change, but the null check lets
			// the factory run only once.
			if (this.vorlagenAutoFillGridDefaultValuesBehavior == null)
			{
				this.vorlagenAutoFillGridDefaultValuesBehavior = defaultValuesBehavior.Invoke(SchriftverkehrControl.GridView);
			}
		}

		private void InitExecutor()
		{
			// Registers this view as the single IExecutor in the column manager's Autofac
			// container; ExternallyOwned keeps the container from disposing it, and columns that
			// resolve IExecutor get the Vorlage and GBVorlage handling below.
			SchriftverkehrControl.AutoGridColumnManager.ContainerBuilder
						.Register(c => this)
						.As<IExecutor>()
						.ExternallyOwned()
						.SingleInstance();
		}

		private void InitDistinctData()
		{
			// Collects distinct values for Vorlage, BenutzerBearbeiterId and Adresstyp, with null
			// as the second argument.
			distinctInitializer = new GridViewDistinctDataInitializer(
				SchriftverkehrControl.GridView,
				null,
				nameof(ISchriftverkehrsItem.Vorlage),
				nameof(ISchriftverkehrsItem.BenutzerBearbeiterId),
				nameof(ISchriftverkehrsItem.Adresstyp)
				);
		}

		private void InitActiveLoaderfilter()
		{
			SchriftverkehrControl.AutoGridColumnInitializer.ActiveLoaderFilter = true;
		}

		protected void InitDataBinding(INotifyPropertyChanged notify)
		{
			RegisterContextMenu();

			var binder = new ControlDataBinder(notify);
			// Binds the date editor to Datum through the binder's default control property.
			binder.BindTo(SchriftverkehrControl.Datum, "Datum");

			// The edit, preview and create buttons take their command parameter from
			// GetVisibleSchriftverkehrsItemsInCorrectOrder.
			SchriftverkehrControl.EditButton.AddCommand(ViewModel.EditTemplateCommand, GetVisibleSchriftverkehrsItemsInCorrectOrder);
			SchriftverkehrControl.PreviewButton.AddCommand(ViewModel.PreviewCommand, GetVisibleSchriftverkehrsItemsInCorrectOrder);
			SchriftverkehrControl.CreateButton.AddCommand(ViewModel.PrintCommand, GetVisibleSchriftverkehrsItemsInCorrectOrder);
			SchriftverkehrControl.CloseButton.AddCommand(ViewModel.CloseCommand);

			// Before the edit command runs, the first selected row is stored on the view model, or
			// null when nothing is selected.
			ViewModel.EditTemplateCommand.Executing += delegate
			{
				//Wordvorlage die geöffnet werden soll...
				ViewModel.SelectedRow = GetSelectedRow();
			};

			ViewModel.PrintCommand.Executed += (_, __) =>
			{
				//Aktualisiert das Datenraster.
				this.SchriftverkehrControl.GridView.RefreshData();
			};

			// Every property change goes through ExecuteBindingFor, which acts only on DataSource.
			notify.PropertyChanged +=
				delegate(object _, PropertyChangedEventArgs e)
				{
					ExecuteBindingFor(e.PropertyName);
				};
		}

		/// <summary>
		/// Walks the visible indexes from 0 to RowCount-1 and maps each to a row handle, so the
		/// list follows the grid's current sort and grouping, and the parameter is ignored.
		/// Example: with two expanded groups of two rows each, RowCount is 6 and the result holds 4
		/// items.
		/// </summary>
		private object GetVisibleSchriftverkehrsItemsInCorrectOrder(object a)
		{
			GridView grid = SchriftverkehrControl.GridView;

			int count = grid.RowCount;
			var result = new List<ISchriftverkehrsItem>();

			try
			{
				// BeginSort and EndSort bracket the walk so the grid does not re-sort while rows
				// are read, and finally makes sure EndSort runs even if the loop throws.
				grid.BeginSort();
				for (int i = 0; i < count; i++)
				{
					int rowHandle = grid.GetVisibleRowHandle(i);
					if (grid.IsDataRow(rowHandle))//Bei der Gruppierung unsichtbare Elemente bzw. Gruppenelemente müssen ausgelassen werden
					{
						var row = (ISchriftverkehrsItem)grid.GetRow(rowHandle);
						result.Add(row);
					}
				}
			}
			finally
			{
				grid.EndSort();
			}

			return result;
		}

		private void RegisterContextMenu()
		{
			// Throws InvalidCastException if the hosting form is not a VELVORAForm, and gives a
			// null form if the control is not yet placed.
			var form = (VELVORAForm)base.FindForm();
			var contextMenu = new ContextMenu();
			((Control)SchriftverkehrControl.GridControl).ContextMenu = contextMenu;
			contextMenu
				.AddRowHeaderMonitor()
				.AddAdresse(SchriftverkehrControl.GridView, form, () => ViewModel.DataSource, OnAktualisieren)
				;
		}


		private void ExecuteBindingFor(string propertyName)
		{
			if (propertyName == nameof(ViewModel.DataSource))
			{
				try
				{
					//Damit die Distinct-Initialisierung nicht unnötige refreshes aufruft
					distinctInitializer.Unregister();
					// BeginUpdate holds back grid updates while the source is swapped. EndUpdate
					// and re-registration are in finally, so the grid and the distinct initializer
					// are restored even if setting DataSource throws.
					SchriftverkehrControl.GridControl.BeginUpdate();

					//Wirft eine Exception: System.InvalidOperationException: "Cannot perform this operation while the BindingContext is locked".
					//Workaround: DataSource auf NULL setzen vor dem Setzen des DataSource und den initiialen Cursor-Bewegungen.
					SchriftverkehrControl.GridControl.DataSource = null;
					SchriftverkehrControl.GridControl.DataSource = ViewModel.DataSource;
				}
				finally
				{
					SchriftverkehrControl.GridControl.EndUpdate();
					distinctInitializer.Register();
					// Auto-fill and column tracking are set up only after a rebind, when the grid
					// view can have columns.
					InitAutoFill();
					InitColumnPositionChanged();
				}
			}
		}

		private void InitColumnPositionChanged()
		{
			GridView gridView = SchriftverkehrControl.GridView;
			//if no column is availably we are doing something wrong or not (or call manually) after initialization
			if (gridView.Columns.Count > 0)
			{
				//Registrierung und ggf. Ausführung der Änderung der Adresstyp Spalte
				this.SetAdressTypColumnIsVisible();
				// Unsubscribing first keeps a single handler, although this runs after every
				// DataSource change.
				gridView.ColumnPositionChanged -= this.Gridview_ColumnPositionChanged;
				gridView.ColumnPositionChanged += this.Gridview_ColumnPositionChanged;
			}
		}
		private void Gridview_ColumnPositionChanged(object sender, EventArgs e)
		{
			this.SetAdressTypColumnIsVisible();
		}
		private void SetAdressTypColumnIsVisible()
		{
			// Copies the Visible flag of the Adresstyp column to the view model; when there is no
			// such column, the view model is left unchanged.
			foreach (GridColumn column in SchriftverkehrControl.GridView.Columns)
			{
				if (column.FieldName == "Adresstyp")
				{
					this.ViewModel.AdressTypColumnIsVisible = column.Visible;
				}
			}
		}
		protected void AddSettingsItems(ISettingItemProvider settingItemProvider)
		{
			// The grid is registered under a fixed key and the name Schriftverkehrliste, and the
			// bar initializer then gets predefined settings from Schriftverkehr.xml.
			settingItemProvider.Add(SchriftverkehrControl.GridControl, "11172359-6424-460A-9DA3-CBEC913E9E96", "Schriftverkehrliste");
			this.barSettingsInitializer = settingItemProvider.Add(SchriftverkehrControl.Bar, SchriftverkehrControl.GridControl, "4A66E8AE-20B1-4456-8C50-12CAD9ABC494");
			new PredefinedBarsettingsInitializer(this.barSettingsInitializer, "Schriftverkehr.xml");
		}

		private ISchriftverkehrsItem GetSelectedRow()
		{
			GridView gridView = SchriftverkehrControl.GridView;
			int[] selectedRows = gridView.GetSelectedRows();
			// Returns null when nothing is selected; with several rows selected, only the first
			// handle the grid returns is used.
			if (!selectedRows.Any()) { return null; }

			int firstRowHandle = selectedRows.First();
			return (ISchriftverkehrsItem)gridView.GetRow(firstRowHandle);
		}

		public override void InitializeForFirstUsage()
		{
			base.InitializeForFirstUsage();

			var owner = FindForm();
			if (owner != null)
			{
				// AutoLoad is set only when the host is a FormDetail, but CloseForm is set for any
				// form.
				var velvoraForm = owner as FormDetail;
				if (velvoraForm != null)
					((FormDetail)velvoraForm).AutoLoad = true;

				ViewModel.CloseForm = new Action(owner.Close);
			}
		}

		#region IExecutor Members

		/// <summary>
		/// Vorlage is never executable here, whatever the inner executor reports; every other field
		/// defers to it.
		/// </summary>
		public bool CanExecute(string fieldName)
		{
			//fieldName == "Vorlage" ist wegen des Lookups.
			if (fieldName == "Vorlage") return false;
			return executor.CanExecute(fieldName);
		}

		public void Execute(string tableName, object id)
		{
			// Calls for the GBVorlage table are dropped, and all others go to the inner executor.
			if (tableName == "GBVorlage") return;
			executor.Execute(tableName, id);
		}
		
		public bool ExecuteOnDoubleClick
		{
			get { return executor.ExecuteOnDoubleClick; }
		}

		#endregion

	}
}
