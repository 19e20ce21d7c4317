/*
 * Books one extra-cost entry for an order and process. Load reads the cost type's billing type,
 * default price and name from GBNebenkostenart. Save then inserts one GBNebenkosten row built from
 * those values and the constructor arguments. Preis and VorgangsBemerkung raise PropertyChanged,
 * so a bound view can edit them between the two calls. Save needs Load to run first, because the
 * billing type is set only there.
 */
namespace VELVORA.GEObüro.Controller;

using System;
using System.ComponentModel;
using System.Data.OleDb;

using VELVORA.Core.Data;

public class AutoNebenkostenErfassungsController : INotifyPropertyChanged, IAutoNebenkostenErfassungsController {
	private object preis;
	private object vorgangsBemerkung;
	private object ende;
	private object auftragsId;
	private object vorgangsId;
	private object nebenkostenartId;
	private object abrechnungsartId;
	private object nebenkostenartName;

	public object Preis {
		get => preis;
		set {
			// object.Equals compares boxed values and handles nulls, so setting an equal boxed
			// price again raises no event.
			if (object.Equals(preis, value)) {
				return;
			}

			preis = value;
			OnPropertyChanged(nameof(Preis));
		}
	}

	public object VorgangsBemerkung {
		get => vorgangsBemerkung;
		set {
			if (object.Equals(vorgangsBemerkung, value)) {
				return;
			}

			vorgangsBemerkung = value;
			OnPropertyChanged(nameof(VorgangsBemerkung));
		}
	}


	public AutoNebenkostenErfassungsController(object ende, object auftragsId, object vorgangsId, object nebenkostenartId, object vorgangsBemerkung) {
		this.ende = ende;
		this.auftragsId = auftragsId;
		this.vorgangsId = vorgangsId;
		this.nebenkostenartId = nebenkostenartId;
		// The constructor writes the field rather than the property, so no PropertyChanged fires
		// during construction.
		this.vorgangsBemerkung = vorgangsBemerkung;
	}

	public void Load() {
		OleDbCommand nebenkostenartCommand = DataBase.CreateCommand("select #Abrechnungsart, Preis, Name, ID from GBNebenkostenart where ID=?");
		nebenkostenartCommand.Parameters.Add(DataBase.CreateParameter(nebenkostenartId));
		using (var nebenkostenartTable = nebenkostenartCommand.ExecuteReader()) {
			// Read runs before HasRows is checked; if no cost type has this ID, Preis and the
			// billing type keep their earlier values (null after construction).
			nebenkostenartTable.Read();
			if (nebenkostenartTable.HasRows) {
				// The column ordinals follow the select list: 0 is the billing type, 1 the price,
				// 2 the name.
				abrechnungsartId = nebenkostenartTable.GetValue(0);
				Preis = nebenkostenartTable.GetValue(1);
				nebenkostenartName = nebenkostenartTable.GetValue(2);
			}
		}
	}

	public void Save() {
		// OleDb placeholders are positional, so the parameters below must be added in exactly the
		// column order of this statement.
		var nebenkostenCommand = DataBase.CreateCommand("insert into GBNebenkosten (Datum, abgerechnet, #Nebenkostenart, #Abrechnungsart, #Auftrag, Anzahl, Betrag, #Vorgang, Text) values (?,?,?,?,?,?,?,?,?)");
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(ende));
		// New entries start as not yet billed.
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(false));
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(nebenkostenartId));
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(abrechnungsartId));
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(auftragsId));
		// The quantity is always 1, so Betrag holds the whole price.
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(1));
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(Preis));
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(vorgangsId));
		nebenkostenCommand.Parameters.Add(DataBase.CreateParameter(VorgangsBemerkung));
		nebenkostenCommand.ExecuteNonQuery();
	}

	public event PropertyChangedEventHandler PropertyChanged;

	protected virtual void OnPropertyChanged(String propertyName) {
		var args = new PropertyChangedEventArgs(propertyName);
		if (PropertyChanged != null) {
			PropertyChanged(this, args);
		}
	}
}
