/*
 * Exposes the contact grid to the view: the table comes from the controller, and each user action
 * is a command forwarding to a KontaktdatenController method. AdresseID reads and writes the
 * AdresseId of the injected select query, so setting it changes which address that query selects
 * on its next use. The phone book search looks up the first Telefon value and hands it to the
 * StartTelefonbuchsuche callback set by the view.
 */
using System;
using System.Data;
using DevExpress.Utils.Drawing;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Adresse.Kontaktdaten.Contracts;
using VELVORA.GEObüro.Adresse.Kontaktdaten.Dal;
using VELVORA.GEObüro.Adresse.Kontaktdaten.DL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ViewModels;
using IUserCommunicator = VELVORA.Core.Contracts.IUserCommunicator;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten
{
	public class KontaktdatenViewModel : GridViewModel
	{
		private readonly KontaktdatenController       controller;
		private readonly KontaktdatenSelectQuery      kommunikationSelectQuery;
		private DefaultCommand<DataRow>               startKommunikationCommand;
		private DefaultCommand<KontaktdatenParameter> addKommunikationsDatenCommand;
		private DefaultCommand<int[]>                 saveToSubAdressesCommand;
		private DefaultCommand                        clearDataSetCommand;
		private DefaultCommand                        anonymizeDatenCommand;
		private DefaultCommand                        startTelefonbuchsucheCommand;
		/// <summary>
		/// Set from outside; while it is null the search command does nothing.
		/// </summary>
		public Action<string> StartTelefonbuchsuche;

		public int AdresseID
		{
			get => kommunikationSelectQuery.AdresseId;
			set
			{
				// Setting the same id raises nothing; otherwise the old and new id are reported.
				if ( AdresseID == value )
				{
					return;
				}

				var oldValue = AdresseID;
				kommunikationSelectQuery.AdresseId = value;
				var newValue = AdresseID;
				OnPropertyChanged(nameof(AdresseID), oldValue, newValue);
			}
		}

		public DefaultCommand<DataRow> StartKommunikationCommand
		{
			get => startKommunikationCommand;
			set
			{
				// Every command property follows this pattern: an Equals check stops a repeated
				// assignment, otherwise the change is raised with old and new value.
				if ( Equals( startKommunikationCommand, value ) )
				{
					return;
				}

				var oldValue = StartKommunikationCommand;
				startKommunikationCommand = value;
				var newValue = StartKommunikationCommand;
				OnPropertyChanged(nameof(StartKommunikationCommand), oldValue, newValue);
			}
		}

		public DefaultCommand<KontaktdatenParameter> AddKommunikationsDatenCommand
		{
			get => addKommunikationsDatenCommand;
			set
			{
				if ( Equals( addKommunikationsDatenCommand, value ) )
				{
					return;
				}

				var oldValue = AddKommunikationsDatenCommand;
				addKommunikationsDatenCommand = value;
				var newValue = AddKommunikationsDatenCommand;
				OnPropertyChanged(nameof(AddKommunikationsDatenCommand), oldValue, newValue);
			}
		}

		public DefaultCommand<int[]> SaveToSubAdressesCommand
		{
			get => saveToSubAdressesCommand;
			set
			{
				if ( Equals( saveToSubAdressesCommand, value ) )
				{
					return;
				}

				var oldValue = SaveToSubAdressesCommand;
				saveToSubAdressesCommand = value;
				var newValue = SaveToSubAdressesCommand;
				OnPropertyChanged(nameof(SaveToSubAdressesCommand), oldValue, newValue);
			}
		}

		public DefaultCommand ClearDataSetCommand
		{
			get => clearDataSetCommand;
			set
			{
				if ( Equals( clearDataSetCommand, value ) )
				{
					return;
				}

				var oldValue = ClearDataSetCommand;
				clearDataSetCommand = value;
				var newValue = ClearDataSetCommand;
				OnPropertyChanged(nameof(ClearDataSetCommand), oldValue, newValue);
			}
		}

		public DefaultCommand AnonymizeDatenCommand
		{
			get => anonymizeDatenCommand;
			set
			{
				if ( Equals( anonymizeDatenCommand, value ) )
				{
					return;
				}

				var oldValue = AnonymizeDatenCommand;
				anonymizeDatenCommand = value;
				var newValue = AnonymizeDatenCommand;
				OnPropertyChanged(nameof(AnonymizeDatenCommand), oldValue, newValue);
			}
		}

		public DefaultCommand StartTelefonbuchsucheCommand
		{
			get => startTelefonbuchsucheCommand;
			set
			{
				if ( Equals( startTelefonbuchsucheCommand, value ) )
				{
					return;
				}

				var oldValue = StartTelefonbuchsucheCommand;
				startTelefonbuchsucheCommand = value;
				var newValue = StartTelefonbuchsucheCommand;
				OnPropertyChanged(nameof(StartTelefonbuchsucheCommand), oldValue, newValue);
			}
		}

		/// <summary>
		/// Null when the controller's data source is not a DataTable.
		/// </summary>
		public DataTable KommunikationDataTable => controller.DataSource as DataTable;

		public KontaktdatenViewModel( KontaktdatenController       controller,
		                              IMergeService                mergeService,
		                              Lazy<IUserCommunicator>      userCommunicator,
		                              IGBZugriffsrecht             zugriffsrecht,
		                              IWaitController              waitController,
		                              KontaktdatenSelectQuery      kommunikationSelectQuery,
		                              IFirmaSelection              firma = null )
			: base( controller,
			        mergeService,
			        userCommunicator,
			        zugriffsrecht,
			        waitController,
			        firma )
		{
			this.kommunikationSelectQuery = kommunikationSelectQuery;
			this.controller = controller;

			// Only this command gets a second delegate, CanStartKommunikation, which needs a row
			// with a non-empty value and a defined type.
			StartKommunikationCommand = new DefaultCommand<DataRow>( this.controller.HandleKommunikationAction,
			                                                         this.controller.CanStartKommunikation );

			AddKommunikationsDatenCommand = new DefaultCommand<KontaktdatenParameter>( this.controller.AddDaten );

			// The command parameter is ignored here and in the other parameterless commands.
			ClearDataSetCommand = new DefaultCommand( _ => this.controller.Clear( ) );

			// The parameter is the array of target address ids handed to SaveToSubAdresses.
			SaveToSubAdressesCommand = new DefaultCommand<int[]>( this.controller.SaveToSubAdresses );
			AnonymizeDatenCommand = new DefaultCommand( _ => this.controller.AnonymizeDaten( ) );

			StartTelefonbuchsucheCommand =
				new DefaultCommand( _ => OnStartTelefonbuchsuche( ) );
		}

		private void OnStartTelefonbuchsuche( )
		{
			// Null when no row has type Telefon; the callback then receives null.
			var wert = FindFirstWert( Kommunikationstyp.Telefon );
			StartTelefonbuchsuche?.Invoke( wert );
		}

		private string FindFirstWert( Kommunikationstyp kommunikationstyp )
		{
			return controller.GetFirstWert( kommunikationstyp );
		}
	}
}
