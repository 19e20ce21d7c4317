namespace VELVORA.Ressource {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie dann ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Icons16 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Icons16() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VELVORA.Ressource.Icons16", typeof(Icons16).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Überschreibt die CurrentUICulture-Eigenschaft des aktuellen Threads für alle
        ///   Ressourcenzuordnungen, die diese stark typisierte Ressourcenklasse verwenden.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static global::System.Drawing.Bitmap A3_16 {
            get {
                object obj = ResourceManager.GetObject("A3_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Abgleich_16x16 {
            get {
                object obj = ResourceManager.GetObject("Abgleich_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap About_16x16 {
            get {
                object obj = ResourceManager.GetObject("About_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Abschnitt_kopieren_16x16 {
            get {
                object obj = ResourceManager.GetObject("Abschnitt_kopieren_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Abschnittsname_16x16 {
            get {
                object obj = ResourceManager.GetObject("Abschnittsname_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Abteilung_16x16 {
            get {
                object obj = ResourceManager.GetObject("Abteilung_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Account_Categories_16x16 {
            get {
                object obj = ResourceManager.GetObject("Account_Categories_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Adress_Schriftverkehr_16x16 {
            get {
                object obj = ResourceManager.GetObject("Adress_Schriftverkehr_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Adressliste_Vorgaenge_16x16 {
            get {
                object obj = ResourceManager.GetObject("Adressliste_Vorgaenge_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Adresstyp_16x16 {
            get {
                object obj = ResourceManager.GetObject("Adresstyp_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Airbrush_16x16 {
            get {
                object obj = ResourceManager.GetObject("Airbrush_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Aktenbegleitblatt_16x16 {
            get {
                object obj = ResourceManager.GetObject("Aktenbegleitblatt_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Aktenfinder_16x16 {
            get {
                object obj = ResourceManager.GetObject("Aktenfinder_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Aktenfinder_Name_ändern_16x16 {
            get {
                object obj = ResourceManager.GetObject("Aktenfinder_Name_ändern_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Aktualisieren_16x16 {
            get {
                object obj = ResourceManager.GetObject("Aktualisieren_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Aktuelle_Termine_16x16 {
            get {
                object obj = ResourceManager.GetObject("Aktuelle_Termine_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Alarm_16x16 {
            get {
                object obj = ResourceManager.GetObject("Alarm_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Alarm_Details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Alarm-Details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap als_Email_senden_16x16 {
            get {
                object obj = ResourceManager.GetObject("als_Email_senden_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap als_Inhalt_einer_Mail_senden_16x16 {
            get {
                object obj = ResourceManager.GetObject("als_Inhalt_einer_Mail_senden_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Als_Stammadresse_16x16 {
            get {
                object obj = ResourceManager.GetObject("Als_Stammadresse_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Als_Unteradresse_16x16 {
            get {
                object obj = ResourceManager.GetObject("Als_Unteradresse_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Ansatz_anzeigen_16x16 {
            get {
                object obj = ResourceManager.GetObject("Ansatz_anzeigen_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Ansatz_erzeugen_16x16 {
            get {
                object obj = ResourceManager.GetObject("Ansatz_erzeugen_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap ansatzbaustein_16x16 {
            get {
                object obj = ResourceManager.GetObject("ansatzbaustein_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Archive_16x16 {
            get {
                object obj = ResourceManager.GetObject("Archive_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Archive_Lock_16x16 {
            get {
                object obj = ResourceManager.GetObject("Archive_Lock_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Archive_New_16x16 {
            get {
                object obj = ResourceManager.GetObject("Archive_New_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Archive_Unlock_16x16 {
            get {
                object obj = ResourceManager.GetObject("Archive_Unlock_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Artikelstamm_16x16 {
            get {
                object obj = ResourceManager.GetObject("Artikelstamm_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Assets_New_16x16 {
            get {
                object obj = ResourceManager.GetObject("Assets_New_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Assets_Options_16x16 {
            get {
                object obj = ResourceManager.GetObject("Assets_Options_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Assets_Tick_16x16 {
            get {
                object obj = ResourceManager.GetObject("Assets_Tick_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Auction_16x16 {
            get {
                object obj = ResourceManager.GetObject("Auction_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Aufgabenliste_16x16 {
            get {
                object obj = ResourceManager.GetObject("Aufgabenliste_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Auftrag_Warning_Red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Auftrag_Warning_Red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Auftragsart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Auftragsart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Auftragsnummer_ändern_16x16 {
            get {
                object obj = ResourceManager.GetObject("Auftragsnummer_ändern_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap AuftragsübersichtAnsicht_16x16 {
            get {
                object obj = ResourceManager.GetObject("AuftragsübersichtAnsicht_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Auslagenart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Auslagenart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Aussendiensttage_16x16 {
            get {
                object obj = ResourceManager.GetObject("Aussendiensttage_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Back_16x16 {
            get {
                object obj = ResourceManager.GetObject("Back_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Bank_16x16 {
            get {
                object obj = ResourceManager.GetObject("Bank_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap BeginnEndeOrt_16x16 {
            get {
                object obj = ResourceManager.GetObject("BeginnEndeOrt_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Begründung_16x16 {
            get {
                object obj = ResourceManager.GetObject("Begründung_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Bemerkungsart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Bemerkungsart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Book_currency_green_16x16 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_green_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Book_currency_grey_16x16 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_grey_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Book_currency_lightgreen_16x16 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_lightgreen_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Book_currency_lightpurple_16x16 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_lightpurple_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Book_currency_purple_16x16 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_purple_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Book_currency_red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Book_Open_16x16 {
            get {
                object obj = ResourceManager.GetObject("Book_Open_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Budget_16x16 {
            get {
                object obj = ResourceManager.GetObject("Budget_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Budget_Information_16x16 {
            get {
                object obj = ResourceManager.GetObject("Budget_Information_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Business_Cards_16x16 {
            get {
                object obj = ResourceManager.GetObject("Business_Cards_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Button_Blue_Back_16x16 {
            get {
                object obj = ResourceManager.GetObject("Button_Blue_Back_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Button_Blue_Forward_16x16 {
            get {
                object obj = ResourceManager.GetObject("Button_Blue_Forward_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Calendar_16x16 {
            get {
                object obj = ResourceManager.GetObject("Calendar_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Calendar_Dates_Adjust_16x16 {
            get {
                object obj = ResourceManager.GetObject("Calendar_Dates_Adjust_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Calendar_Search_16x16 {
            get {
                object obj = ResourceManager.GetObject("Calendar_Search_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Calendar_User_16x16 {
            get {
                object obj = ResourceManager.GetObject("Calendar_User_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Camera_16x16 {
            get {
                object obj = ResourceManager.GetObject("Camera_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Cancel_16x16 {
            get {
                object obj = ResourceManager.GetObject("Cancel_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Car_16x16 {
            get {
                object obj = ResourceManager.GetObject("Car_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Card_Add_16x16 {
            get {
                object obj = ResourceManager.GetObject("Card-Add_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Cash_Count_16x16 {
            get {
                object obj = ResourceManager.GetObject("Cash_Count_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap CD_Permission_16x16 {
            get {
                object obj = ResourceManager.GetObject("CD_Permission_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap CD_Search_16x16 {
            get {
                object obj = ResourceManager.GetObject("CD_Search_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap change_user_16x16 {
            get {
                object obj = ResourceManager.GetObject("change_user_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Chart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Chart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Chart_Area_16x16 {
            get {
                object obj = ResourceManager.GetObject("Chart_Area_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Chart_Pie_16x16 {
            get {
                object obj = ResourceManager.GetObject("Chart_Pie_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Chart_Pivot_16x16 {
            get {
                object obj = ResourceManager.GetObject("Chart_Pivot_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Check_In_16x16 {
            get {
                object obj = ResourceManager.GetObject("Check_In_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Clock_Currency_16x16 {
            get {
                object obj = ResourceManager.GetObject("Clock_Currency_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Clock_delete_16x16 {
            get {
                object obj = ResourceManager.GetObject("Clock_delete_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Clock_Details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Clock_Details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Clock_Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Clock_Edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Clock_Share_16x16 {
            get {
                object obj = ResourceManager.GetObject("Clock_Share_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Clock_Stamp_Red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Clock_Stamp_Red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Comment_16x16 {
            get {
                object obj = ResourceManager.GetObject("Comment_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Company_Details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Company_Details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Contact_16x16 {
            get {
                object obj = ResourceManager.GetObject("Contact_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Contact_Archive16x16 {
            get {
                object obj = ResourceManager.GetObject("Contact_Archive16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Contact_Clear16x16 {
            get {
                object obj = ResourceManager.GetObject("Contact_Clear16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Contact_Delete_16x16 {
            get {
                object obj = ResourceManager.GetObject("Contact_Delete_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Contact_Search_16x16 {
            get {
                object obj = ResourceManager.GetObject("Contact_Search_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Copy_16x16 {
            get {
                object obj = ResourceManager.GetObject("Copy_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Credit_Note_Remove_16x16 {
            get {
                object obj = ResourceManager.GetObject("Credit_Note_Remove_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Cut_16x16 {
            get {
                object obj = ResourceManager.GetObject("Cut_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Database_Refresh_16x16 {
            get {
                object obj = ResourceManager.GetObject("Database-Refresh_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Database_Run_16x16 {
            get {
                object obj = ResourceManager.GetObject("Database_Run_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Database_Wizard_16x16 {
            get {
                object obj = ResourceManager.GetObject("Database_Wizard_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Date_Time_16x16 {
            get {
                object obj = ResourceManager.GetObject("Date_Time_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Datenbank_Export_16x16 {
            get {
                object obj = ResourceManager.GetObject("Datenbank_Export_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Datenbank_Import_16x16 {
            get {
                object obj = ResourceManager.GetObject("Datenbank_Import_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Datenbankbereinigng_16x16 {
            get {
                object obj = ResourceManager.GetObject("Datenbankbereinigng_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Delete_Red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Delete_Red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Dienstplan_16x16 {
            get {
                object obj = ResourceManager.GetObject("Dienstplan_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Dienstreise_16x16 {
            get {
                object obj = ResourceManager.GetObject("Dienstreise_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Document_Add_16x16 {
            get {
                object obj = ResourceManager.GetObject("Document_Add_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Document_Tick_16x16 {
            get {
                object obj = ResourceManager.GetObject("Document_Tick_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Dokument_erneut_bearbeiten_16x16 {
            get {
                object obj = ResourceManager.GetObject("Dokument_erneut_bearbeiten_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Dokumenthistorie16x16 {
            get {
                object obj = ResourceManager.GetObject("Dokumenthistorie16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Druckart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Druckart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Duplicates_Remove_16x16 {
            get {
                object obj = ResourceManager.GetObject("Duplicates_Remove_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap e_mail_16x16 {
            get {
                object obj = ResourceManager.GetObject("e_mail_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Einsatzplanung_16x16 {
            get {
                object obj = ResourceManager.GetObject("Einsatzplanung_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Employees_16x16 {
            get {
                object obj = ResourceManager.GetObject("Employees_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Employees_Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Employees_Edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Erlösart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Erlösart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Exit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Exit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Fax_blue_16x16 {
            get {
                object obj = ResourceManager.GetObject("Fax_blue_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Firma_16x16 {
            get {
                object obj = ResourceManager.GetObject("Firma_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Closed_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Closed_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Closed_blue_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Closed_blue_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Closed_red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Closed_red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Copy_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Copy_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Delete_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Delete_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Drafts_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Drafts_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_New_blue_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_New_blue_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Open_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Open_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Open_blue_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Open_blue_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Open_red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Open_red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Out_Box_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Out_Box_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Search_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Search_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Tick_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder-Tick_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Folder_Up_Level_16x16 {
            get {
                object obj = ResourceManager.GetObject("Folder_Up_Level_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Format_Currency_16x16 {
            get {
                object obj = ResourceManager.GetObject("Format_Currency_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Forward_16x16 {
            get {
                object obj = ResourceManager.GetObject("Forward_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Funktion_16x16 {
            get {
                object obj = ResourceManager.GetObject("Funktion_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap GEOgraf_16 {
            get {
                object obj = ResourceManager.GetObject("GEOgraf_16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Geplante_Termine_16x16 {
            get {
                object obj = ResourceManager.GetObject("Geplante_Termine_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap GPS_16x16 {
            get {
                object obj = ResourceManager.GetObject("GPS_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Hamburger {
            get {
                object obj = ResourceManager.GetObject("Hamburger", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Help_16x16 {
            get {
                object obj = ResourceManager.GetObject("Help_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap History_16x16 {
            get {
                object obj = ResourceManager.GetObject("History_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Home_delete_16x16 {
            get {
                object obj = ResourceManager.GetObject("Home_delete_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Home_save_16x16 {
            get {
                object obj = ResourceManager.GetObject("Home_save_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Honorartafel_16x16 {
            get {
                object obj = ResourceManager.GetObject("Honorartafel_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Image_Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Image_Edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap info_search_16x16 {
            get {
                object obj = ResourceManager.GetObject("info_search_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Information_16x16 {
            get {
                object obj = ResourceManager.GetObject("Information_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Information_red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Information_red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Instrument_16x16 {
            get {
                object obj = ResourceManager.GetObject("Instrument_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Internet_Link_16x16 {
            get {
                object obj = ResourceManager.GetObject("Internet_Link_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Kfz_Einsatz_16x16 {
            get {
                object obj = ResourceManager.GetObject("Kfz_Einsatz_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Kontenplan_16x16 {
            get {
                object obj = ResourceManager.GetObject("Kontenplan_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Kraftfahrzeug_16x16 {
            get {
                object obj = ResourceManager.GetObject("Kraftfahrzeug_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Label_New_16x16 {
            get {
                object obj = ResourceManager.GetObject("Label_New_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Lock_16x16 {
            get {
                object obj = ResourceManager.GetObject("Lock_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Lohndaten_exportieren_16x16 {
            get {
                object obj = ResourceManager.GetObject("Lohndaten_exportieren_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Mail_Attach_Item_16x16 {
            get {
                object obj = ResourceManager.GetObject("Mail_Attach_Item_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap MIME_Excel_16x16 {
            get {
                object obj = ResourceManager.GetObject("MIME_Excel_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap MIME_Outlook_16x16 {
            get {
                object obj = ResourceManager.GetObject("MIME_Outlook_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap MIME_Word_16x16 {
            get {
                object obj = ResourceManager.GetObject("MIME_Word_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Minus_16x16 {
            get {
                object obj = ResourceManager.GetObject("Minus_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Mitarbeitergruppe_16x16 {
            get {
                object obj = ResourceManager.GetObject("Mitarbeitergruppe_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Mobile_Phone_16x16 {
            get {
                object obj = ResourceManager.GetObject("Mobile_Phone_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Navigation_Pane_16x16 {
            get {
                object obj = ResourceManager.GetObject("Navigation_Pane_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Nebenkosten_erfassen_16x16 {
            get {
                object obj = ResourceManager.GetObject("Nebenkosten_erfassen_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Nebenkostenart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Nebenkostenart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Nebenkostengruppe_16x16 {
            get {
                object obj = ResourceManager.GetObject("Nebenkostengruppe_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Network_Entire_16x16 {
            get {
                object obj = ResourceManager.GetObject("Network_Entire_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap neue_Unteradresse_16x16 {
            get {
                object obj = ResourceManager.GetObject("neue_Unteradresse_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap New_16x16 {
            get {
                object obj = ResourceManager.GetObject("New_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Notebook_Green_Details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Green_Details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Notebook_Green_Warning_16x16 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Green_Warning_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Notebook_Red_16x16 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Notebook_Red_Delete_16x16 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Red_Delete_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Notebook_Red_Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Red_Edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Notebook_Red_View_16x16 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Red_View_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Notes_16x16 {
            get {
                object obj = ResourceManager.GetObject("Notes_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Open_16x16 {
            get {
                object obj = ResourceManager.GetObject("Open_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Outlook_synchronisieren_16x16 {
            get {
                object obj = ResourceManager.GetObject("Outlook_synchronisieren_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Page_Invert_16x16 {
            get {
                object obj = ResourceManager.GetObject("Page_Invert_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Paste_16x16 {
            get {
                object obj = ResourceManager.GetObject("Paste_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap PC_16x16 {
            get {
                object obj = ResourceManager.GetObject("PC_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap PC_Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("PC_Edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap PC_Information_16x16 {
            get {
                object obj = ResourceManager.GetObject("PC_Information_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap PC_Internet_16x16 {
            get {
                object obj = ResourceManager.GetObject("PC_Internet_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap PC_View_16x16 {
            get {
                object obj = ResourceManager.GetObject("PC_View_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap PC_Watch_16x16 {
            get {
                object obj = ResourceManager.GetObject("PC_Watch_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Personal_Monatsliste_16x16 {
            get {
                object obj = ResourceManager.GetObject("Personal_Monatsliste_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Pkw_Km_16x16 {
            get {
                object obj = ResourceManager.GetObject("Pkw_Km_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Plus_16x16 {
            get {
                object obj = ResourceManager.GetObject("Plus_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Preview_16x16 {
            get {
                object obj = ResourceManager.GetObject("Preview_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Print_16x16 {
            get {
                object obj = ResourceManager.GetObject("Print_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Print_All_Pages_16x16 {
            get {
                object obj = ResourceManager.GetObject("Print_All_Pages_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Print_Details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Print_Details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Print_Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Print_Edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Print_gelb_16x16 {
            get {
                object obj = ResourceManager.GetObject("Print_gelb_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Print_gruen_16x16 {
            get {
                object obj = ResourceManager.GetObject("Print_gruen_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Print_rot_16x16 {
            get {
                object obj = ResourceManager.GetObject("Print_rot_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Process_Edit_16x16 {
            get {
                object obj = ResourceManager.GetObject("Process_Edit_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Process_Search_16x16 {
            get {
                object obj = ResourceManager.GetObject("Process_Search_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Recent_16x16 {
            get {
                object obj = ResourceManager.GetObject("Recent_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Rechnungsdaten_importieren_16x16 {
            get {
                object obj = ResourceManager.GetObject("Rechnungsdaten_importieren_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Reisekosten_16x16 {
            get {
                object obj = ResourceManager.GetObject("Reisekosten_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Rename_16x16 {
            get {
                object obj = ResourceManager.GetObject("Rename_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap sale_item_16x16 {
            get {
                object obj = ResourceManager.GetObject("sale_item_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Save_16x16 {
            get {
                object obj = ResourceManager.GetObject("Save_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Save_details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Save_details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Scanner_16x16 {
            get {
                object obj = ResourceManager.GetObject("Scanner_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Search_16x16 {
            get {
                object obj = ResourceManager.GetObject("Search_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Serienbrief_16x16 {
            get {
                object obj = ResourceManager.GetObject("Serienbrief_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Settings_16x16 {
            get {
                object obj = ResourceManager.GetObject("Settings_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Signal_0_16x16 {
            get {
                object obj = ResourceManager.GetObject("Signal_0_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Signal_1_16x16 {
            get {
                object obj = ResourceManager.GetObject("Signal_1_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Signal_2_16x16 {
            get {
                object obj = ResourceManager.GetObject("Signal_2_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Signal_3_16x16 {
            get {
                object obj = ResourceManager.GetObject("Signal_3_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Signal_4_16x16 {
            get {
                object obj = ResourceManager.GetObject("Signal_4_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Signal_5_16x16 {
            get {
                object obj = ResourceManager.GetObject("Signal_5_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Slide_Show_16x16 {
            get {
                object obj = ResourceManager.GetObject("Slide_Show_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Stammadresse_16x16 {
            get {
                object obj = ResourceManager.GetObject("Stammadresse_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap star_gelb_16x16 {
            get {
                object obj = ResourceManager.GetObject("star_gelb_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap star_weiß_16x16 {
            get {
                object obj = ResourceManager.GetObject("star_weiß_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Statement_View_16x16 {
            get {
                object obj = ResourceManager.GetObject("Statement_View_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Statistik_Kurzname_16x16 {
            get {
                object obj = ResourceManager.GetObject("Statistik_Kurzname_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap status_einfach_16x16 {
            get {
                object obj = ResourceManager.GetObject("status_einfach_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap status_red_16x16 {
            get {
                object obj = ResourceManager.GetObject("status_red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap status_yellow_16x16 {
            get {
                object obj = ResourceManager.GetObject("status_yellow_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Stundensatz_16x16 {
            get {
                object obj = ResourceManager.GetObject("Stundensatz_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Stundenübersicht_16x16 {
            get {
                object obj = ResourceManager.GetObject("Stundenübersicht_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Suche_Rechnung_16x16 {
            get {
                object obj = ResourceManager.GetObject("Suche_Rechnung_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Suche_Tagebuch_16x16 {
            get {
                object obj = ResourceManager.GetObject("Suche_Tagebuch_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Tagebuchübersicht_16x16 {
            get {
                object obj = ResourceManager.GetObject("Tagebuchübersicht_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Tagegeldbescheinigung_16x16 {
            get {
                object obj = ResourceManager.GetObject("Tagegeldbescheinigung_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Tagegeldtarif_16x16 {
            get {
                object obj = ResourceManager.GetObject("Tagegeldtarif_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Task_16x16 {
            get {
                object obj = ResourceManager.GetObject("Task_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Task_Add_16x16 {
            get {
                object obj = ResourceManager.GetObject("Task-Add_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Task_Schedule_16x16 {
            get {
                object obj = ResourceManager.GetObject("Task_Schedule_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Tätigkeitsart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Tätigkeitsart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Telephone_blue_16x16 {
            get {
                object obj = ResourceManager.GetObject("Telephone_blue_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Telephone_Green_16x16 {
            get {
                object obj = ResourceManager.GetObject("Telephone_Green_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Templates_16x16 {
            get {
                object obj = ResourceManager.GetObject("Templates_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Termingruppe_16x16 {
            get {
                object obj = ResourceManager.GetObject("Termingruppe_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Tick_16x16 {
            get {
                object obj = ResourceManager.GetObject("Tick_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Timer_Stop_16x16 {
            get {
                object obj = ResourceManager.GetObject("Timer_Stop_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Titel_16x16 {
            get {
                object obj = ResourceManager.GetObject("Titel_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Toolbox_16x16 {
            get {
                object obj = ResourceManager.GetObject("Toolbox_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Trupp_16x16 {
            get {
                object obj = ResourceManager.GetObject("Trupp_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Trupp_eingeben_16x16 {
            get {
                object obj = ResourceManager.GetObject("Trupp_eingeben_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap User_Permission_16x16 {
            get {
                object obj = ResourceManager.GetObject("User_Permission_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap User_Red_16x16 {
            get {
                object obj = ResourceManager.GetObject("User_Red_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap User_Red_Cog_16x16 {
            get {
                object obj = ResourceManager.GetObject("User_Red_Cog_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap User_Red_Next_16x16 {
            get {
                object obj = ResourceManager.GetObject("User_Red_Next_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap User_Red_Password_16x16 {
            get {
                object obj = ResourceManager.GetObject("User_Red_Password_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap User_Red_View_16x16 {
            get {
                object obj = ResourceManager.GetObject("User_Red_View_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Users_Lock_2_16x16 {
            get {
                object obj = ResourceManager.GetObject("Users_Lock_2_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Users_View_16x16 {
            get {
                object obj = ResourceManager.GetObject("Users_View_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Vendors_16x16 {
            get {
                object obj = ResourceManager.GetObject("Vendors_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Visualisieren_16x16 {
            get {
                object obj = ResourceManager.GetObject("Visualisieren_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap VisualisierenWeb_16x16 {
            get {
                object obj = ResourceManager.GetObject("VisualisierenWeb_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Vorgang_anlegen_16x16 {
            get {
                object obj = ResourceManager.GetObject("Vorgang_anlegen_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Vorgang_starten_16x16 {
            get {
                object obj = ResourceManager.GetObject("Vorgang_starten_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Vorgangsart_16x16 {
            get {
                object obj = ResourceManager.GetObject("Vorgangsart_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Vorschussanforderung_16x16 {
            get {
                object obj = ResourceManager.GetObject("Vorschussanforderung_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Warning_16x16 {
            get {
                object obj = ResourceManager.GetObject("Warning_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Win10_Share {
            get {
                object obj = ResourceManager.GetObject("Win10_Share", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Window_Arrange_All_16x16 {
            get {
                object obj = ResourceManager.GetObject("Window_Arrange_All_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Window_Close_All_16x16 {
            get {
                object obj = ResourceManager.GetObject("Window_Close_All_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Window_New_16x16 {
            get {
                object obj = ResourceManager.GetObject("Window_New_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Window_New_Window_16x16 {
            get {
                object obj = ResourceManager.GetObject("Window_New_Window_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Window_Tile_Vertical_16x16 {
            get {
                object obj = ResourceManager.GetObject("Window_Tile_Vertical_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Worker_16x16 {
            get {
                object obj = ResourceManager.GetObject("Worker_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Worker_Details_16x16 {
            get {
                object obj = ResourceManager.GetObject("Worker_Details_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Worker_Time_16x16 {
            get {
                object obj = ResourceManager.GetObject("Worker_Time_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap Zeiterfassung_bearbeiten_16x16 {
            get {
                object obj = ResourceManager.GetObject("Zeiterfassung_bearbeiten_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap zusaetzliche_Adressdaten_16x16 {
            get {
                object obj = ResourceManager.GetObject("zusaetzliche_Adressdaten_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap zusätzliche_auftragsdaten_16x16 {
            get {
                object obj = ResourceManager.GetObject("zusätzliche_auftragsdaten_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap zusätzliche_mitarbeiterdaten_16x16 {
            get {
                object obj = ResourceManager.GetObject("zusätzliche_mitarbeiterdaten_16x16", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
