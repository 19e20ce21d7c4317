/*
 * Extends GoogleMapManager with addresses read from the GEObüro database through the injected
 * connector. SetAddresses loads street with house number, postcode and town for GBAdresse IDs and
 * passes them to SetZielAdresse in the given order, so the first filled slot is the start and
 * later ones the target. SetBüroToStart picks a start address from the employee, the order type's
 * company or the office setting, and ShowRoute loads two addresses into cleared slots and opens
 * the browser.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Net
{
	/// <summary>
	/// GoogleMapManager ist ein GEObüro-zentrischer Wrapper um den GoogleMapManager.
	/// Spezifische Informationen wie die Adresse des eigenen Büros bzw. des Mitarbeiters werden
	/// aus den Daten von GEObüro berücksichtigt.
	/// </summary>
	public class GBGoogleMapManager : GoogleMapManager
	{
		private readonly IDbConnector connector;

		public GBGoogleMapManager(IDbConnector connector)
		{
			this.connector = connector;
		}

		/// <summary>
		/// Only a boxed int counts as defined; null or any other type shows the localized error on
		/// the given control and returns false.
		/// </summary>
		public bool IsBüroAdresseDefined(object büroAdresse, GBControl errorMsgControl)
		{
			if (! (büroAdresse is int))
			{
				GBControl.ShowErrorMessage(errorMsgControl, ml.ml_string(2648, "Bitte definieren Sie in den GEObüroeinstellungen eine Büroadresse."));
				return false;
			}
			return true;
		}

		public void SetAddresses(object[] ids)
		{
			if (ids.Length == 0)
				return;

			StringBuilder sql = new StringBuilder();
			sql.Append("select ID, Strasse + ' ' + Hausnr, plz, ort from GBAdresse where ID in (");
			for (int i = 0; i < ids.Length; ++i)
			{
				sql.Append(string.Empty);
				sql.Append("?");
				sql.Append(",");
			}
			// Drops the trailing comma: two ids give "?,?," and then "?,?".
			--sql.Length;
			sql.Append(")");

			string query = sql.ToString();
			var command = connector.CreateCommand(query);
			// OleDb placeholders are positional, so parameters are added in the same order as the
			// ids.
			for (int i = 0; i < ids.Length; ++i)
				command.Parameters.AddWithValue("?", ids[i]);

			var rows = new Dictionary<string, string[]>();
			using (OleDbDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					// Rows come back in database order, so they are collected and applied in the
					// order of ids; the first becomes the start, later ones the target.
					rows[reader[0].ToString()] = new[] { reader[1].ToString(), reader[2].ToString(), reader[3].ToString() };
				}
			}
			// Ids with no matching row are skipped; if the first id is missing, the next address
			// found becomes the start instead.
			foreach (object id in ids)
			{
				if (rows.TryGetValue(Convert.ToString(id), out string[] row))
					SetZielAdresse(row[0], row[1], row[2]);
			}

		}

		/// <summary>
		/// Setzt die Büro-Adresse als Startpunkt.
		/// </summary>
		public void SetBüroToStart(int? auftragsArtID = null)
		{
			int? addressId = GetAdressId(auftragsArtID);

			if (!addressId.HasValue)
				throw new Exception("Bitte definieren Sie in den GEObüroeinstellungen eine Büroadresse.");

			SetAddresses(new object[] { addressId });
		}

		public void ShowRoute(int startAddressID, int endAddressID)
		{
			// Clearing first makes the first address fill the start slot rather than the target
			// left over from an earlier call.
			Clear();
			SetAddresses(new object[] { startAddressID, endAddressID });
			Go();
		}

		private int? GetAdressId(int? auftragsArtID)
		{
			int? adresseMitarbeiter = GEObüroMain.MitarbeiterID > 0 ? GetMitarbeiterAdresse() : null;
			int? adresseFirma = GEObüroMain.LizenzManager.Module.BSMULTIN ? GetFirmenAdressId(auftragsArtID) : null;
			int? adresseBüro = GEObüroMain.GBEinstellungen.Büroadresse as int?;

			// The first non-null source wins: with MitarbeiterID 0 and the BSMULTIN flag off, the
			// office setting is used.
			return adresseMitarbeiter ?? adresseFirma ?? adresseBüro;
		}

		private int? GetFirmenAdressId(int? auftragsArtID)
		{
			if (auftragsArtID is int)
			{
				string query =
					$@"(
				SELECT #Adresse 
				FROM GBFirma
				join GBAuftragsart ON GBAuftragsart.#Firma=GBFirma.ID
				WHERE GBAuftragsart.ID={auftragsArtID})";

				// A null or non-int scalar becomes null through as int?, so GetAdressId falls
				// through to the next source.
				return connector.CreateCommand(query).ExecuteScalar() as int?;
			}
			return null;
		}

		private int? GetMitarbeiterAdresse()
		{
			string query = $@"
			select #Adresse#Niederlassung
			from GBMitarbeiter 
			where ID={GEObüroMain.MitarbeiterID}";

			return connector.CreateCommand(query).ExecuteScalar() as int?;
		}
	}
}
