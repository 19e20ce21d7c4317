/*
 * Fills the 32x32 image collection with embedded icon resources and gives each slot its file name
 * as key.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Windows.Forms {
	public partial class GEObüroMain : GEObüroIconForm, IExecutor,
		IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI {

		#region Initialization

		/// <summary>
		/// Each SetKeyName index matches the last argument of the insert before it, so icons can be
		/// looked up by file name.
		/// </summary>
		private void InitializeComponentPart7() {
imageCollection32_32.InsertImage(1, "Adress-Schriftverkehr_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Adress-Schriftverkehr_32x32.png", 3);
imageCollection32_32.Images.SetKeyName(3, 
	"Adress-Schriftverkehr_32x32.png");
imageCollection32_32.InsertImage(1, "Adressliste-Vorgaenge_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Adressliste-Vorgaenge_32x32.png", 4);
imageCollection32_32.Images.SetKeyName(4, 
	"Adressliste-Vorgaenge_32x32.png");
imageCollection32_32.InsertImage(1, "Adresstyp_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Adresstyp_32x32.png", 5);
imageCollection32_32.Images.SetKeyName(5, 
	"Adresstyp_32x32.png");
imageCollection32_32.InsertImage(1, "Airbrush_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Airbrush_32x32.png", 6);
imageCollection32_32.Images.SetKeyName(6, 
	"Airbrush_32x32.png");
imageCollection32_32.InsertImage(1, "Aktenbegleitblatt_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Aktenbegleitblatt_32x32.png", 7);
imageCollection32_32.Images.SetKeyName(7, 
	"Aktenbegleitblatt_32x32.png");
imageCollection32_32.InsertImage(1, "Aktenfinder_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Aktenfinder_32x32.png", 8);
imageCollection32_32.Images.SetKeyName(8, 
	"Aktenfinder_32x32.png");
imageCollection32_32.InsertImage(1, "Aktualisieren_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Aktualisieren_32x32.png", 9);
imageCollection32_32.Images.SetKeyName(9, 
	"Aktualisieren_32x32.png");
imageCollection32_32.InsertImage(1, "Aktuelle-Termine_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Aktuelle-Termine_32x32.png", 10);
imageCollection32_32.Images.SetKeyName(10, 
	"Aktuelle-Termine_32x32.png");
imageCollection32_32.InsertImage(1, "Alarm_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Alarm_32x32.png", 
	11);
imageCollection32_32.Images.SetKeyName(11, 
	"Alarm_32x32.png");
imageCollection32_32.InsertImage(1, "Artikelstamm_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Artikelstamm_32x32.png", 12);
imageCollection32_32.Images.SetKeyName(12, 
	"Artikelstamm_32x32.png");
imageCollection32_32.InsertImage(1, "Assets-New_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Assets-New_32x32.png", 13);
imageCollection32_32.Images.SetKeyName(13, 
	"Assets-New_32x32.png");
imageCollection32_32.InsertImage(1, "Assets-Options_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Assets-Options_32x32.png", 14);
imageCollection32_32.Images.SetKeyName(14, 
	"Assets-Options_32x32.png");
imageCollection32_32.InsertImage(1, "Assets-Tick_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Assets-Tick_32x32.png", 15);
imageCollection32_32.Images.SetKeyName(15, 
	"Assets-Tick_32x32.png");
imageCollection32_32.InsertImage(1, "Attachment_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Attachment_32x32.png", 16);
imageCollection32_32.Images.SetKeyName(16, 
	"Attachment_32x32.png");
imageCollection32_32.InsertImage(1, "Auction_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Auction_32x32.png", 17);
imageCollection32_32.Images.SetKeyName(17, 
	"Auction_32x32.png");
imageCollection32_32.InsertImage(1, "Aufgabenliste_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Aufgabenliste_32x32.png", 18);
imageCollection32_32.Images.SetKeyName(18, 
	"Aufgabenliste_32x32.png");
imageCollection32_32.InsertImage(1, "Auftragsart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Auftragsart_32x32.png", 19);
imageCollection32_32.Images.SetKeyName(19, 
	"Auftragsart_32x32.png");
imageCollection32_32.InsertImage(1, "Auslagenart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Auslagenart_32x32.png", 20);
imageCollection32_32.Images.SetKeyName(20, 
	"Auslagenart_32x32.png");
imageCollection32_32.InsertImage(1, "Aussendiensttage_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Aussendiensttage_32x32.png", 21);
imageCollection32_32.Images.SetKeyName(21, 
	"Aussendiensttage_32x32.png");
imageCollection32_32.InsertImage(1, "Back_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Back_32x32.png", 22);
imageCollection32_32.Images.SetKeyName(22, 
	"Back_32x32.png");
imageCollection32_32.InsertImage(1, "Bank_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Bank_32x32.png", 23);
imageCollection32_32.Images.SetKeyName(23, 
	"Bank_32x32.png");
imageCollection32_32.InsertImage(1, "BeginnEndeOrt_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.BeginnEndeOrt_32x32.png", 24);
imageCollection32_32.Images.SetKeyName(24, 
	"BeginnEndeOrt_32x32.png");
imageCollection32_32.InsertImage(1, "Begründung_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Begründung_32x32.png", 25);
imageCollection32_32.Images.SetKeyName(25, 
	"Begründung_32x32.png");
imageCollection32_32.InsertImage(1, "Bemerkungsart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Bemerkungsart_32x32.png", 26);
imageCollection32_32.Images.SetKeyName(26, 
	"Bemerkungsart_32x32.png");
imageCollection32_32.InsertImage(1, "Book-currency-green_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-currency-green_32x32.png", 27);
imageCollection32_32.Images.SetKeyName(27, 
	"Book-currency-green_32x32.png");
imageCollection32_32.InsertImage(1, "Book-currency-grey_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-currency-grey_32x32.png", 28);
imageCollection32_32.Images.SetKeyName(28, 
	"Book-currency-grey_32x32.png");
imageCollection32_32.InsertImage(1, "Book-currency-lightgreen_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-currency-lightgreen_32x32.png", 29);
imageCollection32_32.Images.SetKeyName(29, 
	"Book-currency-lightgreen_32x32.png");
imageCollection32_32.InsertImage(1, "Book-currency-lightpurple_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-currency-lightpurple_32x32.png", 30);
imageCollection32_32.Images.SetKeyName(30, 
	"Book-currency-lightpurple_32x32.png");
imageCollection32_32.InsertImage(1, "Book-currency-purple_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-currency-purple_32x32.png", 31);
imageCollection32_32.Images.SetKeyName(31, 
	"Book-currency-purple_32x32.png");
imageCollection32_32.InsertImage(1, "Book-currency-red_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-currency-red_32x32.png", 32);
imageCollection32_32.Images.SetKeyName(32, 
	"Book-currency-red_32x32.png");
imageCollection32_32.InsertImage(1, "Book-currency-yellow_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-currency-yellow_32x32.png", 33);
imageCollection32_32.Images.SetKeyName(33, 
	"Book-currency-yellow_32x32.png");
imageCollection32_32.InsertImage(1, "Budget-Information_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Budget-Information_32x32.png", 34);
imageCollection32_32.Images.SetKeyName(34, 
	"Budget-Information_32x32.png");
imageCollection32_32.InsertImage(1, "Budget_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Budget_32x32.png", 35);
imageCollection32_32.Images.SetKeyName(35, 
	"Budget_32x32.png");
imageCollection32_32.InsertImage(1, "Business Cards_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Business Cards_32x32.png", 36);
imageCollection32_32.Images.SetKeyName(36, 
	"Business Cards_32x32.png");
imageCollection32_32.InsertImage(1, "Button Blue-Back_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Button Blue-Back_32x32.png", 37);
imageCollection32_32.Images.SetKeyName(37, 
	"Button Blue-Back_32x32.png");
imageCollection32_32.InsertImage(1, "Button Blue-Forward_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Button Blue-Forward_32x32.png", 38);
imageCollection32_32.Images.SetKeyName(38, 
	"Button Blue-Forward_32x32.png");
imageCollection32_32.InsertImage(1, "CD-Permission_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.CD-Permission_32x32.png", 39);
imageCollection32_32.Images.SetKeyName(39, 
	"CD-Permission_32x32.png");
imageCollection32_32.InsertImage(1, "CD-Search_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.CD-Search_32x32.png", 40);
imageCollection32_32.Images.SetKeyName(40, 
	"CD-Search_32x32.png");
imageCollection32_32.InsertImage(1, "Calendar-Dates Adjust_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Calendar-Dates Adjust_32x32.png", 41);
imageCollection32_32.Images.SetKeyName(41, 
	"Calendar-Dates Adjust_32x32.png");
imageCollection32_32.InsertImage(1, "Calendar-Search_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Calendar-Search_32x32.png", 42);
imageCollection32_32.Images.SetKeyName(42, 
	"Calendar-Search_32x32.png");
imageCollection32_32.InsertImage(1, "Calendar-User_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Calendar-User_32x32.png", 43);
imageCollection32_32.Images.SetKeyName(43, 
	"Calendar-User_32x32.png");
imageCollection32_32.InsertImage(1, "Calendar_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Calendar_32x32.png", 44);
imageCollection32_32.Images.SetKeyName(44, 
	"Calendar_32x32.png");
imageCollection32_32.InsertImage(1, "Cash-Count_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Cash-Count_32x32.png", 45);
imageCollection32_32.Images.SetKeyName(45, 
	"Cash-Count_32x32.png");
imageCollection32_32.InsertImage(1, "Chart-Area_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Chart-Area_32x32.png", 46);
imageCollection32_32.Images.SetKeyName(46, 
	"Chart-Area_32x32.png");
imageCollection32_32.InsertImage(1, "Chart-Pie_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Chart-Pie_32x32.png", 47);
imageCollection32_32.Images.SetKeyName(47, 
	"Chart-Pie_32x32.png");
imageCollection32_32.InsertImage(1, "Chart-Pivot_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Chart-Pivot_32x32.png", 48);
imageCollection32_32.Images.SetKeyName(48, 
	"Chart-Pivot_32x32.png");
imageCollection32_32.InsertImage(1, "Chart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Chart_32x32.png", 49);
imageCollection32_32.Images.SetKeyName(49, 
	"Chart_32x32.png");
imageCollection32_32.InsertImage(1, "Clock-Currency_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Clock-Currency_32x32.png", 50);
imageCollection32_32.Images.SetKeyName(50, 
	"Clock-Currency_32x32.png");
imageCollection32_32.InsertImage(1, "Clock-Details_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Clock-Details_32x32.png", 51);
imageCollection32_32.Images.SetKeyName(51, 
	"Clock-Details_32x32.png");
imageCollection32_32.InsertImage(1, "Clock-Edit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Clock-Edit_32x32.png", 52);
imageCollection32_32.Images.SetKeyName(52, 
	"Clock-Edit_32x32.png");
imageCollection32_32.InsertImage(1, "Clock-Share_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Clock-Share_32x32.png", 53);
imageCollection32_32.Images.SetKeyName(53, 
	"Clock-Share_32x32.png");
imageCollection32_32.InsertImage(1, "Clock-Stamp-Red_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Clock-Stamp-Red_32x32.png", 54);
imageCollection32_32.Images.SetKeyName(54, 
	"Clock-Stamp-Red_32x32.png");
imageCollection32_32.InsertImage(1, "Clock-delete_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Clock-delete_32x32.png", 55);
imageCollection32_32.Images.SetKeyName(55, 
	"Clock-delete_32x32.png");
imageCollection32_32.InsertImage(1, "Close_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Close_32x32.png", 56);
imageCollection32_32.Images.SetKeyName(56, 
	"Close_32x32.png");
imageCollection32_32.InsertImage(1, "Company-Details_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Company-Details_32x32.png", 57);
imageCollection32_32.Images.SetKeyName(57, 
	"Company-Details_32x32.png");
imageCollection32_32.InsertImage(1, "Contact-Search_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Contact-Search_32x32.png", 58);
imageCollection32_32.Images.SetKeyName(58, 
	"Contact-Search_32x32.png");
imageCollection32_32.InsertImage(1, "Contact-Tick_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Contact-Tick_32x32.png", 59);
imageCollection32_32.Images.SetKeyName(59, 
	"Contact-Tick_32x32.png");
imageCollection32_32.InsertImage(1, "Contact_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Contact_32x32.png", 60);
imageCollection32_32.Images.SetKeyName(60, 
	"Contact_32x32.png");
imageCollection32_32.InsertImage(1, "Control-Check-Box_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Control-Check-Box_32x32.png", 61);
imageCollection32_32.Images.SetKeyName(61, 
	"Control-Check-Box_32x32.png");
imageCollection32_32.InsertImage(1, "Copy_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Copy_32x32.png", 62);
imageCollection32_32.Images.SetKeyName(62, 
	"Copy_32x32.png");
imageCollection32_32.InsertImage(1, "Credit Note-Remove_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Credit Note-Remove_32x32.png", 63);
imageCollection32_32.Images.SetKeyName(63, 
	"Credit Note-Remove_32x32.png");
imageCollection32_32.InsertImage(1, "Cut_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Cut_32x32.png", 64);
imageCollection32_32.Images.SetKeyName(64, 
	"Cut_32x32.png");
imageCollection32_32.InsertImage(1, "Database-Run_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Database-Run_32x32.png", 65);
imageCollection32_32.Images.SetKeyName(65, 
	"Database-Run_32x32.png");
imageCollection32_32.InsertImage(1, "Database-Wizard_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Database-Wizard_32x32.png", 66);
imageCollection32_32.Images.SetKeyName(66, 
	"Database-Wizard_32x32.png");
imageCollection32_32.InsertImage(1, "Date-Time_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Date-Time_32x32.png", 67);
imageCollection32_32.Images.SetKeyName(67, 
	"Date-Time_32x32.png");
imageCollection32_32.InsertImage(1, "Datenbank-Export_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Datenbank-Export_32x32.png", 68);
imageCollection32_32.Images.SetKeyName(68, 
	"Datenbank-Export_32x32.png");
imageCollection32_32.InsertImage(1, "Datenbank-Import_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Datenbank-Import_32x32.png", 69);
imageCollection32_32.Images.SetKeyName(69, 
	"Datenbank-Import_32x32.png");
imageCollection32_32.InsertImage(1, "Datenbankbereinigng_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Datenbankbereinigng_32x32.png", 70);
imageCollection32_32.Images.SetKeyName(70, 
	"Datenbankbereinigng_32x32.png");
imageCollection32_32.InsertImage(1, "Delete-Red_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Delete-Red_32x32.png", 71);
imageCollection32_32.Images.SetKeyName(71, 
	"Delete-Red_32x32.png");
imageCollection32_32.InsertImage(1, "Dienstplan_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Dienstplan_32x32.png", 72);
imageCollection32_32.Images.SetKeyName(72, 
	"Dienstplan_32x32.png");
imageCollection32_32.InsertImage(1, "Dienstreise_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Dienstreise_32x32.png", 73);
imageCollection32_32.Images.SetKeyName(73, 
	"Dienstreise_32x32.png");
imageCollection32_32.InsertImage(1, "Document-Add_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Document-Add_32x32.png", 74);
imageCollection32_32.Images.SetKeyName(74, 
	"Document-Add_32x32.png");
imageCollection32_32.InsertImage(1, "Druckart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Druckart_32x32.png", 75);
imageCollection32_32.Images.SetKeyName(75, 
	"Druckart_32x32.png");
imageCollection32_32.InsertImage(1, "Einsatzplanung_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Einsatzplanung_32x32.png", 76);
imageCollection32_32.Images.SetKeyName(76, 
	"Einsatzplanung_32x32.png");
imageCollection32_32.InsertImage(1, "Erlösart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Erlösart_32x32.png", 77);
imageCollection32_32.Images.SetKeyName(77, 
	"Erlösart_32x32.png");
imageCollection32_32.InsertImage(1, "Error_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Error_32x32.png", 78);
imageCollection32_32.Images.SetKeyName(78, 
	"Error_32x32.png");
imageCollection32_32.InsertImage(1, "Exit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Exit_32x32.png", 79);
imageCollection32_32.Images.SetKeyName(79, 
	"Exit_32x32.png");
imageCollection32_32.InsertImage(1, "Find_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Find_32x32.png", 80);
imageCollection32_32.Images.SetKeyName(80, 
	"Find_32x32.png");
imageCollection32_32.InsertImage(1, "Firma_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Firma_32x32.png", 81);
imageCollection32_32.Images.SetKeyName(81, 
	"Firma_32x32.png");
imageCollection32_32.InsertImage(1, "First Aid Kit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.First Aid Kit_32x32.png", 82);
imageCollection32_32.Images.SetKeyName(82, 
	"First Aid Kit_32x32.png");
imageCollection32_32.InsertImage(1, "Folder-Closed-red_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Folder-Closed-red_32x32.png", 83);
imageCollection32_32.Images.SetKeyName(83, 
	"Folder-Closed-red_32x32.png");
imageCollection32_32.InsertImage(1, "Folder-Closed_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Folder-Closed_32x32.png", 84);
imageCollection32_32.Images.SetKeyName(84, 
	"Folder-Closed_32x32.png");
imageCollection32_32.InsertImage(1, "Folder-Copy_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Folder-Copy_32x32.png", 85);
imageCollection32_32.Images.SetKeyName(85, 
	"Folder-Copy_32x32.png");
imageCollection32_32.InsertImage(1, "Folder-Details_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Folder-Details_32x32.png", 86);
imageCollection32_32.Images.SetKeyName(86, 
	"Folder-Details_32x32.png");
imageCollection32_32.InsertImage(1, "Folder-Search_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Folder-Search_32x32.png", 87);
imageCollection32_32.Images.SetKeyName(87, 
	"Folder-Search_32x32.png");
imageCollection32_32.InsertImage(1, "Format-Currency_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Format-Currency_32x32.png", 88);
imageCollection32_32.Images.SetKeyName(88, 
	"Format-Currency_32x32.png");
imageCollection32_32.InsertImage(1, "Forward_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Forward_32x32.png", 89);
imageCollection32_32.Images.SetKeyName(89, 
	"Forward_32x32.png");
imageCollection32_32.InsertImage(1, "Funktion_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Funktion_32x32.png", 90);
imageCollection32_32.Images.SetKeyName(90, 
	"Funktion_32x32.png");
imageCollection32_32.InsertImage(1, "GEOgraf_32.png", 
	"VELVORA.Ressource.Icons._32x32.GEOgraf_32.png", 91);
imageCollection32_32.Images.SetKeyName(91, 
	"GEOgraf_32.png");
imageCollection32_32.InsertImage(1, "Geplante-Termine_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Geplante-Termine_32x32.png", 92);
imageCollection32_32.Images.SetKeyName(92, 
	"Geplante-Termine_32x32.png");
imageCollection32_32.InsertImage(1, "Hamburger.png", 
	"VELVORA.Ressource.Icons._32x32.Hamburger.png", 93);
imageCollection32_32.Images.SetKeyName(93, 
	"Hamburger.png");
imageCollection32_32.InsertImage(1, "Help_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Help_32x32.png", 94);
imageCollection32_32.Images.SetKeyName(94, 
	"Help_32x32.png");
imageCollection32_32.InsertImage(1, "History_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.History_32x32.png", 95);
imageCollection32_32.Images.SetKeyName(95, 
	"History_32x32.png");
imageCollection32_32.InsertImage(1, "Honorartafel_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Honorartafel_32x32.png", 96);
imageCollection32_32.Images.SetKeyName(96, 
	"Honorartafel_32x32.png");
imageCollection32_32.InsertImage(1, "Image-Edit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Image-Edit_32x32.png", 97);
imageCollection32_32.Images.SetKeyName(97, 
	"Image-Edit_32x32.png");
imageCollection32_32.InsertImage(1, "Information_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Information_32x32.png", 98);
imageCollection32_32.Images.SetKeyName(98, 
	"Information_32x32.png");
imageCollection32_32.InsertImage(1, "Instrument_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Instrument_32x32.png", 99);
imageCollection32_32.Images.SetKeyName(99, 
	"Instrument_32x32.png");
imageCollection32_32.InsertImage(1, "Kfz-Einsatz_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Kfz-Einsatz_32x32.png", 100);
imageCollection32_32.Images.SetKeyName(100, 
	"Kfz-Einsatz_32x32.png");
imageCollection32_32.InsertImage(1, "Kontenplan_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Kontenplan_32x32.png", 101);
imageCollection32_32.Images.SetKeyName(101, 
	"Kontenplan_32x32.png");
imageCollection32_32.InsertImage(1, "Kraftfahrzeug_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Kraftfahrzeug_32x32.png", 102);
imageCollection32_32.Images.SetKeyName(102, 
	"Kraftfahrzeug_32x32.png");
imageCollection32_32.InsertImage(1, "Layaway-Edit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Layaway-Edit_32x32.png", 103);
imageCollection32_32.Images.SetKeyName(103, 
	"Layaway-Edit_32x32.png");
imageCollection32_32.InsertImage(1, "Lock_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Lock_32x32.png", 104);
imageCollection32_32.Images.SetKeyName(104, 
	"Lock_32x32.png");
imageCollection32_32.InsertImage(1, "Lohndaten-exportieren_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Lohndaten-exportieren_32x32.png", 105);
imageCollection32_32.Images.SetKeyName(105, 
	"Lohndaten-exportieren_32x32.png");
imageCollection32_32.InsertImage(1, "MIME-Excel_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.MIME-Excel_32x32.png", 106);
imageCollection32_32.Images.SetKeyName(106, 
	"MIME-Excel_32x32.png");
imageCollection32_32.InsertImage(1, "Mail-Attach-Item_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Mail-Attach-Item_32x32.png", 107);
imageCollection32_32.Images.SetKeyName(107, 
	"Mail-Attach-Item_32x32.png");
imageCollection32_32.InsertImage(1, "Mehrfachauswahl_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Mehrfachauswahl_32x32.png", 108);
imageCollection32_32.Images.SetKeyName(108, 
	"Mehrfachauswahl_32x32.png");
imageCollection32_32.InsertImage(1, "Mitarbeitergruppe_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Mitarbeitergruppe_32x32.png", 109);
imageCollection32_32.Images.SetKeyName(109, 
	"Mitarbeitergruppe_32x32.png");
imageCollection32_32.InsertImage(1, "Nebenkosten erfassen_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Nebenkosten erfassen_32x32.png", 110);
imageCollection32_32.Images.SetKeyName(110, 
	"Nebenkosten erfassen_32x32.png");
imageCollection32_32.InsertImage(1, "Nebenkostenart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Nebenkostenart_32x32.png", 111);
imageCollection32_32.Images.SetKeyName(111, 
	"Nebenkostenart_32x32.png");
imageCollection32_32.InsertImage(1, "Nebenkostengruppe_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Nebenkostengruppe_32x32.png", 112);
imageCollection32_32.Images.SetKeyName(112, 
	"Nebenkostengruppe_32x32.png");
imageCollection32_32.InsertImage(1, "Network-Entire_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Network-Entire_32x32.png", 113);
imageCollection32_32.Images.SetKeyName(113, 
	"Network-Entire_32x32.png");
imageCollection32_32.InsertImage(1, "New_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.New_32x32.png", 114);
imageCollection32_32.Images.SetKeyName(114, 
	"New_32x32.png");
imageCollection32_32.InsertImage(1, "Notebook-Green-Details_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Notebook-Green-Details_32x32.png", 115);
imageCollection32_32.Images.SetKeyName(115, 
	"Notebook-Green-Details_32x32.png");
imageCollection32_32.InsertImage(1, "Notebook-Green-Warning_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Notebook-Green-Warning_32x32.png", 116);
imageCollection32_32.Images.SetKeyName(116, 
	"Notebook-Green-Warning_32x32.png");
imageCollection32_32.InsertImage(1, "Notebook-Red-Delete_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Notebook-Red-Delete_32x32.png", 117);
imageCollection32_32.Images.SetKeyName(117, 
	"Notebook-Red-Delete_32x32.png");
imageCollection32_32.InsertImage(1, "Notebook-Red-View_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Notebook-Red-View_32x32.png", 118);
imageCollection32_32.Images.SetKeyName(118, 
	"Notebook-Red-View_32x32.png");
imageCollection32_32.InsertImage(1, "Notebook-Red_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Notebook-Red_32x32.png", 119);
imageCollection32_32.Images.SetKeyName(119, 
	"Notebook-Red_32x32.png");
imageCollection32_32.InsertImage(1, "Outlook-synchronisieren_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Outlook-synchronisieren_32x32.png", 120);
imageCollection32_32.Images.SetKeyName(120, 
	"Outlook-synchronisieren_32x32.png");
imageCollection32_32.InsertImage(1, "PC-Edit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.PC-Edit_32x32.png", 121);
imageCollection32_32.Images.SetKeyName(121, 
	"PC-Edit_32x32.png");
imageCollection32_32.InsertImage(1, "PC-Information_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.PC-Information_32x32.png", 122);
imageCollection32_32.Images.SetKeyName(122, 
	"PC-Information_32x32.png");
imageCollection32_32.InsertImage(1, "PC-Internet_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.PC-Internet_32x32.png", 123);
imageCollection32_32.Images.SetKeyName(123, 
	"PC-Internet_32x32.png");
imageCollection32_32.InsertImage(1, "PC-View_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.PC-View_32x32.png", 124);
imageCollection32_32.Images.SetKeyName(124, 
	"PC-View_32x32.png");
imageCollection32_32.InsertImage(1, "PC-Watch_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.PC-Watch_32x32.png", 125);
imageCollection32_32.Images.SetKeyName(125, 
	"PC-Watch_32x32.png");
imageCollection32_32.InsertImage(1, "Page-Invert_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Page-Invert_32x32.png", 126);
imageCollection32_32.Images.SetKeyName(126, 
	"Page-Invert_32x32.png");
imageCollection32_32.InsertImage(1, "Paste_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Paste_32x32.png", 127);
imageCollection32_32.Images.SetKeyName(127, 
	"Paste_32x32.png");
imageCollection32_32.InsertImage(1, "Personal-Monatsliste_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Personal-Monatsliste_32x32.png", 128);
imageCollection32_32.Images.SetKeyName(128, 
	"Personal-Monatsliste_32x32.png");
imageCollection32_32.InsertImage(1, "Pkw-Km_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Pkw-Km_32x32.png", 129);
imageCollection32_32.Images.SetKeyName(129, 
	"Pkw-Km_32x32.png");
imageCollection32_32.InsertImage(1, "Preview_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Preview_32x32.png", 130);
imageCollection32_32.Images.SetKeyName(130, 
	"Preview_32x32.png");
imageCollection32_32.InsertImage(1, "Print-All Pages_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Print-All Pages_32x32.png", 131);
imageCollection32_32.Images.SetKeyName(131, 
	"Print-All Pages_32x32.png");
imageCollection32_32.InsertImage(1, "Print-Details_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Print-Details_32x32.png", 132);
imageCollection32_32.Images.SetKeyName(132, 
	"Print-Details_32x32.png");
imageCollection32_32.InsertImage(1, "Print-Edit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Print-Edit_32x32.png", 133);
imageCollection32_32.Images.SetKeyName(133, 
	"Print-Edit_32x32.png");
imageCollection32_32.InsertImage(1, "Print-gelb_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Print-gelb_32x32.png", 134);
imageCollection32_32.Images.SetKeyName(134, 
	"Print-gelb_32x32.png");
imageCollection32_32.InsertImage(1, "Print-gruen_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Print-gruen_32x32.png", 135);
imageCollection32_32.Images.SetKeyName(135, 
	"Print-gruen_32x32.png");
imageCollection32_32.InsertImage(1, "Print-rot_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Print-rot_32x32.png", 136);
imageCollection32_32.Images.SetKeyName(136, 
	"Print-rot_32x32.png");
imageCollection32_32.InsertImage(1, "Print_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Print_32x32.png", 137);
imageCollection32_32.Images.SetKeyName(137, 
	"Print_32x32.png");
imageCollection32_32.InsertImage(1, "Process-Edit_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Process-Edit_32x32.png", 138);
imageCollection32_32.Images.SetKeyName(138, 
	"Process-Edit_32x32.png");
imageCollection32_32.InsertImage(1, "Process-Search_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Process-Search_32x32.png", 139);
imageCollection32_32.Images.SetKeyName(139, 
	"Process-Search_32x32.png");
imageCollection32_32.InsertImage(1, "Question Mark_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Question Mark_32x32.png", 140);
imageCollection32_32.Images.SetKeyName(140, 
	"Question Mark_32x32.png");
imageCollection32_32.InsertImage(1, "Reisekosten_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Reisekosten_32x32.png", 141);
imageCollection32_32.Images.SetKeyName(141, 
	"Reisekosten_32x32.png");
imageCollection32_32.InsertImage(1, "Save_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Save_32x32.png", 142);
imageCollection32_32.Images.SetKeyName(142, 
	"Save_32x32.png");
imageCollection32_32.InsertImage(1, "Schedule_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Schedule_32x32.png", 143);
imageCollection32_32.Images.SetKeyName(143, 
	"Schedule_32x32.png");
imageCollection32_32.InsertImage(1, "Search_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Search_32x32.png", 144);
imageCollection32_32.Images.SetKeyName(144, 
	"Search_32x32.png");
imageCollection32_32.InsertImage(1, "Serienbrief_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Serienbrief_32x32.png", 145);
imageCollection32_32.Images.SetKeyName(145, 
	"Serienbrief_32x32.png");
imageCollection32_32.InsertImage(1, "Settings_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Settings_32x32.png", 146);
imageCollection32_32.Images.SetKeyName(146, 
	"Settings_32x32.png");
imageCollection32_32.InsertImage(1, "Slide-Show_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Slide-Show_32x32.png", 147);
imageCollection32_32.Images.SetKeyName(147, 
	"Slide-Show_32x32.png");
imageCollection32_32.InsertImage(1, "Statistik-Kurzname_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Statistik-Kurzname_32x32.png", 148);
imageCollection32_32.Images.SetKeyName(148, 
	"Statistik-Kurzname_32x32.png");
imageCollection32_32.InsertImage(1, "Stundensatz_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Stundensatz_32x32.png", 149);
imageCollection32_32.Images.SetKeyName(149, 
	"Stundensatz_32x32.png");
imageCollection32_32.InsertImage(1, "Stundenübersicht_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Stundenübersicht_32x32.png", 150);
imageCollection32_32.Images.SetKeyName(150, 
	"Stundenübersicht_32x32.png");
imageCollection32_32.InsertImage(1, "Suche-Tagebuch_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Suche-Tagebuch_32x32.png", 151);
imageCollection32_32.Images.SetKeyName(151, 
	"Suche-Tagebuch_32x32.png");
imageCollection32_32.InsertImage(1, "Suche_Rechnung_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Suche_Rechnung_32x32.png", 152);
imageCollection32_32.Images.SetKeyName(152, 
	"Suche_Rechnung_32x32.png");
imageCollection32_32.InsertImage(1, "Tagebuchübersicht_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Tagebuchübersicht_32x32.png", 153);
imageCollection32_32.Images.SetKeyName(153, 
	"Tagebuchübersicht_32x32.png");
imageCollection32_32.InsertImage(1, "Tagegeldbescheinigung_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Tagegeldbescheinigung_32x32.png", 154);
imageCollection32_32.Images.SetKeyName(154, 
	"Tagegeldbescheinigung_32x32.png");
imageCollection32_32.InsertImage(1, "Tagegeldtarif_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Tagegeldtarif_32x32.png", 155);
imageCollection32_32.Images.SetKeyName(155, 
	"Tagegeldtarif_32x32.png");
imageCollection32_32.InsertImage(1, "Telephone-Green_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Telephone-Green_32x32.png", 156);
imageCollection32_32.Images.SetKeyName(156, 
	"Telephone-Green_32x32.png");
imageCollection32_32.InsertImage(1, "Templates_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Templates_32x32.png", 157);
imageCollection32_32.Images.SetKeyName(157, 
	"Templates_32x32.png");
imageCollection32_32.InsertImage(1, "Termingruppe_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Termingruppe_32x32.png", 158);
imageCollection32_32.Images.SetKeyName(158, 
	"Termingruppe_32x32.png");
imageCollection32_32.InsertImage(1, "Timer-Stop_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Timer-Stop_32x32.png", 159);
imageCollection32_32.Images.SetKeyName(159, 
	"Timer-Stop_32x32.png");
imageCollection32_32.InsertImage(1, "Titel_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Titel_32x32.png", 160);
imageCollection32_32.Images.SetKeyName(160, 
	"Titel_32x32.png");
imageCollection32_32.InsertImage(1, "Toolbox_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Toolbox_32x32.png", 161);
imageCollection32_32.Images.SetKeyName(161, 
	"Toolbox_32x32.png");
imageCollection32_32.InsertImage(1, "Trupp-eingeben_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Trupp-eingeben_32x32.png", 162);
imageCollection32_32.Images.SetKeyName(162, 
	"Trupp-eingeben_32x32.png");
imageCollection32_32.InsertImage(1, "Trupp_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Trupp_32x32.png", 163);
imageCollection32_32.Images.SetKeyName(163, 
	"Trupp_32x32.png");
imageCollection32_32.InsertImage(1, "Tätigkeitsart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Tätigkeitsart_32x32.png", 164);
imageCollection32_32.Images.SetKeyName(164, 
	"Tätigkeitsart_32x32.png");
imageCollection32_32.InsertImage(1, "User-Red-Cog_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.User-Red-Cog_32x32.png", 165);
imageCollection32_32.Images.SetKeyName(165, 
	"User-Red-Cog_32x32.png");
imageCollection32_32.InsertImage(1, "User-Red-Next_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.User-Red-Next_32x32.png", 166);
imageCollection32_32.Images.SetKeyName(166, 
	"User-Red-Next_32x32.png");
imageCollection32_32.InsertImage(1, "User-Red-Password_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.User-Red-Password_32x32.png", 167);
imageCollection32_32.Images.SetKeyName(167, 
	"User-Red-Password_32x32.png");
imageCollection32_32.InsertImage(1, "User-Red-View_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.User-Red-View_32x32.png", 168);
imageCollection32_32.Images.SetKeyName(168, 
	"User-Red-View_32x32.png");
imageCollection32_32.InsertImage(1, "User-Red_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.User-Red_32x32.png", 169);
imageCollection32_32.Images.SetKeyName(169, 
	"User-Red_32x32.png");
imageCollection32_32.InsertImage(1, "Users-Details-2_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Users-Details-2_32x32.png", 170);
imageCollection32_32.Images.SetKeyName(170, 
	"Users-Details-2_32x32.png");
imageCollection32_32.InsertImage(1, "Users-Lock-2_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Users-Lock-2_32x32.png", 171);
imageCollection32_32.Images.SetKeyName(171, 
	"Users-Lock-2_32x32.png");
imageCollection32_32.InsertImage(1, "Users-View_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Users-View_32x32.png", 172);
imageCollection32_32.Images.SetKeyName(172, 
	"Users-View_32x32.png");
imageCollection32_32.InsertImage(1, "Vendors_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Vendors_32x32.png", 173);
imageCollection32_32.Images.SetKeyName(173, 
	"Vendors_32x32.png");
imageCollection32_32.InsertImage(1, "Visualisieren_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Visualisieren_32x32.png", 174);
imageCollection32_32.Images.SetKeyName(174, 
	"Visualisieren_32x32.png");
imageCollection32_32.InsertImage(1, "Vorgangsart_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Vorgangsart_32x32.png", 175);
imageCollection32_32.Images.SetKeyName(175, 
	"Vorgangsart_32x32.png");
imageCollection32_32.InsertImage(1, "Vorschussanforderung_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Vorschussanforderung_32x32.png", 176);
imageCollection32_32.Images.SetKeyName(176, 
	"Vorschussanforderung_32x32.png");
imageCollection32_32.InsertImage(1, "Window-Arrange All_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Window-Arrange All_32x32.png", 177);
imageCollection32_32.Images.SetKeyName(177, 
	"Window-Arrange All_32x32.png");
imageCollection32_32.InsertImage(1, "Window-Close All_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Window-Close All_32x32.png", 178);
imageCollection32_32.Images.SetKeyName(178, 
	"Window-Close All_32x32.png");
imageCollection32_32.InsertImage(1, "Window-New Window_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Window-New Window_32x32.png", 179);
imageCollection32_32.Images.SetKeyName(179, 
	"Window-New Window_32x32.png");
imageCollection32_32.InsertImage(1, "Window-Tile Vertical_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Window-Tile Vertical_32x32.png", 180);
imageCollection32_32.Images.SetKeyName(180, 
	"Window-Tile Vertical_32x32.png");
imageCollection32_32.InsertImage(1, "Worker-Details_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Worker-Details_32x32.png", 181);
imageCollection32_32.Images.SetKeyName(181, 
	"Worker-Details_32x32.png");
imageCollection32_32.InsertImage(1, "Worker-Time_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Worker-Time_32x32.png", 182);
imageCollection32_32.Images.SetKeyName(182, 
	"Worker-Time_32x32.png");
imageCollection32_32.InsertImage(1, "Worker_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Worker_32x32.png", 183);
imageCollection32_32.Images.SetKeyName(183, 
	"Worker_32x32.png");
imageCollection32_32.InsertImage(1, "Zeiterfassung-bearbeiten_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Zeiterfassung-bearbeiten_32x32.png", 184);
imageCollection32_32.Images.SetKeyName(184, 
	"Zeiterfassung-bearbeiten_32x32.png");
imageCollection32_32.InsertImage(1, "base_charts.png", 
	"VELVORA.Ressource.Icons._32x32.base_charts.png", 185);
imageCollection32_32.Images.SetKeyName(185, 
	"base_charts.png");
imageCollection32_32.InsertImage(1, "change_user_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.change_user_32x32.png", 186);
imageCollection32_32.Images.SetKeyName(186, 
	"change_user_32x32.png");
imageCollection32_32.InsertImage(1, "mm-Play_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.mm-Play_32x32.png", 187);
imageCollection32_32.Images.SetKeyName(187, 
	"mm-Play_32x32.png");
imageCollection32_32.InsertImage(1, "star_gelb_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.star_gelb_32x32.png", 188);
imageCollection32_32.Images.SetKeyName(188, 
	"star_gelb_32x32.png");
imageCollection32_32.InsertImage(1, "star_weiß_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.star_weiß_32x32.png", 189);
imageCollection32_32.Images.SetKeyName(189, 
	"star_weiß_32x32.png");
imageCollection32_32.InsertImage(1, "zusaetzliche-Adressdaten_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.zusaetzliche-Adressdaten_32x32.png", 190);
imageCollection32_32.Images.SetKeyName(190, 
	"zusaetzliche-Adressdaten_32x32.png");
imageCollection32_32.InsertImage(1, "zusätzliche-auftragsdaten_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.zusätzliche-auftragsdaten_32x32.png", 191);
imageCollection32_32.Images.SetKeyName(191, 
	"zusätzliche-auftragsdaten_32x32.png");
imageCollection32_32.InsertImage(1, "zusätzliche-mitarbeiterdaten_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.zusätzliche-mitarbeiterdaten_32x32.png", 192);
imageCollection32_32.Images.SetKeyName(192, 
	"zusätzliche-mitarbeiterdaten_32x32.png");
imageCollection32_32.InsertImage(1, "Check-In_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Check-In_32x32.png", 193);
imageCollection32_32.Images.SetKeyName(193, 
	"Check-In_32x32.png");
imageCollection32_32.InsertImage(1, "Document-Tick_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Document-Tick_32x32.png", 194);
imageCollection32_32.Images.SetKeyName(194, 
	"Document-Tick_32x32.png");
imageCollection32_32.InsertImage(1, "Dokumenthistorie32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Dokumenthistorie32x32.png", 195);
imageCollection32_32.Images.SetKeyName(195, 
	"Dokumenthistorie32x32.png");
imageCollection32_32.InsertImage(1, "GEObüro_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.GEObüro_32x32.png", 196);
imageCollection32_32.Images.SetKeyName(196, 
	"GEObüro_32x32.png");
imageCollection32_32.InsertImage(1, "Label-New_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Label-New_32x32.png", 197);
imageCollection32_32.Images.SetKeyName(197, 
	"Label-New_32x32.png");
imageCollection32_32.InsertImage(1, "Book-Open_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Book-Open_32x32.png", 198);
imageCollection32_32.Images.SetKeyName(198, 
	"Book-Open_32x32.png");
imageCollection32_32.InsertImage(1, "Statement-View_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Statement-View_32x32.png", 199);
imageCollection32_32.Images.SetKeyName(199, 
	"Statement-View_32x32.png");
imageCollection32_32.InsertImage(1, "Alarm-Details_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Alarm-Details_32x32.png", 200);
imageCollection32_32.Images.SetKeyName(200, 
	"Alarm-Details_32x32.png");
imageCollection32_32.InsertImage(1, "Assistent32.png", 
	"VELVORA.Ressource.Icons._32x32.Assistent32.png", 201);
imageCollection32_32.Images.SetKeyName(201, 
	"Assistent32.png");
imageCollection32_32.InsertImage(1, "KoAssistent32.png", 
	"VELVORA.Ressource.Icons._32x32.KoAssistent32.png", 202);
imageCollection32_32.Images.SetKeyName(202, 
	"KoAssistent32.png");
imageCollection32_32.InsertImage(1, "info_search_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.info_search_32x32.png", 203);
imageCollection32_32.Images.SetKeyName(203, 
	"info_search_32x32.png");
imageCollection32_32.InsertImage(1, "Internet-Link_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Internet-Link_32x32.png", 204);
imageCollection32_32.Images.SetKeyName(204, 
	"Internet-Link_32x32.png");
imageCollection32_32.InsertImage(1, "Comment_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Comment_32x32.png", 205);
imageCollection32_32.Images.SetKeyName(205, 
	"Comment_32x32.png");
imageCollection32_32.InsertImage(1, "AuftragsübersichtAnsicht_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.AuftragsübersichtAnsicht_32x32.png", 206);
imageCollection32_32.Images.SetKeyName(206, 
	"AuftragsübersichtAnsicht_32x32.png");
imageCollection32_32.InsertImage(1, "Duplicates-Remove_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Duplicates-Remove_32x32.png", 207);
imageCollection32_32.Images.SetKeyName(207, 
	"Duplicates-Remove_32x32.png");
imageCollection32_32.InsertImage(1, "Navigation-Pane_32x32.png", 
	"VELVORA.Ressource.Icons._32x32.Navigation-Pane_32x32.png", 208);
		}

		#endregion
	}
}
