/*
 * Keeps address records in the application database and contact items in the configured Outlook
 * folders in step, through three entry points: Import, Export and Sync. Import turns contacts
 * without an address ID in User1 into new or matched address rows. Export creates a contact for
 * every address that has no linked contact yet. Sync compares minute-precision modification times
 * and copies each linked record in whichever direction is newer. Contact data (phone, fax, mail,
 * web) lives in the separate komTable, which is collected during a run, written by
 * saveKommunikationsdatenTable and then reloaded by createKomTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Outlook;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.ML;

using DataTable = System.Data.DataTable;
using System.Windows.Forms;
using GBDB = VELVORA.GEObüro.Data.OleDb.GBDB;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.Core.Data.QueryExtensions;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// The link between the two sides is the contact's User1 field, which holds the GBAdresse ID as
    /// text. The Datum_geändert column holds the contact's modification time, cut to whole minutes,
    /// so that Sync can tell which side changed last.
    /// </summary>
    public class OutlookAdressSync : OutlookSync
    {
        private DateTime defaultDate = new DateTime(4501, 1, 1);

        /// <summary>
        /// Select list shared by Export and sync: every address column plus the resolved country,
        /// state, function and account names and the flattened contact columns (Telefon, Handy,
        /// Fax, EMail, Web) that transferGEObüroToContact reads by name.
        /// </summary>
        private string what =
            "select GBAdresse.*, gbland.Name as Land, gbBundesland.Name as Bundesland, ak.Telefon, ak.Handy, ak.Fax, ak.EMail, ak.Web, GBFunktion.Name Funktion, GBKonto.Kontonummer";

        /// <summary>
        /// Left joins, so an address with no country, state, function, account or contact data
        /// still comes back with nulls in those columns. The string ends with a space because sync
        /// appends "WHERE" directly after it.
        /// </summary>
        private string join = " left outer join gbLand on gbland.ID=GBAdresse.#Land " +
                              " left outer join gbBundesland on gbbundesland.ID=GBAdresse.#Bundesland " + " left outer join (" + 
                              new AdressDataManager().AdressKommunikationSELECT +
                              ") ak ON ak.#adresse=GBAdresse.id " +
                              "left join GBFunktion on GBFunktion.ID = GBAdresse.#Funktion " +
                              "left join GBKonto on GBKonto.ID = GBAdresse.#Konto ";

        /// <summary>
        /// Working copy of the stored contact rows. import and setKommunikation add, change and
        /// delete rows here, saveKommunikationsdatenTable writes those changes, and createKomTable
        /// reloads the table, so row states always start from Unchanged.
        /// </summary>
        private DataTable komTable;

        /// <summary>
        /// Restricts Export to the members of one address list when greater than zero; the default
        /// of -1 exports every address.
        /// </summary>
        private int adresslisteID = -1;

        public int AdresslisteID
        {
            get { return adresslisteID; }
            set { adresslisteID = value; }
        }

        private AdressNormalisierer adressNormalisierer = new AdressNormalisierer();
        private AdressDataManager adressManager = new AdressDataManager();
        #region Init

        /// <summary>
        /// The column table is only built outside the designer, because building it needs the
        /// database.
        /// </summary>
        public OutlookAdressSync() : base()
        {
            if (!GEObüroMain.DesignTime)
            {
                spaltenTable = adressManager.NewAdressTable();
            }
        }

        #endregion

        #region Adress Parsing

        /// <summary>
        /// Returns null unchanged and otherwise hands the text to the normaliser's house-number
        /// extraction.
        /// </summary>
        private string getHausnr(string value)
        {
            if (value != null)
                value = adressNormalisierer.ExtractHausnummer(value);
            return value;
        }

        /// <summary>
        /// Removes every occurrence of the house number and trims the result. For example, if
        /// "Hauptstr. 12a" yields "12a", the street becomes "Hauptstr.". A null or empty number
        /// leaves the text as it is.
        /// </summary>
        private string extractStrasse(string value, string hausnr)
        {
            if (value != null && hausnr != null && hausnr.Length > 0)
            {
                value = value.Replace(hausnr, "").Trim();
            }

            return value;
        }

        /// <summary>
        /// Outlook keeps street and number in one field, while the database has two. The number is
        /// split off first, and the street is whatever remains.
        /// </summary>
        private void setStrasseToRow(DataRow row, string text)
        {
            var hausnr = getHausnr(text);
            setRowData(row, "Hausnr", hausnr);
            setRowData(row, "Strasse", extractStrasse(text, hausnr));
        }

        #endregion

        #region Adresstransfer Contact>GEObüro und GEObüro>Contact

        /// <summary>
        /// A home or business address only counts when street, postal code and city are all filled
        /// in.
        /// </summary>
        private bool existHomeAdress(ContactItem contact)
        {
            return checkOutlookFeld(contact.HomeAddressStreet) &&
                   checkOutlookFeld(contact.HomeAddressPostalCode) &&
                   checkOutlookFeld(contact.HomeAddressCity);
        }

        private bool existBusinessAdress(ContactItem contact)
        {
            return checkOutlookFeld(contact.BusinessAddressStreet) &&
                   checkOutlookFeld(contact.BusinessAddressPostalCode) &&
                   checkOutlookFeld(contact.BusinessAddressCity);
        }

        /// <summary>
        /// Business is preferred: it is chosen when a complete business address exists, or when no
        /// complete home address exists. Both complete gives business, only a complete home address
        /// gives home, and neither gives business.
        /// </summary>
        private bool isBusinessAddress(ContactItem contact)
        {
            var exHome = existHomeAdress(contact);
            return existBusinessAdress(contact) || !exHome;
        }

        private bool checkOutlookFeld(string wert)
        {
            return wert != null && wert != string.Empty;
        }

        /// <summary>
        /// Same rule for the phone number: business unless only the home number is filled in. Sync
        /// passes this in, so updates go back into the slot the contact already uses.
        /// </summary>
        private bool isBusinessTel(ContactItem contact)
        {
            return checkOutlookFeld(contact.BusinessTelephoneNumber) || !checkOutlookFeld(contact.HomeTelephoneNumber);
        }

        private bool isBusinessFax(ContactItem contact)
        {
            return checkOutlookFeld(contact.BusinessFaxNumber) || !checkOutlookFeld(contact.HomeFaxNumber);
        }

        /// <summary>
        /// Copies the business address into the row. Postal code and city are stored as empty
        /// strings rather than null, and state and country names are resolved to their lookup IDs.
        /// </summary>
        private void setBusinessAddress(DataRow row, ContactItem i)
        {
            setStrasseToRow(row, i.BusinessAddressStreet);
            setRowData(row, "PLZ", i.BusinessAddressPostalCode, true);
            setRowData(row, "Ort", i.BusinessAddressCity, true);
            row["#Bundesland"] = adressManager.GetBundeslandID(i.BusinessAddressState);
            row["#Land"] = adressManager.GetLandID(i.BusinessAddressCountry);
        }

        /// <summary>
        /// Mirror of setBusinessAddress, reading the home address fields instead.
        /// </summary>
        private void setHomeAddress(DataRow row, ContactItem i)
        {
            setStrasseToRow(row, i.HomeAddressStreet);
            setRowData(row, "PLZ", i.HomeAddressPostalCode, true);
            setRowData(row, "Ort", i.HomeAddressCity, true);
            row["#Bundesland"] = adressManager.GetBundeslandID(i.HomeAddressState);
            row["#Land"] = adressManager.GetLandID(i.HomeAddressCountry);
        }

        private void setRowData(DataRow row, string spaltenName, string value)
        {
            setRowData(row, spaltenName, value, false);
        }

        /// <summary>
        /// Truncates the value to the column's MaxLength before storing it. For example, with a
        /// MaxLength of 5, "Musterstadt" is stored as "Muste". When nullIsStringEmpty is set, a
        /// null becomes an empty string first.
        /// </summary>
        private void setRowData(DataRow row, string spaltenName, string value, bool nullIsStringEmpty)
        {
            int maxlen = row.Table.Columns[spaltenName].MaxLength;
            if (nullIsStringEmpty && value == null)
            {
                value = string.Empty;
            }

            row[spaltenName] = maxstring(maxlen, value);
        }

        /// <summary>
        /// A null string, or one that already fits, is returned as it is; otherwise only the first
        /// maxlen characters are kept.
        /// </summary>
        private string maxstring(int maxlen, string s)
        {
            if (s == null || s.Length <= maxlen)
                return s;
            else
                return s.Substring(0, maxlen);
        }

        /// <summary>
        /// Rebuilds the modification time from its date, hour and minute, dropping seconds and
        /// smaller parts. For example, 14:37:52 becomes 14:37:00. Both Export and sync write this
        /// value into Datum_geändert, and sync compares it for exact equality.
        /// </summary>
        private DateTime getModificationTime(ContactItem contact)
        {
            DateTime ret = contact.LastModificationTime.Date;
            ret = ret.AddHours(contact.LastModificationTime.Hour);
            return ret.AddMinutes(contact.LastModificationTime.Minute);
        }

        /// <summary>
        /// Returns outValue so the caller can assign it, and sets the shared flag when the value
        /// differs. An empty outValue against a null inValue does not count as a change: a contact
        /// with a null Title and an empty salutation stays unchanged.
        /// </summary>
        private string setValue(ref bool isChanged, string inValue, string outValue)
        {
            isChanged |= (!(outValue.Equals(inValue)) && !(outValue == "" && inValue == null));
            return outValue;
        }

        /// <summary>
        /// Rows that are new (Detached or Added) always count as changed. For other rows, each
        /// column's Current value is compared with its Original value, and the first difference
        /// ends the loop.
        /// </summary>
        private bool isDataRowChanged(DataRow row)
        {
            bool ret = row.RowState == DataRowState.Detached || row.RowState == DataRowState.Added;
            if (!ret)
            {
                foreach (DataColumn col in row.Table.Columns)
                {
                    // Equals on the boxed values treats two DBNull values as equal, so a column
                    // that stays null is not reported as a change.
                    if (!row[col, DataRowVersion.Current].Equals(row[col, DataRowVersion.Original]))
                    {
                        ret = true;
                        break;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Copies contact fields into the row and returns whether anything differs from the row's
        /// original values. Import and sync use the result to decide whether to save.
        /// </summary>
        private bool transferContactToGEObüro(DataRow row, ContactItem i)
        {
            if (i.Title != null)
            {
                // Only titles beginning with "Herr" or "Fr" (for example "Frau" or "Fr.") set a
                // salutation; any other title leaves the column as it was.
                if (i.Title.StartsWith("Herr"))
                    row["#Panrede"] = ANREDE.Herr;
                else if (i.Title.StartsWith("Fr"))
                    row["#Panrede"] = ANREDE.Frau;
            }

            setRowData(row, "Vorname", i.FirstName);
            setRowData(row, "Nachname", i.LastName);
            setRowData(row, "Abteilung", i.JobTitle);
            // Outlook holds the company on one line, while the Firma column uses line breaks. Each
            // ", " becomes a line break here, and transferGEObüroToContact reverses this.
            string s = i.CompanyName;
            if (s != null)
            {
                s = s.Replace(", ", Environment.NewLine);
            }

            setRowData(row, "Firma", s);

            if (isBusinessAddress(i))
            {
                setBusinessAddress(row, i);
            }
            else
            {
                setHomeAddress(row, i);
            }

            setRowData(row, "Kundennummer", i.CustomerID);

            // Defaults for new rows only, so an existing address keeps its creation date and
            // archive flags when a contact updates it.
            if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Detached)
            {
                row["Datum_angelegt"] = i.CreationTime;
                row["Archiviert"] = false;
                row["dauernd"] = true;
            }

            // The change check runs before Datum_geändert is set, so a newer timestamp alone never
            // makes the row count as changed.
            var ret = isDataRowChanged(row);
            row["Datum_geändert"] = getModificationTime(i);
            return ret;
        }

        /// <summary>
        /// The three flags pick which Outlook slots receive the address, phone and fax: business or
        /// home. Every field goes through setValue, so the result is true only if at least one
        /// contact field really changed.
        /// </summary>
        private bool transferGEObüroToContact(DataRow r, ContactItem contact, bool isBusinessContact,
                                              bool isBusinessTel, bool isBusinessFax)
        {
            bool isChanged = false;

            string vorname = r["Vorname"].ToString();
            string nachName = r["Nachname"].ToString();
            string strasse = r["Strasse"].ToString();

            // Street and house number are joined again with a space, reversing setStrasseToRow.
            if (!r.IsNull("Hausnr"))
                strasse += " " + r["Hausnr"].ToString();

            // A null salutation becomes an empty string, which setValue treats as equal to a null
            // Title.
            string anrede = string.Empty;
            if (!r.IsNull("#Panrede"))
                anrede = ((VELVORA.GEObüro.Contracts.Data.ANREDE)r["#Panrede"]).ToString();

            contact.Title = setValue(ref isChanged, contact.Title, anrede);
            contact.FirstName = setValue(ref isChanged, contact.FirstName, vorname);
            contact.LastName = setValue(ref isChanged, contact.LastName, nachName);
            contact.JobTitle = setValue(ref isChanged, contact.JobTitle, r["Abteilung"].ToString());
            var companyName = r["Firma"].ToString();
            // Line breaks in Firma become ", " so that a multi-line company name fits Outlook's
            // single-line field.
            contact.CompanyName =
                setValue(ref isChanged, contact.CompanyName, companyName.Replace(Environment.NewLine, ", "));

            // The other address slot is left untouched, so any address the contact holds there
            // stays as it is.
            if (isBusinessContact)
            {
                contact.BusinessAddressStreet = setValue(ref isChanged, contact.BusinessAddressStreet, strasse);
                contact.BusinessAddressPostalCode = setValue(ref isChanged, contact.BusinessAddressPostalCode, r["PLZ"].ToString());
                contact.BusinessAddressCity = setValue(ref isChanged, contact.BusinessAddressCity, r["Ort"].ToString());
                contact.BusinessAddressState = setValue(ref isChanged, contact.BusinessAddressState, r["Bundesland"].ToString());
                contact.BusinessAddressCountry = setValue(ref isChanged, contact.BusinessAddressCountry, r["Land"].ToString());
            }
            else
            {
                contact.HomeAddressStreet = setValue(ref isChanged, contact.HomeAddressStreet, strasse);
                contact.HomeAddressPostalCode = setValue(ref isChanged, contact.HomeAddressPostalCode, r["PLZ"].ToString());
                contact.HomeAddressCity = setValue(ref isChanged, contact.HomeAddressCity, r["Ort"].ToString());
                contact.HomeAddressState = setValue(ref isChanged, contact.HomeAddressState, r["Bundesland"].ToString());
                contact.HomeAddressCountry = setValue(ref isChanged, contact.HomeAddressCountry, r["Land"].ToString());
            }

            if (isBusinessTel)
            {
                contact.BusinessTelephoneNumber =
                    setValue(ref isChanged, contact.BusinessTelephoneNumber, getString(r["Telefon"]));
            }
            else
            {
                contact.HomeTelephoneNumber =
                    setValue(ref isChanged, contact.HomeTelephoneNumber, getString(r["Telefon"]));
            }

            if (isBusinessFax)
            {
                contact.BusinessFaxNumber =
                    setValue(ref isChanged, contact.BusinessFaxNumber, getString(r["Fax"]));
            }
            else
            {
                contact.HomeFaxNumber = setValue(ref isChanged, contact.HomeFaxNumber, getString(r["Fax"]));
            }

            // Mobile, mail, web and customer number have no business or home variant and are
            // always written.
            contact.MobileTelephoneNumber =
                setValue(ref isChanged, contact.MobileTelephoneNumber, r["Handy"].ToString());
            contact.Email1Address = setValue(ref isChanged, contact.Email1Address, r["Email"].ToString());
            contact.WebPage = setValue(ref isChanged, contact.WebPage, r["Web"].ToString());
            contact.CustomerID = setValue(ref isChanged, contact.CustomerID, r["Kundennummer"].ToString());

            return isChanged;
        }

        #endregion

        /// <summary>
        /// Inserts one GBAdresseKommunikation row per non-empty value, in the order phone, mobile,
        /// fax, mail, web, all through one shared command. The address ID is formatted into the
        /// SQL; the other values are bound as parameters.
        /// </summary>
        private void insertAdressKommunikation(int adressID, string telefon, string handy, string fax, string eMail, string web)
        {
            object telValue = getDBValue(telefon);
            object mobValue = getDBValue(handy);
            object faxValue = getDBValue(fax);
            object mailValue = getDBValue(eMail);
            object webValue = getDBValue(web);
            // Sortierung only goes up after a row is actually written, so the numbers have no
            // gaps. For example, with only mobile and mail filled in, they get 0 and 1.
            int sortierung = 0;
            string sql = "INSERT INTO GBAdresseKommunikation(#adresse, typ, Name, Wert, _Wert, Sortierung) VALUES({0},?,?,?,?,?)";
            sql = string.Format(sql, adressID);
            OleDbCommand cmd = GBDB.Instance.CreateCommand(sql);
            if (insertAdressKommunikation(cmd, Kommunikationstyp.Telefon, telValue, sortierung)) sortierung++;
            if (insertAdressKommunikation(cmd, Kommunikationstyp.Handy, mobValue, sortierung)) sortierung++;
            if (insertAdressKommunikation(cmd, Kommunikationstyp.Fax, faxValue, sortierung)) sortierung++;
            if (insertAdressKommunikation(cmd, Kommunikationstyp.Email, mailValue, sortierung)) sortierung++;
            insertAdressKommunikation(cmd, Kommunikationstyp.URL, webValue, sortierung);
        }

        /// <summary>
        /// Writes nothing and returns false unless the value is a non-empty string. Parameters are
        /// rebuilt on each call because the command is shared across types.
        /// </summary>
        private bool insertAdressKommunikation(OleDbCommand cmd, Kommunikationstyp typ, object wert, int sortierung)
        {
            if (wert != null && wert is string && wert.ToString().Length > 0)
            {
                cmd.Parameters.Clear();
                cmd.Parameters.Add(GBDB.Instance.CreateParameter((int)typ));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(typ.ToString()));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(wert));

                // Type codes up to 2 also get a formatted copy of the number in _Wert; higher
                // codes store null there.
                if ((int) typ <= 2)
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(adressManager.GetFormatedNumber((string)wert)));
                else
                    cmd.Parameters.Add(GBDB.Instance.CreateParameter(null));
                cmd.Parameters.Add(GBDB.Instance.CreateParameter(sortierung));
                cmd.ExecuteNonQuery();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the pending changes in komTable to the database, one row at a time, using one
        /// command whose text switches by row state. Unchanged rows are skipped.
        /// </summary>
        private void saveKommunikationsdatenTable(DataTable komTable)
        {
            var deleteAdressKuerzelTest =
                "delete from GBAdresseKommunikation where ID=?";
            var updateAdressKuerzelTest =
                "update GBAdresseKommunikation set Wert=?,_Wert=? where ID=?";
            var insertAdressKuerzelTest =
                "insert into GBAdresseKommunikation(#adresse,typ,Name,Wert,_Wert, Sortierung) values(?,?,?,?,?,?)";

            // The command is created with the insert text, but each case sets its own text and
            // parameters before executing, so the order of rows does not matter.
            OleDbCommand cmd = GBDB.Instance.CreateCommand(insertAdressKuerzelTest);
            foreach (DataRow row in komTable.Rows)
            {
                switch (row.RowState)
                {
                    case DataRowState.Added:
                        cmd.CommandText = insertAdressKuerzelTest;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["#adresse"]));
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["typ"]));
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Name"]));
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Wert"]));
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["_Wert"]));
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Sortierung"]));
                        cmd.ExecuteNonQuery();
                        break;
                    case DataRowState.Modified:
                        cmd.CommandText = updateAdressKuerzelTest;
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["Wert"]));
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["_Wert"]));
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["ID"]));
                        cmd.ExecuteNonQuery();
                        break;
                    case DataRowState.Deleted:
                        cmd.CommandText = deleteAdressKuerzelTest;
                        cmd.Parameters.Clear();
                        // A deleted row no longer has Current values, so its ID is read from the
                        // Original version.
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(row["ID", DataRowVersion.Original]));
                        cmd.ExecuteNonQuery();
                        break;
                }
            }

            // Reloading resets every row state. Without it, the same inserts and deletes would be
            // written again by the next save.
            createKomTable();
        }

        /// <summary>
        /// Brings the komTable rows of one address in line with the five given values, changing
        /// only the in-memory table; saveKommunikationsdatenTable writes it later. Existing rows
        /// are updated or deleted first, then rows are added for the types that are missing.
        /// </summary>
        private void setKommunikation(int adressID, DataTable komTable, string telefon, string handy, string fax, string eMail, string web)
        {
            object telValue = getDBValue(telefon);
            object mobValue = getDBValue(handy);
            object faxValue = getDBValue(fax);
            object mailValue = getDBValue(eMail);
            object webValue = getDBValue(web);
            System.Collections.ArrayList types = new System.Collections.ArrayList();

            // Each existing row's type is recorded so that the second step only adds types this
            // address lacks.
            foreach (DataRow row in komTable.Select("[#adresse]=" + adressID.ToString()))
            {
                int typ = (int)row["Typ"];
                object value = null;
                types.Add(typ);

                // Codes 0 to 4 map to phone, mobile, fax, mail and web. This must match the order
                // of the Kommunikationstyp cases further down, which map enum values to the same
                // five values.
                switch (typ)
                {
                    case 0:
                        value = telValue;
                        break;
                    case 1:
                        value = mobValue;
                        break;
                    case 2:
                        value = faxValue;
                        break;
                    case 3:
                        value = mailValue;
                        break;
                    case 4:
                        value = webValue;
                        break;
                }

                // A value that has disappeared removes the row. If the row was added earlier in
                // this run, Delete drops it entirely instead of marking it Deleted.
                if (value is DBNull || value == null)
                {
                    row.Delete();
                    continue;
                }

                row["Wert"] = value;
                // Only the phone-like types (codes 0 to 2) keep a formatted copy of the number in
                // _Wert.
                if ((int)typ <= 2 && row.RowState != DataRowState.Deleted)
                {
                    row["_Wert"] = adressManager.GetFormatedNumber(value.ToString());
                }
            }

            // With all five types already present, nothing can be missing, so the database query
            // is skipped.
            if (types.Count < 5)
            {
                // New rows continue after the highest stored Sortierung. For example, if Telefon
                // and Email exist with a maximum of 2, then Handy, Fax and URL get 3, 4 and 5,
                // provided they have values. With no stored rows the result is DBNull, and
                // counting starts after 0.
                string sqls = "SELECT max(Sortierung) FROM GBAdresseKommunikation WHERE #Adresse=" + adressID.ToString();
                object o = GBDB.Instance.CreateCommand(sqls).ExecuteScalar();
                int sortierung = 0;
                if (!(o is DBNull))
                {
                    sortierung = Convert.ToInt32(o);
                }

                foreach (Kommunikationstyp typ in Enum.GetValues(typeof(Kommunikationstyp)))
                {
                    if (!types.Contains((int)typ))
                    {
                        switch (typ)
                        {
                            case Kommunikationstyp.Telefon:
                                o = telValue;
                                break;
                            case Kommunikationstyp.Handy:
                                o = mobValue;
                                break;
                            case Kommunikationstyp.Fax:
                                o = faxValue;
                                break;
                            case Kommunikationstyp.Email:
                                o = mailValue;
                                break;
                            case Kommunikationstyp.URL:
                                o = webValue;
                                break;
                            default:
                                o = DBNull.Value;
                                break;
                        }

                        // Types whose value is DBNull, including any enum value not listed above,
                        // get no row.
                        if (!(o is DBNull))
                        {
                            DataRow row = komTable.NewRow();
                            row["#Adresse"] = adressID;
                            row["Typ"] = (int) typ;
                            row["Name"] = typ.ToString();
                            row["Wert"] = o.ToString();
                            row["Sortierung"] = ++sortierung;

                            if ((int)typ <= 2)
                            {
                                row["_Wert"] = adressManager.GetFormatedNumber(o.ToString());
                            }

                            komTable.Rows.Add(row);
                        }
                    }
                }
            }
        }

        #region Import

        /// <summary>
        /// Imports contacts that have no numeric link in User1. Contacts from all sync folders are
        /// counted first so that the progress bar covers the whole run.
        /// </summary>
        public override int Import()
        {
            createKomTable();
            var missing = System.Reflection.Missing.Value;
            int gesamt = 0;
            foreach (string folderID in SyncIDs)
            {
                var folder = outlookNamespace.GetFolderFromID(folderID, missing);
                gesamt += folder.Items.Count;
            }
            fortschrittsController.InitFortschritt(gesamt);

            int i = 0;
            DataTable adressTable = adressManager.NewAdressTable();

            // IDs of imported or matched addresses, which are added to the dated import address
            // list at the end.
            List<int> customers = new List<int>();

            bool isIDchanged = false;

            foreach (string folderID in SyncIDs)
            {
                bool newEntry = false;
                var folder = outlookNamespace.GetFolderFromID(folderID, missing);
                foreach (var item in folder.Items)
                {
                    if (item is ContactItem)
                    {
                        fortschrittsController.NextStepFortschritt();

                        var cItem = (ContactItem)item;
                        // The regex accepts signed or unsigned whole numbers without a leading
                        // zero. So "42" or "-5" counts as already linked and is skipped, while
                        // null, "", "0" or "abc" are imported.
                        if (cItem.User1 == null || !((new Regex("^[-+]?[1-9]\\d*$")).Match(cItem.User1).Success))
                        {
                            DataRow row = adressTable.NewRow();
                            bool idChaned = false;
                            // Every contact gets a fresh detached row, so import always checks for
                            // duplicates first. A match to an existing address is reported through
                            // idChaned.
                            var id = import(adressTable, row, cItem, out idChaned);
                            isIDchanged |= idChaned;
                            if (id != -1)
                            {
                                i++;
                                newEntry = true;
                                customers.Add(id);
                            }
                        }
                    }
                }

                // Contact rows are written once per folder, and only when that folder produced at
                // least one import.
                if (newEntry)
                {
                    saveKommunikationsdatenTable(komTable);
                }
            }

            fortschrittsController.ResetFortschritt();
            MessageBox.Show(parentForm, string.Format(ml.ml_string(2691, "Es wurden {0} neue Adressen aus Outlook importiert!"), i),
                            ml.ml_string(2692, "Datenimport erfolgreich"), MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk);

            // Imported addresses go into an address list named "Outlook_Import_" plus today's
            // short date. The list is created on first use that day and reused after that.
            if (customers.Count > 0)
            {
                string listennamen = "Outlook_Import_" + DateTime.Today.ToShortDateString();
                string sqlv = "SELECT COUNT(ID) FROM GBAdressliste WHERE name = ?";
                OleDbCommand cmdv = GBDB.Instance.CreateCommand(sqlv);
                cmdv.Parameters.Add(GBDB.Instance.CreateParameter(listennamen));
                int l;
                if (Convert.ToInt32(cmdv.ExecuteScalar()) == 0)
                {
                    // Inserts the list and returns its new ID in the same batch; the coalesce
                    // falls back to @@IDENTITY when Scope_Identity() gives null.
                    string sqli = "INSERT INTO GBAdressliste(Name) VALUES(?);SELECT coalesce(Scope_Identity(),@@IDENTITY)";
                    OleDbCommand cmdi = GBDB.Instance.CreateCommand(sqli);
                    cmdi.Parameters.Add(GBDB.Instance.CreateParameter(listennamen));
                    l = Convert.ToInt32(cmdi.ExecuteScalar());
                }
                else
                {
                    string sqls = "SELECT ID FROM GBAdressliste WHERE name = ?";
                    OleDbCommand cmds = GBDB.Instance.CreateCommand(sqls);
                    cmds.Parameters.Add(GBDB.Instance.CreateParameter(listennamen));
                    l = Convert.ToInt32(cmds.ExecuteScalar());
                }

                // The NOT IN subquery skips addresses that are already on the list, so a second
                // import on the same day adds no duplicate memberships.
                string insertins =
                    @"
insert into gbadresseadressliste (#Adressliste, #Adresse)
select {0}, gbadresse.ID
from gbadresse
where
	gbadresse.ID IN({1})
AND
	gbadresse.Id not in (SELECT #adresse FROM GBAdresseAdressliste WHERE #adressliste={0})";
                insertins = string.Format(insertins, l, GBDB.GetIdAuflistung(customers.ToArray()));
                OleDbCommand cmdins = GBDB.Instance.CreateCommand(insertins);
                cmdins.ExecuteNonQuery();
            }
            
            // Contacts that were only linked to existing addresses have not copied their data yet.
            // Running Sync straight away lets the newer side win for them.
            if (isIDchanged)
            {
                MessageBox.Show(parentForm,
                     ml.ml_string(1956, "Es wurden einige Adressen verknüpft. Diese werden nun abgeglichen."), 
                    ml.ml_string(1957, "Datenimport"), MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
                var ret = Sync();
                SyncMessage(ret);
            }

            return i;
        }

        /// <summary>
        /// Turns one contact into an address row and returns its ID, or -1 when nothing changed.
        /// idChanged is true when a new contact was linked to an existing duplicate instead of
        /// being saved.
        /// </summary>
        private int import(DataTable adressTable, DataRow row, ContactItem i, out bool idChanged)
        {
            int ret = -1;
            idChanged = false;
            if (transferContactToGEObüro(row, i))
            {
                ret = (int)row["ID"];
                // Only brand-new rows are checked for duplicates. Existing rows coming from sync
                // skip the check and are simply saved.
                if (row.RowState == DataRowState.Detached || row.RowState == DataRowState.Added)
                {
                    ret = -1;
                    // The duplicate check receives the row and may return an existing address ID.
                    // A positive result means the contact is linked to that address, and the row
                    // is not saved.
                    ret = GBAdresse.CheckDoppelteAdressen(GEObüroMain.gbform, row, true);
                    idChanged = ret > 0;
                }

                // Saving assigns the row's ID, which the contact rows and the User1 link both
                // need, so SaveTable must run before setKommunikation.
                if (!idChanged)
                {
                    if (row.RowState == DataRowState.Detached)
                        adressTable.Rows.Add(row);
                    adressManager.SaveTable(adressTable);
                    ret = (int)row["ID"];

                    // The business phone and fax are preferred; the home numbers are used only
                    // when the business field is empty.
                    string tel;
                    if (checkOutlookFeld(i.BusinessTelephoneNumber))
                    {
                        tel = i.BusinessTelephoneNumber;
                    }
                    else
                    {
                        tel = i.HomeTelephoneNumber;
                    }

                    string fax;
                    if (checkOutlookFeld(i.BusinessFaxNumber))
                    {
                        fax = i.BusinessFaxNumber;
                    }
                    else
                    {
                        fax = i.HomeFaxNumber;
                    }

                    string mobil = i.MobileTelephoneNumber;
                    string mail = i.Email1Address;
                    string web = i.WebPage;
                    setKommunikation(ret, komTable, tel, mobil, fax, mail, web);
                    adressManager.SetAdressWortListe(row, false);
                }

                // The contact is linked and saved, whether the address is new, existing or a
                // matched duplicate. The next Import therefore skips this contact.
                i.User1 = ret.ToString();
                i.Save();
            }

            return ret;
        }

        #endregion

        #region Export

        /// <summary>
        /// Creates a contact in the first sync folder for each address that has no contact with its
        /// ID in User1. Contacts that already exist are not changed here; Sync updates them.
        /// </summary>
        public override int Export()
        {
            int i = 0;
            var missing = System.Reflection.Missing.Value;
            string sql;
            // A positive list ID limits the export to that list's members through
            // GBAdresseAdressliste; otherwise every address is read.
            if (adresslisteID > 0)
            {
                sql = what + " from GBAdresseAdressliste join GBAdresse on GBAdresse.ID=GBAdresseAdressliste.#Adresse "
                      + join + "where #Adressliste=" + adresslisteID;
            }
            else
            {
                sql = what + " from GBAdresse " + join;
            }

            using (var ds = GBDB.Instance.CreateTableAndFill(sql, null))
            {
                fortschrittsController.InitFortschritt(ds.Rows.Count);
                var folder =
                    outlookNamespace.GetFolderFromID(SyncIDs[0], missing);

                // One update command is reused for every new contact; only the values of its two
                // parameters, x and y, change.
                string sqlAdressUpdate = "update GBAdresse set Datum_geändert = ? where id = ?";

                OleDbCommand cmd = GBDB.Instance.CreateCommand(sqlAdressUpdate);
                var x = GBDB.Instance.CreateParameter(DateTime.Today);
                var y = GBDB.Instance.CreateParameter(-1);
                cmd.Parameters.Add(x);
                cmd.Parameters.Add(y);
                var items = folder.Items;
                foreach (DataRow row in ds.Rows)
                {
                    fortschrittsController.NextStepFortschritt();
                    var id = row["Id"].ToString();
                    // The lookup is by User1 against the address ID. A missing match returns null,
                    // which is the signal to create a contact.
                    var t = (ContactItem) items.Find("[User1] = " + id);
                    if (t == null)
                    {
                        t = (ContactItem) items.Add(OlItemType.olContactItem);
                        t.User1 = id;
                        // New contacts always get the business address, phone and fax slots.
                        transferGEObüroToContact(row, t, true, true, true);

                        t.Save();
                        // The contact's saved modification time is written back as Datum_geändert.
                        // The two timestamps then match, and the next Sync skips this pair until
                        // one side changes.
                        x.Value = getModificationTime(t);
                        y.Value = row["Id"];
                        cmd.ExecuteNonQuery();
                        i++;
                    }
                }

                fortschrittsController.ResetFortschritt();
                MessageBox.Show(parentForm,
                                string.Format(ml.ml_string(2693, "Es wurden {0} neue Adressen nach Outlook exportiert"), i),
                                ml.ml_string(2694, "Datenexport erfolgreich"),
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return i;
            }
        }

        #endregion

        #region Sync

        /// <summary>
        /// Recreates komTable, sizes the progress bar from all contact items, and lets the base
        /// sync walk the folders, collecting the text that each sync(MAPIFolder) call returns.
        /// </summary>
        public override string Sync()
        {
            createKomTable();
            int maxItems = getAllItemCount(OlItemType.olContactItem);
            fortschrittsController.InitFortschritt(maxItems);
            string ret = sync(outlookNamespace.Folders, OlItemType.olContactItem);
            fortschrittsController.ResetFortschritt();
            return ret;
        }

        /// <summary>
        /// The table is created once and then emptied and refilled from the database on every call,
        /// so old row states and deleted rows do not carry over.
        /// </summary>
        private void createKomTable()
        {
            if (komTable == null)
                komTable = new DataTable();

            komTable.Rows.Clear();
            using (var da = GBDB.Instance.CreateDataAdapter(new AdressDataManager().AdressKommunikationFirstSELECT))
            {
                da.Fill(komTable);
            }
        }

        /// <summary>
        /// Syncs one folder. Only contacts whose User1 parses as an integer take part; their
        /// addresses are loaded in one query, and each pair is resolved by comparing modification
        /// times.
        /// </summary>
        protected override string sync(MAPIFolder folder)
        {
            int inserted = 0, updated = 0;
            bool hasIdChanged = false;
            string sql = what + " from GBAdresse " + join +
                         "WHERE GBAdresse.ID in ({0})";
            List<string> ids = new List<string>();
            List<ContactItem> items = new List<ContactItem>();
            foreach (var item in folder.Items)
            {
                if (item is ContactItem)
                {
                    ContactItem cItem = (ContactItem) item;
                    int userId;
                    // Unlike the regex in Import, TryParse also accepts "0" and leading zeros, so
                    // such contacts are synced here even though Import treats "0" as unlinked.
                    if (cItem.User1 != null && cItem.User1.Length > 0 && int.TryParse(cItem.User1, out userId))
                    {
                        fortschrittsController.NextStepFortschritt();
                        ids.Add(cItem.User1 + ",");
                        items.Add(cItem);
                    }
                }
            }

            if (ids.Count > 0)
            {
                fortschrittsController.InitFortschritt(ids.Count);
                // Each ID carries a trailing comma, and "-1" closes the list. For example, IDs 12
                // and 57 give "12,57,-1", so the IN clause never ends with a comma.
                string idsAsString = String.Concat(ids.ToArray()) + "-1";
                sql = string.Format(sql, idsAsString);
                DataTable adressTable = adressManager.NewAdressTable(sql);
                foreach (ContactItem i in items)
                {
                    fortschrittsController.NextStepFortschritt();
                    DataRow[] rows = adressTable.Select("ID=" + i.User1);
                    // A contact whose address no longer exists loses its link, so the next Import
                    // treats it as new.
                    if (rows.Length == 0)
                    {
                        i.User1 = string.Empty;
                        i.Save();
                        continue;
                    }

                    DataRow row = rows[0];
                    DateTime iMod = getModificationTime(i);
                    DateTime rowMod;
                    if (row["Datum_geändert"] is DateTime)
                        rowMod = (DateTime) row["Datum_geändert"];
                    else
                        rowMod = DateTime.MinValue;

                    // Both timestamps are cut to whole minutes, so edits within the same minute
                    // look identical and the pair is skipped.
                    if (iMod == rowMod)
                        continue; //Contact nicht geändert, wird übersprungen

                    // An older contact timestamp means the database changed last, so data flows to
                    // Outlook. The contact is saved only when a field really changed.
                    if (iMod < rowMod) //Contact geändert
                    {
                        if (transferGEObüroToContact(row, i, isBusinessAddress(i), isBusinessTel(i), isBusinessFax(i)))
                        {
                            i.Save();
                            updated++;
                        }

                        // Datum_geändert is set to the contact's modification time, even when the
                        // contact was not saved, so equal timestamps mark the pair as in sync next
                        // time.
                        OleDbCommand cmd = GBDB.Instance.CreateCommand("update GBAdresse set Datum_geändert = ? where ID=?");
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(getModificationTime(i)));
                        string adressID = row["Id"].ToString();
                        cmd.Parameters.Add(GBDB.Instance.CreateParameter(adressID));
                        cmd.ExecuteNonQuery();
                    }
                    else
                    {
                        // Otherwise the contact is newer and updates the existing row through
                        // import, which also updates komTable; the flag then triggers the save
                        // after the loop.
                        hasIdChanged = true;
                        bool idchanged;
                        if (import(adressTable, row, i, out idchanged) > 0)
                        {
                            inserted++;
                        }
                    }
                }
                if (hasIdChanged) saveKommunikationsdatenTable(komTable);
            }

            // An empty string means nothing changed in this folder; otherwise one localised
            // summary line is returned, counting Outlook updates first and database updates
            // second.
            if (inserted == 0 && updated == 0)
                return string.Empty;

            return string.Format(
                ml.ml_string(3252, "Ordner {0} GEObüro->Outlook: {1} Outlook->GEObüro: {2} Adressen aktualisiert\n"), 
                folder.Name,  updated, inserted);
        }

        /// <summary>
        /// Removes the link from every contact in every sync folder. The next Import then handles
        /// all of them again, with duplicate checks against the existing addresses.
        /// </summary>
        public override void Reset()
        {
            int maxItems = getItemCount();
            fortschrittsController.InitFortschritt(maxItems);
            
            var missing = System.Reflection.Missing.Value;
            foreach (string folderID in SyncIDs)
            {
                var folder = outlookNamespace.GetFolderFromID(folderID, missing);
                foreach (var item in folder.Items)
                {
                    // The progress bar steps for every item, contacts or not, matching the count
                    // from getItemCount.
                    fortschrittsController.NextStepFortschritt();
                    if (item is ContactItem)
                    {
                        var c = (ContactItem) item;
                        c.User1 = null;
                        c.Save();
                    }
                }
            }
            fortschrittsController.ResetFortschritt();
        }

        #endregion
    }
}
