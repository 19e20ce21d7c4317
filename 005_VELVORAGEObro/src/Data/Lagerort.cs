/*
 * Changes storage-location rows and their links to orders through GBDB.Instance, running one
 * command per statement as soon as it is called. Instance members forward to the static ones with
 * the id given to the constructor.
 */
using System.Collections.Generic;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
	public class Lagerort
	{
		/// <summary>
		/// Null for the parameterless constructor; Parent and ChangeBeschreibung cast it to int and
		/// Delete calls ToString on it, so they need an instance created with an id.
		/// </summary>
		readonly private object id;

		/// <summary>
		/// Setz den Parent Knoten des Lagerort.
		/// </summary>
		/// <remarks>NULL dann root node sonst ID des parent eintrag</remarks>
        public object Parent
        {
            // A value that is not an int, such as null, makes the location a root node.
            set
            {
                ChangeParent((int)id, value);
            }
        }

		public Lagerort()
		{
			id = null;
		}

		public Lagerort(int id)
		{
			this.id = id;
		}

		public void Delete()
		{
			Delete(id.ToString());
		}

		public void ChangeBeschreibung(string beschreibung)
		{
			ChangeBeschreibung((int)id, beschreibung);
		}

		/// <summary>
		/// Takes a comma-separated id list; orders pointing at the locations are detached first and
		/// their history is deleted next, so the location rows are no longer referenced when
		/// removed.
		/// </summary>
		public static void Delete(string ids)
		{
			ids = ToIdList(ids);

			//remove all references - set to NULL
			string query = "UPDATE gbauftrag SET #lagerort=NULL WHERE #lagerort in (" + ids + ")";
			GBDB.Instance.CreateCommand(query).ExecuteNonQuery();

			// remove history
			query = "DELETE gblagerorthistorie WHERE #lagerort in (" + ids + ")";
			GBDB.Instance.CreateCommand(query).ExecuteNonQuery();

			query = "DELETE gblagerort WHERE ID in(" + ids + ")";
			GBDB.Instance.CreateCommand(query).ExecuteNonQuery();
        }

		/// <summary>
		/// Keeps only parts that parse as integers and rebuilds them from the parsed values, so
		/// only digits, minus signs and commas reach the SQL text; ' 3, x,05' becomes '3,5'.
		/// </summary>
		private static string ToIdList(string ids)
		{
			List<string> list = new List<string>();
			foreach (string part in ids.Split(','))
			{
				int value;
				if (int.TryParse(part.Trim(), out value))
					list.Add(value.ToString());
			}
			return string.Join(",", list);
		}

		public static void ChangeBeschreibung(int id, string beschreibung)
		{
			string query =
				"UPDATE gblagerort SET Beschreibung=? WHERE ID=?";

			OleDbCommand cmd = GBDB.Instance.CreateCommand(query);
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(beschreibung));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(id));
			cmd.ExecuteNonQuery();
		}

        public static void ChangeParent(int id, object parent)
        {
            string parentToSet;
            // Anything other than a boxed int, including null or a long, is written as NULL.
            if (parent is int)
                parentToSet = parent.ToString();
            else
                parentToSet = "NULL";
            string query =
                string.Format("UPDATE GBLagerOrt SET #Lagerort#übergeordnet={0} WHERE ID={1}", parentToSet, id);
			GBDB.Instance.CreateCommand(query).ExecuteNonQuery();
        }

        public void AddAuftrag(int auftragsID)
        {
            AddAuftrag(auftragsID, id);
        }

		public static void AddAuftrag(int auftragsID, object lagerortID)
		{
			string query =
				"update GBAuftrag set #Lagerort=? where ID=?";
			OleDbCommand cmd = GBDB.Instance.CreateCommand(query);
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(lagerortID));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(auftragsID));
			cmd.ExecuteNonQuery();
		}

		public void Log(int auftragsID, string bemerkung)
		{
			Log(auftragsID, id, bemerkung);
		}

		/// <summary>
		/// Each history row also records GBForm.UserID and the local time from DateTime.Now.
		/// </summary>
		public static void Log(int auftragsID, object lagerortID, string bemerkung)
		{
			//Historie speichern
			string query =
				"insert GBLagerortHistorie(#Auftrag,#Lagerort,#Benutzer,Datum,Bemerkung) values (?,?,?,?,?)";
			OleDbCommand cmd = GBDB.Instance.CreateCommand(query);
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(auftragsID));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(lagerortID));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(GBForm.UserID));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(System.DateTime.Now));
			cmd.Parameters.Add(GBDB.Instance.CreateParameter(bemerkung));
			cmd.ExecuteNonQuery();
		}
	}
}
