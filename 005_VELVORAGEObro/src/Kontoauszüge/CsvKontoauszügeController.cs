namespace VELVORA.GEObüro.Kontoauszüge
{

	using VELVORA.Core.Commands;
	using VELVORA.Core.Contracts;

	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel;
	using System.Data;
	using System.Diagnostics;

	public class CsvKontoauszügeController : INotifyPropertyChanged
	{
		private readonly KontoauszügeRepository kontoauszügeRepository;
		private readonly IUserCommunicator user;

		public event EventHandler StartBulkImport;

		public DateTime Datum
		{
			get => this.datum;
			set
			{
				if (DateTime.Equals(this.datum, value)) return;

				this.datum = value;

				this.OnDatumChanged();

                this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Datum)));
            }
		}

		private DateTime datum = DateTime.Today;

		public string BelegNr
		{
			get => this.belegNr;
			set
			{
				if (string.Equals(this.belegNr, value, StringComparison.Ordinal)) return;

				this.belegNr = value;
				this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(BelegNr)));
            }
		}

		public int? KontoId
		{
			get => this.kontoId;
			set
			{
				if (object.Equals(this.kontoId, value)) return;

				this.kontoId = value;
				this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(KontoId)));
			}
		}

		public DefaultCommand ImportCommand
		{
			get => this.importCommand;
			set
			{
				if (object.Equals(importCommand, value)) return;

				this.importCommand = value;
				this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(ImportCommand)));
			}
		}

		public object DataSource => this.kontoauszügeRepository.DataTable;
   
        public CsvKontoauszügeController(KontoauszügeRepository kontoauszügeRepository, IUserCommunicator user)
		{
			this.user = user;
            this.kontoauszügeRepository = kontoauszügeRepository;
			this.ImportCommand = new DefaultCommand(o => Import());
			this.kontoauszügeRepository.LoadFromCsv();
			this.BelegNr = $"{GetKw(Datum)}";
		}

		public void CopyRow(DataRow row) => this.kontoauszügeRepository.CopyRow(row);

		private void OnDatumChanged() => this.BelegNr = $"{GetKw(Datum)}";
		
		public void SetRechnungsFieldsIn(DataRow row)
		{
			this.kontoauszügeRepository.SetColumnsReadonly(false);

			this.kontoauszügeRepository.SetRechnungsFieldsIn(row);

            kontoauszügeRepository.SetColumnsReadonly(true);
        }

        public bool Validate() => this.kontoauszügeRepository.Verify() && this.Verify();
        
		private bool Verify()
		{
			var isBelegNrValid = !int.TryParse(this.BelegNr, out var kw) || kw > 0;

			return isBelegNrValid && this.KontoId > 0 && Datum != DateTime.MinValue;
        }

		private void Import()
		{
			if (this.Validate())
			{
				OnStartBulkImport();
				return;
			}

			this.user.Error("Kontoauszüge", "Die Eingaben sind fehlerhaft.");
		}
   
		protected virtual void OnStartBulkImport() => this.StartBulkImport?.Invoke(this, EventArgs.Empty);
        private int GetKw(DateTime datum)
        {
	        int kw = datum.DayOfYear/7 + 1;
	        if (kw == 53) kw = 1;
			return kw;
        }

		#region INotifyPropertyChanged

		private string belegNr;

		[field: NonSerialized]
		[GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
		public event PropertyChangedEventHandler PropertyChanged;

		[GeneratedCode("PropertyChanged.Fody", "4.1.0.0")]
		[DebuggerNonUserCode]
		protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
		{
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, eventArgs);
			}
		}

		private int? kontoId;
		private DefaultCommand importCommand;

		#endregion
	}
}
