/*
 * Wraps one contact DataRow as typed properties. Each setter first compares with the current
 * value, then writes through SetValue and raises a change notification only when the value really
 * differs. Assigning the same value therefore stays silent.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Adresse.Kontaktdaten.Contracts;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Adresse.Kontaktdaten.Dal
{
	internal class KontaktdatenItem : DataRowItem, IKontaktdatenItem
	{
		public KontaktdatenItem( DataRow row ) : base( row ) {}

		/// <summary>
		/// ID has no setter here; it is only read from the row.
		/// </summary>
		public int          ID          => GetValue<int>( "ID" );
		/// <summary>
		/// The Column attribute maps the property to the "#Adresse" column, a name a C# identifier
		/// cannot carry.
		/// </summary>
		[Column( "#Adresse" )]
		public int?         Adresse
		{
			get => GetValue<int?>( "#Adresse" );
			set
			{
				if ( Adresse == value )
				{
					return;
				}
				SetValue( "#Adresse", value );
				OnPropertyChanged( nameof( Adresse ) );
			}
		}
		public int          Typ         { get => GetValue<int>( "Typ" ); set
		{
			if ( Typ == value )
			{
				return;
			}
			SetValue( "Typ", value );
			OnPropertyChanged( nameof( Typ ) );
		}
		}
		public string       Wert        { get => GetValue<string>( "Wert" ); set
		{
			if ( Wert == value )
			{
				return;
			}
			SetValue( "Wert", value );
			OnPropertyChanged( nameof( Wert ) );
		}
		}
		public string       _Wert       { get => GetValue<string>( "_Wert" ); set
		{
			if ( _Wert == value )
			{
				return;
			}
			SetValue( "_Wert", value );
			OnPropertyChanged( nameof( _Wert ) );
		}
		}
		public string       Name        { get => GetValue<string>( "Name" ); set
		{
			if ( Name == value )
			{
				return;
			}
			SetValue( "Name", value );
			OnPropertyChanged( nameof( Name ) );
		}
		}
		public int?         Sortierung  { get => GetValue<int?>( "Sortierung" ); set
		{
			if ( Sortierung == value )
			{
				return;
			}
			SetValue( "Sortierung", value );
			OnPropertyChanged( nameof( Sortierung ) );
		}
		}
	}
}
