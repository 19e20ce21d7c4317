/*
 * Runs address searches against the native TfD.dll phonebook through P/Invoke and returns the hits
 * as TelefonbuchItem objects. Search opens the engine on the product path given to the
 * constructor, closing any handle left from a previous call. FillData then starts the native
 * search, reports a non-zero error code, walks the result records and reads each field into an
 * item, releasing the search and record handles it obtained. The engine handle hPhonebook is the
 * only shared state; it stays open after Search returns and is closed by the next Search.
 * CreateDataTable is a static column schema that does not touch the engine.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.IO
{
    public class Telefonbuch
    {
        /// <summary>
        /// Product directory handed to TBInitEx as strProductPath on every engine start.
        /// </summary>
        private readonly string path;

        public Telefonbuch(string path)
        {
            this.path = path;
        }

        /// <summary>
        /// Builds an empty table whose column names match the TelefonbuchItem properties, plus
        /// Telefon and Fax, which GetItem does not fill. A DataColumn created by name alone
        /// defaults to the string type.
        /// </summary>
        public static DataTable CreateDataTable()
        {
            return new DataTable
                       {
                           Columns =
                               {
                                   new DataColumn("Nachnahme"),
                                   new DataColumn("Vorname"),
                                   new DataColumn("Beruf"),
                                   new DataColumn("Namenszusatz"),
                                   new DataColumn("Straße"),
                                   new DataColumn("HausNummer"),
                                   new DataColumn("Postleitzahl"),
                                   new DataColumn("Ort"),
                                   new DataColumn("Homepage"),
                                   new DataColumn("Vorwahl"),
                                   new DataColumn("Rufnummer"),
                                   new DataColumn("Telefon"),                                   
                                   new DataColumn("Fax"),
                                   new DataColumn("Email"),
                                   new DataColumn("Verbindungswort2"),
                                   new DataColumn("Nachnahme2"),
                                   new DataColumn("Vorname2"),
                                   new DataColumn("Beruf2"),
                                   new DataColumn("Namenszusatz2"),
                                   new DataColumn("Verbindungswort3"),
                                   new DataColumn("Nachnahme3"),
                                   new DataColumn("Vorname3"),
                                   new DataColumn("Beruf3"),
                                   new DataColumn("Namenszusatz3"),
                                   new DataColumn("WeitererText")
                               }
                       };
        }

        /// <summary>
        /// Each call restarts the engine. An init error message surfaces as an Exception before
        /// searching, and a search that returns no handle yields an empty list.
        /// </summary>
        public System.Collections.Generic.List<TelefonbuchItem> Search(AbfrageDaten daten)
        {
            StartEnginge();

            var list = new System.Collections.Generic.List<TelefonbuchItem>();

            FillData(daten, list);

            return list;
        }

        private void FillData(AbfrageDaten daten, System.Collections.Generic.List<TelefonbuchItem> list)
        {
            uint ulNumberOfResults = 0;
            int plErrorCode = 0;

            //UInt32 TBSearch (UInt32 hPhonebook, String strName, String strFirstname, String strProfession, String strCity, String strStreet, String strZipCode, String strAreaCode, String strRadius, UInt32 lXCoordinate, UInt32 lYCoordinate, UInt32 ulAreaCodeType, UInt32 ulZipCodeType, UInt32 ulSearchType, UInt32 hWndProgress, ref UInt32 pulNumberOfResults, ref Int32 plErrorCode)                               
            uint tbHandle = TBSearch(hPhonebook,
                                     daten.Name,
                                     daten.Vorname,
                                     "",
                                     daten.Ort, 
                                     daten.Straße,
                                     daten.Plz,
                                     daten.Vorwahl,
                                     "0",
                                     0,
                                     0,
                                     (uint)daten.VorwahlTyp,
                                     0,                                         
                                     (uint)daten.SuchTyp,
                                     0,
                                     ref ulNumberOfResults,
                                     ref plErrorCode);

            // A zero search handle means no result: nothing is added and no message is shown.
            // Otherwise the error code is shown first and the results are still read. For -5,
            // maximum hits reached, the user sees the message and still gets the returned records.
            if (tbHandle != 0)
            {
                ShowFehler(plErrorCode);

                uint results = TBGetNumberOfResults(tbHandle);

                for (uint index = 0; index < results; index++)
                {
                    // The index runs from 0 to count-1 and only visible records are requested;
                    // indexes whose record handle is 0 are skipped without an item.
                    uint recordHandle = TBGetRecord(tbHandle, index, true, 0);

                    if (recordHandle != 0)
                    {
                        var item = GetItem(recordHandle);

                        list.Add(item);

                        // Each record handle is released right after its fields have been copied
                        // into managed strings, and the search handle after the loop.
                        TBReleaseHandle(recordHandle);
                    }
                }

                TBReleaseHandle(tbHandle);
            }
        }

        /// <summary>
        /// Code 0 shows nothing and -1 to -6 show a localized text. Any other non-zero code shows a
        /// message box with empty text, since fehlertext keeps its initial value.
        /// </summary>
        private void ShowFehler(int fehlerNummer)
        {
            string fehlertext = String.Empty;

            switch (fehlerNummer)
            {
                case -1:
                    fehlertext = ml.ml_string(5626, "Ende der Datei ist erreicht");
                    break;
                case -2:
                    fehlertext = ml.ml_string(5627, "Suche oder Sortierung wurde durch den Benutzer abgebrochen");
                    break;
                case -3:
                    fehlertext = ml.ml_string(5628, "Es wurde kein Datensatz gefunden");
                    break;
                case -4:
                    fehlertext = ml.ml_string(5629, "Der gesuchte Ort existiert nicht");
                    break;
                case -5:
                    fehlertext = ml.ml_string(5630, "Die maximale Anzahl an Treffern wurde erreicht");
                    break;
                case -6:
                    fehlertext = ml.ml_string(5631, "Der über die Rufnummernsuche gefundene Teilnehmer hat der Rückwärtssuche widersprochen");
                    break;
            }
            
            if (fehlerNummer != 0)                
                MessageBox.Show(fehlertext);
        }

        /// <summary>
        /// Reads every RecordField into the matching property with one native call each; fields
        /// that cannot be read stay null.
        /// </summary>
        private TelefonbuchItem GetItem(uint recordHandle)
        {
            var item = new TelefonbuchItem
                       {
                           Nachnahme = GetRecordFieldValue(recordHandle, RecordField.Nachnahme),
                           Vorname = GetRecordFieldValue(recordHandle, RecordField.Vorname),
                           Beruf = GetRecordFieldValue(recordHandle, RecordField.Beruf),
                           Namenszusatz = GetRecordFieldValue(recordHandle, RecordField.Namenszusatz),
                           Verbindungswort2 = GetRecordFieldValue(recordHandle, RecordField.Verbindungswort2),
                           Nachnahme2 = GetRecordFieldValue(recordHandle, RecordField.Nachnahme2),
                           Vorname2 = GetRecordFieldValue(recordHandle, RecordField.Vorname2),
                           Beruf2 = GetRecordFieldValue(recordHandle, RecordField.Beruf2),
                           Namenszusatz2 = GetRecordFieldValue(recordHandle, RecordField.Namenszusatz2),
                           Verbindungswort3 = GetRecordFieldValue(recordHandle, RecordField.Verbindungswort3),
                           Nachnahme3 = GetRecordFieldValue(recordHandle, RecordField.Nachnahme3),
                           Vorname3 = GetRecordFieldValue(recordHandle, RecordField.Vorname3),
                           Beruf3 = GetRecordFieldValue(recordHandle, RecordField.Beruf3),
                           Namenszusatz3 = GetRecordFieldValue(recordHandle, RecordField.Namenszusatz3),
                           Email = GetRecordFieldValue(recordHandle, RecordField.Email),
                           HausNummer = GetRecordFieldValue(recordHandle, RecordField.HausNummer),
                           Homepage = GetRecordFieldValue(recordHandle, RecordField.Homepage),
                           Ort = GetRecordFieldValue(recordHandle, RecordField.Ort),
                           Postleitzahl = GetRecordFieldValue(recordHandle, RecordField.Postleitzahl),
                           Rufnummer = GetRecordFieldValue(recordHandle, RecordField.Rufnummer),
                           Straße = GetRecordFieldValue(recordHandle, RecordField.Straße),                           
                           Vorwahl = GetRecordFieldValue(recordHandle, RecordField.Vorwahl),
                           WeitererText = GetRecordFieldValue(recordHandle, RecordField.WeitererText)
                       };
            

            return item;
        }

        private string GetRecordFieldValue(uint recordHandle, RecordField field)
        {                        
            // The buffer capacity and the length passed to the native call are both
            // MAXFIELDLENGTH, so the library is told the real buffer size.
            StringBuilder sb = new StringBuilder((int)MAXFIELDLENGTH);
            uint maxlength = MAXFIELDLENGTH;
            bool erfolg = false;

            // Failure gives null rather than an empty string, so an unread field can be told apart
            // from an empty one.
            erfolg = TBGetRecordField(recordHandle, (uint)field, sb, maxlength);                

            if (erfolg)
                return sb.ToString();

            return null;
        }

        private void StartEnginge()
        {            
            // A handle from an earlier search is closed first, so repeated searches keep at most
            // one engine open.
            ExitEngine();

            string tempPath = Path.GetTempPath();
            StringBuilder sb = new StringBuilder((int)MAXFIELDLENGTH);
            uint maxlength = MAXFIELDLENGTH;
            uint referenced = 0;

            // The temp directory serves as both temp and work path, and init errors are written as
            // text into sb.
            hPhonebook = TBInitEx(path, tempPath, tempPath, ref referenced, sb, maxlength);

            if (hPhonebook != 0)
            {
                TBGetAboutBoxInformation(new StringBuilder((int)MAXFIELDLENGTH), maxlength);
            }

            // Failure is detected by text in the error buffer, not by the handle: any message
            // closes the engine and is thrown as an Exception. A zero handle with an empty buffer
            // raises nothing, and the search then runs with handle 0.
            if (sb.Length > 0)
            {
                ExitEngine();

                throw new Exception(sb.ToString());
            }
        }

        private void ExitEngine()
        {
            // Repeated calls do nothing once the handle is 0; resetting it to 0 marks the engine
            // as closed for StartEnginge.
            if (hPhonebook != 0)
            {
                TBExit(hPhonebook);
                hPhonebook = 0;
            }
        }

        #region Helper

        /// <summary>
        /// Query values for Search; VorwahlTyp and SuchTyp are cast to uint and passed as area code
        /// type and search type.
        /// </summary>
        public class AbfrageDaten
        {
            public string Name { get; set; }
            public string Vorname { get; set; }
            public string Ort { get; set; }
            public string Straße { get; set; }
            public string HausNr { get; set; }
            public string Plz { get; set; }
            public string Vorwahl { get; set; }
            public AreaCodeType VorwahlTyp { get; set; }
            public SearchType SuchTyp { get; set; }
        }

        #endregion

        #region DLL-Import                

        /// Return Type: Void
        ///strAboutBoxMsg: PSTR->CHAR*
        ///ulAboutBoxMsg: UINT->unsigned int
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern void TBGetAboutBoxInformation(StringBuilder strAboutBoxMsg, uint ulAboutBoxMsg);


        /// <summary>
        /// Returns the engine handle that every other call receives. lRefCount is passed by
        /// reference, strErrorMsg is the error text buffer and ulErrorMsg its size.
        /// </summary>
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern uint TBInitEx(string strProductPath, string strTempPath, string strWorkPath, ref uint lRefCount, StringBuilder strErrorMsg, uint ulErrorMsg);


        /// Return Type: void
        ///HTBBase: UINT->unsigned int
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern void TBExit(uint hPhonebook);


        /// Return Type: BOOL->int
        ///strProductPath: PSTR->CHAR*
        ///strProductID: PSTR->CHAR*
        ///strProductUse: PSTR->CHAR*
        ///strDataVersion: PSTR->CHAR*
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        private static extern bool TBGetPhonebookVersionInfo(StringBuilder strProductPath, StringBuilder strProductID, StringBuilder strProductUse, StringBuilder strDataVersion);


        /// Return Type: UINT->unsigned int
        ///hPhonebook: UINT->unsigned int
        ///strName: PSTR->CHAR*
        ///strFirstname: PSTR->CHAR*
        ///strProfession: PSTR->CHAR*
        ///strCity: PSTR->CHAR*
        ///strStreet: PSTR->CHAR*
        ///strZipCode: PSTR->CHAR*
        ///strAreaCode: PSTR->CHAR*
        ///strRadius: PSTR->CHAR*
        ///lXCoordinate: UINT->unsigned int
        ///lYCoordinate: UINT->unsigned int
        ///ulAreaCodeType: UINT->unsigned int
        ///ulZipCodeType: UINT->unsigned int
        ///ulSearchType: UINT->unsigned int
        ///hWndProgress: UINT->unsigned int
        ///pulNumberOfResults: UINT*
        ///plErrorCode: LONG_PTR*
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern uint TBSearch(uint hPhonebook, string strName, string strFirstname, string strProfession, string strCity, string strStreet, string strZipCode, string strAreaCode, string strRadius, uint lXCoordinate, uint lYCoordinate, uint ulAreaCodeType, uint ulZipCodeType, uint ulSearchType, uint hWndProgress, ref uint pulNumberOfResults, ref int plErrorCode);        


        /// Return Type: UINT->unsigned int
        ///hTBSearchResult: UINT->unsigned int
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern uint TBGetNumberOfResults(uint hTBSearchResult);


        /// Return Type: UINT->unsigned int
        ///hTBSearchResult: UINT->unsigned int
        ///ulRecord: UINT->unsigned int
        ///bGetOnlyVisibleRecords: BOOL->int
        ///hTBRecord: UINT->unsigned int
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern uint TBGetRecord(uint hTBSearchResult, uint ulRecord, [MarshalAs(UnmanagedType.Bool)] bool bGetOnlyVisibleRecords, uint hTBRecord);


        /// Return Type: BOOL->int
        ///hTBRecord: UINT->unsigned int
        ///lField: UINT->unsigned int
        ///strValue: PSTR->CHAR*
        ///lValue: UINT->unsigned int
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError=false)]
        [return: MarshalAsAttribute(UnmanagedType.Bool)]
        private static extern bool TBGetRecordField(uint hTBRecord, uint lField, StringBuilder strValue, uint lValue);


        /// Return Type: void
        ///hTBHandle: UINT->unsigned int
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern void TBReleaseHandle(uint hTBHandle);


        /// Return Type: void
        ///hPhonebook: UINT->unsigned int
        ///strErrorMessage: PSTR->CHAR*
        ///lErrorMessage: UINT->unsigned int
        [DllImport("TfD.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
        private static extern void TBGetLastErrorString(uint hPhonebook, StringBuilder strErrorMessage, uint lErrorMessage);


        /// <summary>
        /// Engine handle shared by StartEnginge, FillData and ExitEngine; 0 means no engine is
        /// open.
        /// </summary>
        private uint hPhonebook;

        #region Helper

        /// <summary>
        /// Members have implicit values 0 to 22 in declared order, and that value is sent as the
        /// field number to TBGetRecordField. Reordering or inserting members therefore changes
        /// which field is read.
        /// </summary>
        public enum RecordField
           {
               Nachnahme,
               Vorname,
               Namenszusatz,
               Beruf,
               Verbindungswort2,
               Nachnahme2,
               Vorname2,
               Namenszusatz2,
               Beruf2,
               Verbindungswort3,
               Nachnahme3,
               Vorname3,
               Namenszusatz3,
               Beruf3,
               WeitererText,
               Straße,
               HausNummer,
               Postleitzahl,
               Ort,
               Vorwahl,
               Rufnummer,
               Email,
               Homepage
           }

        /// <summary>
        /// After Standard each value is a distinct bit. The chosen value is passed unchanged as
        /// uint, and the enum has no Flags attribute.
        /// </summary>
        public enum SearchType
        {
            Standard = 0,
            Komfort = 1,
            Phonetisch = 2,
            Volltext = 4,
            Rechtstrunkiert = 8,
            AbgekürzteVornamen = 16,
            Rufnummern = 32
        }

        /// <summary>
        /// Sequential codes 0 to 4, passed as ulAreaCodeType.
        /// </summary>
        public enum AreaCodeType
        {
            Vorwahl = 0,
            VorwahlFax = 1,
            Mobil = 2,
            Service = 3,
            VorwahlUndRufnummer = 4,
        }

        public enum ZipCodeType
        {
            Normal = 0,
            Bundesland = 1,
            Regierungsbezirk = 2,
            Landkreis = 3,
            KfzKennzeichen = 4,
            ACNielsenGebiet = 5
        }

        /// <summary>
        /// Capacity of every string buffer passed to the library, and the size reported with it.
        /// </summary>
        private const uint MAXFIELDLENGTH = 255;

        #endregion

        #endregion
    }
}
