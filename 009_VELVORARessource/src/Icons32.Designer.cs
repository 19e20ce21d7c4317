namespace VELVORA.Ressource {
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    // Diese Klasse wurde von der StronglyTypedResourceBuilder automatisch generiert
    // -Klasse über ein Tool wie ResGen oder Visual Studio automatisch generiert.
    // Um einen Member hinzuzufügen oder zu entfernen, bearbeiten Sie die .ResX-Datei und führen Sie ResGen
    // mit der /str-Option erneut aus, oder Sie erstellen Ihr VS-Projekt neu.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "18.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Icons32 {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Icons32() {
        }
        
        /// <summary>
        ///   Gibt die zwischengespeicherte ResourceManager-Instanz zurück, die von dieser Klasse verwendet wird.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VELVORA.Ressource.Icons32", typeof(Icons32).Assembly);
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
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Icon ähnlich.
        /// </summary>
        public static global::System.Drawing.Icon _1382_cogs {
            get {
                object obj = ResourceManager.GetObject("_1382_cogs", resourceCulture);
                return ((global::System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Abgleich_32x32 {
            get {
                object obj = ResourceManager.GetObject("Abgleich_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap About_32x32 {
            get {
                object obj = ResourceManager.GetObject("About_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Abteilung_32x32 {
            get {
                object obj = ResourceManager.GetObject("Abteilung_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Account_Categories_32x32 {
            get {
                object obj = ResourceManager.GetObject("Account_Categories_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Adress_Schriftverkehr_32x32 {
            get {
                object obj = ResourceManager.GetObject("Adress_Schriftverkehr_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Adressliste_Vorgaenge_32x32 {
            get {
                object obj = ResourceManager.GetObject("Adressliste_Vorgaenge_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Adresstyp_32x32 {
            get {
                object obj = ResourceManager.GetObject("Adresstyp_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Airbrush_32x32 {
            get {
                object obj = ResourceManager.GetObject("Airbrush_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Aktenbegleitblatt_32x32 {
            get {
                object obj = ResourceManager.GetObject("Aktenbegleitblatt_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Aktenfinder_32x32 {
            get {
                object obj = ResourceManager.GetObject("Aktenfinder_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Aktualisieren_32x32 {
            get {
                object obj = ResourceManager.GetObject("Aktualisieren_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Aktuelle_Termine_32x32 {
            get {
                object obj = ResourceManager.GetObject("Aktuelle_Termine_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Alarm_32x32 {
            get {
                object obj = ResourceManager.GetObject("Alarm_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Alarm_Details_32x32 {
            get {
                object obj = ResourceManager.GetObject("Alarm-Details_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Artikelstamm_32x32 {
            get {
                object obj = ResourceManager.GetObject("Artikelstamm_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Assets_New_32x32 {
            get {
                object obj = ResourceManager.GetObject("Assets_New_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Assets_Options_32x32 {
            get {
                object obj = ResourceManager.GetObject("Assets_Options_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Assets_Tick_32x32 {
            get {
                object obj = ResourceManager.GetObject("Assets_Tick_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Attachment_32x32 {
            get {
                object obj = ResourceManager.GetObject("Attachment_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Auction_32x32 {
            get {
                object obj = ResourceManager.GetObject("Auction_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Aufgabenliste_32x32 {
            get {
                object obj = ResourceManager.GetObject("Aufgabenliste_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Auftragsart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Auftragsart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap AuftragsübersichtAnsicht_32x32 {
            get {
                object obj = ResourceManager.GetObject("AuftragsübersichtAnsicht_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Auslagenart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Auslagenart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Aussendiensttage_32x32 {
            get {
                object obj = ResourceManager.GetObject("Aussendiensttage_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Back_32x32 {
            get {
                object obj = ResourceManager.GetObject("Back_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Bank_32x32 {
            get {
                object obj = ResourceManager.GetObject("Bank_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap base_charts {
            get {
                object obj = ResourceManager.GetObject("base_charts", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap BeginnEndeOrt_32x32 {
            get {
                object obj = ResourceManager.GetObject("BeginnEndeOrt_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Begründung_32x32 {
            get {
                object obj = ResourceManager.GetObject("Begründung_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Bemerkungsart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Bemerkungsart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_currency_green_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_green_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_currency_grey_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_grey_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_currency_lightgreen_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_lightgreen_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_currency_lightpurple_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_lightpurple_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_currency_purple_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_purple_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_currency_red_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_red_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_currency_yellow_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_currency_yellow_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Book_Open_32x32 {
            get {
                object obj = ResourceManager.GetObject("Book_Open_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Budget_32x32 {
            get {
                object obj = ResourceManager.GetObject("Budget_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Budget_Information_32x32 {
            get {
                object obj = ResourceManager.GetObject("Budget_Information_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Business_Cards_32x32 {
            get {
                object obj = ResourceManager.GetObject("Business_Cards_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Button_Blue_Back_32x32 {
            get {
                object obj = ResourceManager.GetObject("Button_Blue_Back_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Button_Blue_Forward_32x32 {
            get {
                object obj = ResourceManager.GetObject("Button_Blue_Forward_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Calendar_32x32 {
            get {
                object obj = ResourceManager.GetObject("Calendar_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Calendar_Dates_Adjust_32x32 {
            get {
                object obj = ResourceManager.GetObject("Calendar_Dates_Adjust_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Calendar_Search_32x32 {
            get {
                object obj = ResourceManager.GetObject("Calendar_Search_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Calendar_User_32x32 {
            get {
                object obj = ResourceManager.GetObject("Calendar_User_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Card_Add_32x32 {
            get {
                object obj = ResourceManager.GetObject("Card-Add_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Cash_Count_32x32 {
            get {
                object obj = ResourceManager.GetObject("Cash_Count_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap CD_Permission_32x32 {
            get {
                object obj = ResourceManager.GetObject("CD_Permission_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap CD_Search_32x32 {
            get {
                object obj = ResourceManager.GetObject("CD_Search_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap change_user_32x32 {
            get {
                object obj = ResourceManager.GetObject("change_user_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Chart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Chart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Chart_Area_32x32 {
            get {
                object obj = ResourceManager.GetObject("Chart_Area_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Chart_Pie_32x32 {
            get {
                object obj = ResourceManager.GetObject("Chart_Pie_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Chart_Pivot_32x32 {
            get {
                object obj = ResourceManager.GetObject("Chart_Pivot_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Check_In_32x32 {
            get {
                object obj = ResourceManager.GetObject("Check_In_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Clock_Currency_32x32 {
            get {
                object obj = ResourceManager.GetObject("Clock_Currency_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Clock_delete_32x32 {
            get {
                object obj = ResourceManager.GetObject("Clock_delete_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Clock_Details_32x32 {
            get {
                object obj = ResourceManager.GetObject("Clock_Details_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Clock_Edit_32x32 {
            get {
                object obj = ResourceManager.GetObject("Clock_Edit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Clock_Share_32x32 {
            get {
                object obj = ResourceManager.GetObject("Clock_Share_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Clock_Stamp_Red_32x32 {
            get {
                object obj = ResourceManager.GetObject("Clock_Stamp_Red_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Close_32x32 {
            get {
                object obj = ResourceManager.GetObject("Close_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Comment_32x32 {
            get {
                object obj = ResourceManager.GetObject("Comment_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Company_Details_32x32 {
            get {
                object obj = ResourceManager.GetObject("Company_Details_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Contact_32x32 {
            get {
                object obj = ResourceManager.GetObject("Contact_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Contact_Delete_32x32 {
            get {
                object obj = ResourceManager.GetObject("Contact_Delete_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Contact_Search_32x32 {
            get {
                object obj = ResourceManager.GetObject("Contact_Search_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Contact_Tick_32x32 {
            get {
                object obj = ResourceManager.GetObject("Contact_Tick_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Control_Check_Box_32x32 {
            get {
                object obj = ResourceManager.GetObject("Control_Check_Box_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Copy_32x32 {
            get {
                object obj = ResourceManager.GetObject("Copy_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Credit_Note_Remove_32x32 {
            get {
                object obj = ResourceManager.GetObject("Credit_Note_Remove_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Cut_32x32 {
            get {
                object obj = ResourceManager.GetObject("Cut_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Database_Refresh_32x32 {
            get {
                object obj = ResourceManager.GetObject("Database-Refresh_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Database_Run_32x32 {
            get {
                object obj = ResourceManager.GetObject("Database_Run_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Database_Wizard_32x32 {
            get {
                object obj = ResourceManager.GetObject("Database_Wizard_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Date_Time_32x32 {
            get {
                object obj = ResourceManager.GetObject("Date_Time_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Datenbank_Export_32x32 {
            get {
                object obj = ResourceManager.GetObject("Datenbank_Export_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Datenbank_Import_32x32 {
            get {
                object obj = ResourceManager.GetObject("Datenbank_Import_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Datenbankbereinigng_32x32 {
            get {
                object obj = ResourceManager.GetObject("Datenbankbereinigng_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Delete_Red_32x32 {
            get {
                object obj = ResourceManager.GetObject("Delete_Red_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Dienstplan_32x32 {
            get {
                object obj = ResourceManager.GetObject("Dienstplan_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Dienstreise_32x32 {
            get {
                object obj = ResourceManager.GetObject("Dienstreise_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Document_Add_32x32 {
            get {
                object obj = ResourceManager.GetObject("Document_Add_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Document_Tick_32x32 {
            get {
                object obj = ResourceManager.GetObject("Document_Tick_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Dokumenthistorie32x32 {
            get {
                object obj = ResourceManager.GetObject("Dokumenthistorie32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Druckart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Druckart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Duplicates_Remove_32x32 {
            get {
                object obj = ResourceManager.GetObject("Duplicates_Remove_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Einsatzplanung_32x32 {
            get {
                object obj = ResourceManager.GetObject("Einsatzplanung_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Erlösart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Erlösart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Error_32x32 {
            get {
                object obj = ResourceManager.GetObject("Error_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Exit_32x32 {
            get {
                object obj = ResourceManager.GetObject("Exit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Find_32x32 {
            get {
                object obj = ResourceManager.GetObject("Find_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Firma_32x32 {
            get {
                object obj = ResourceManager.GetObject("Firma_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap First_Aid_Kit_32x32 {
            get {
                object obj = ResourceManager.GetObject("First_Aid_Kit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Folder_Closed_32x32 {
            get {
                object obj = ResourceManager.GetObject("Folder_Closed_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Folder_Closed_red_32x32 {
            get {
                object obj = ResourceManager.GetObject("Folder_Closed_red_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Folder_Copy_32x32 {
            get {
                object obj = ResourceManager.GetObject("Folder_Copy_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Folder_Delete_32x32 {
            get {
                object obj = ResourceManager.GetObject("Folder_Delete_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Folder_Details_32x32 {
            get {
                object obj = ResourceManager.GetObject("Folder_Details_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Folder_Open_32x32 {
            get {
                object obj = ResourceManager.GetObject("Folder-Open_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Folder_Search_32x32 {
            get {
                object obj = ResourceManager.GetObject("Folder_Search_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Format_Currency_32x32 {
            get {
                object obj = ResourceManager.GetObject("Format_Currency_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Forward_32x32 {
            get {
                object obj = ResourceManager.GetObject("Forward_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Funktion_32x32 {
            get {
                object obj = ResourceManager.GetObject("Funktion_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap GEOgraf_32 {
            get {
                object obj = ResourceManager.GetObject("GEOgraf_32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Geplante_Termine_32x32 {
            get {
                object obj = ResourceManager.GetObject("Geplante_Termine_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Hamburger {
            get {
                object obj = ResourceManager.GetObject("Hamburger", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Help_32x32 {
            get {
                object obj = ResourceManager.GetObject("Help_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap History_32x32 {
            get {
                object obj = ResourceManager.GetObject("History_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Honorartafel_32x32 {
            get {
                object obj = ResourceManager.GetObject("Honorartafel_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Image_Edit_32x32 {
            get {
                object obj = ResourceManager.GetObject("Image_Edit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Information_32x32 {
            get {
                object obj = ResourceManager.GetObject("Information_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Instrument_32x32 {
            get {
                object obj = ResourceManager.GetObject("Instrument_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Internet_Link_32x32 {
            get {
                object obj = ResourceManager.GetObject("Internet-Link_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Kfz_Einsatz_32x32 {
            get {
                object obj = ResourceManager.GetObject("Kfz_Einsatz_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Kontenplan_32x32 {
            get {
                object obj = ResourceManager.GetObject("Kontenplan_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Kraftfahrzeug_32x32 {
            get {
                object obj = ResourceManager.GetObject("Kraftfahrzeug_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Label_New_32x32 {
            get {
                object obj = ResourceManager.GetObject("Label_New_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Layaway_Edit_32x32 {
            get {
                object obj = ResourceManager.GetObject("Layaway_Edit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Lock_32x32 {
            get {
                object obj = ResourceManager.GetObject("Lock_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Lohndaten_exportieren_32x32 {
            get {
                object obj = ResourceManager.GetObject("Lohndaten_exportieren_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Mail_Attach_Item_32x32 {
            get {
                object obj = ResourceManager.GetObject("Mail_Attach_Item_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Mehrfachauswahl_32x32 {
            get {
                object obj = ResourceManager.GetObject("Mehrfachauswahl_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap MIME_Excel_32x32 {
            get {
                object obj = ResourceManager.GetObject("MIME_Excel_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Mitarbeitergruppe_32x32 {
            get {
                object obj = ResourceManager.GetObject("Mitarbeitergruppe_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap mm_Play_32x32 {
            get {
                object obj = ResourceManager.GetObject("mm_Play_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Navigation_Pane_32x32 {
            get {
                object obj = ResourceManager.GetObject("Navigation_Pane_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Nebenkosten_erfassen_32x32 {
            get {
                object obj = ResourceManager.GetObject("Nebenkosten_erfassen_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Nebenkostenart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Nebenkostenart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Nebenkostengruppe_32x32 {
            get {
                object obj = ResourceManager.GetObject("Nebenkostengruppe_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Network_Entire_32x32 {
            get {
                object obj = ResourceManager.GetObject("Network_Entire_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap New_32x32 {
            get {
                object obj = ResourceManager.GetObject("New_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Notebook_Green_Details_32x32 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Green_Details_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Notebook_Green_Warning_32x32 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Green_Warning_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Notebook_Red_32x32 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Red_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Notebook_Red_Delete_32x32 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Red_Delete_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Notebook_Red_View_32x32 {
            get {
                object obj = ResourceManager.GetObject("Notebook_Red_View_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Outlook_synchronisieren_32x32 {
            get {
                object obj = ResourceManager.GetObject("Outlook_synchronisieren_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Page_Invert_32x32 {
            get {
                object obj = ResourceManager.GetObject("Page_Invert_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Paste_32x32 {
            get {
                object obj = ResourceManager.GetObject("Paste_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap PC_Edit_32x32 {
            get {
                object obj = ResourceManager.GetObject("PC_Edit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap PC_Information_32x32 {
            get {
                object obj = ResourceManager.GetObject("PC_Information_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap PC_Internet_32x32 {
            get {
                object obj = ResourceManager.GetObject("PC_Internet_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap PC_View_32x32 {
            get {
                object obj = ResourceManager.GetObject("PC_View_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap PC_Watch_32x32 {
            get {
                object obj = ResourceManager.GetObject("PC_Watch_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Personal_Monatsliste_32x32 {
            get {
                object obj = ResourceManager.GetObject("Personal_Monatsliste_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Pkw_Km_32x32 {
            get {
                object obj = ResourceManager.GetObject("Pkw_Km_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Preview_32x32 {
            get {
                object obj = ResourceManager.GetObject("Preview_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Print_32x32 {
            get {
                object obj = ResourceManager.GetObject("Print_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Print_All_Pages_32x32 {
            get {
                object obj = ResourceManager.GetObject("Print_All_Pages_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Print_Details_32x32 {
            get {
                object obj = ResourceManager.GetObject("Print_Details_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Print_Edit_32x32 {
            get {
                object obj = ResourceManager.GetObject("Print_Edit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Print_gelb_32x32 {
            get {
                object obj = ResourceManager.GetObject("Print_gelb_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Print_gruen_32x32 {
            get {
                object obj = ResourceManager.GetObject("Print_gruen_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Print_rot_32x32 {
            get {
                object obj = ResourceManager.GetObject("Print_rot_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Process_Edit_32x32 {
            get {
                object obj = ResourceManager.GetObject("Process_Edit_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Process_Search_32x32 {
            get {
                object obj = ResourceManager.GetObject("Process_Search_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Question_Mark_32x32 {
            get {
                object obj = ResourceManager.GetObject("Question_Mark_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Recent_32x32 {
            get {
                object obj = ResourceManager.GetObject("Recent_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Reisekosten_32x32 {
            get {
                object obj = ResourceManager.GetObject("Reisekosten_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Save_32x32 {
            get {
                object obj = ResourceManager.GetObject("Save_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Schedule_32x32 {
            get {
                object obj = ResourceManager.GetObject("Schedule_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Search_32x32 {
            get {
                object obj = ResourceManager.GetObject("Search_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Serienbrief_32x32 {
            get {
                object obj = ResourceManager.GetObject("Serienbrief_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Settings_32x32 {
            get {
                object obj = ResourceManager.GetObject("Settings_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Slide_Show_32x32 {
            get {
                object obj = ResourceManager.GetObject("Slide_Show_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap star_gelb_32x32 {
            get {
                object obj = ResourceManager.GetObject("star_gelb_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap star_weiß_32x32 {
            get {
                object obj = ResourceManager.GetObject("star_weiß_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Statement_View_32x32 {
            get {
                object obj = ResourceManager.GetObject("Statement_View_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Statistik_Kurzname_32x32 {
            get {
                object obj = ResourceManager.GetObject("Statistik_Kurzname_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Stundensatz_32x32 {
            get {
                object obj = ResourceManager.GetObject("Stundensatz_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Stundenübersicht_32x32 {
            get {
                object obj = ResourceManager.GetObject("Stundenübersicht_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Suche_Rechnung_32x32 {
            get {
                object obj = ResourceManager.GetObject("Suche_Rechnung_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Suche_Tagebuch_32x32 {
            get {
                object obj = ResourceManager.GetObject("Suche_Tagebuch_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Tagebuchübersicht_32x32 {
            get {
                object obj = ResourceManager.GetObject("Tagebuchübersicht_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Tagegeldbescheinigung_32x32 {
            get {
                object obj = ResourceManager.GetObject("Tagegeldbescheinigung_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Tagegeldtarif_32x32 {
            get {
                object obj = ResourceManager.GetObject("Tagegeldtarif_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Tätigkeitsart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Tätigkeitsart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Telephone_Green_32x32 {
            get {
                object obj = ResourceManager.GetObject("Telephone_Green_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Templates_32x32 {
            get {
                object obj = ResourceManager.GetObject("Templates_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Termingruppe_32x32 {
            get {
                object obj = ResourceManager.GetObject("Termingruppe_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Timer_Stop_32x32 {
            get {
                object obj = ResourceManager.GetObject("Timer_Stop_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Titel_32x32 {
            get {
                object obj = ResourceManager.GetObject("Titel_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Toolbox_32x32 {
            get {
                object obj = ResourceManager.GetObject("Toolbox_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Trupp_32x32 {
            get {
                object obj = ResourceManager.GetObject("Trupp_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Trupp_eingeben_32x32 {
            get {
                object obj = ResourceManager.GetObject("Trupp_eingeben_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap User_Red_32x32 {
            get {
                object obj = ResourceManager.GetObject("User_Red_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap User_Red_Cog_32x32 {
            get {
                object obj = ResourceManager.GetObject("User_Red_Cog_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap User_Red_Next_32x32 {
            get {
                object obj = ResourceManager.GetObject("User_Red_Next_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap User_Red_Password_32x32 {
            get {
                object obj = ResourceManager.GetObject("User_Red_Password_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap User_Red_View_32x32 {
            get {
                object obj = ResourceManager.GetObject("User_Red_View_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Users_Details_2_32x32 {
            get {
                object obj = ResourceManager.GetObject("Users_Details_2_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Users_Lock_2_32x32 {
            get {
                object obj = ResourceManager.GetObject("Users_Lock_2_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Users_View_32x32 {
            get {
                object obj = ResourceManager.GetObject("Users_View_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Vendors_32x32 {
            get {
                object obj = ResourceManager.GetObject("Vendors_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Visualisieren_32x32 {
            get {
                object obj = ResourceManager.GetObject("Visualisieren_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Vorgangsart_32x32 {
            get {
                object obj = ResourceManager.GetObject("Vorgangsart_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Vorschussanforderung_32x32 {
            get {
                object obj = ResourceManager.GetObject("Vorschussanforderung_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Window_Arrange_All_32x32 {
            get {
                object obj = ResourceManager.GetObject("Window_Arrange_All_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Window_Close_All_32x32 {
            get {
                object obj = ResourceManager.GetObject("Window_Close_All_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Window_New_32x32 {
            get {
                object obj = ResourceManager.GetObject("Window_New_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Window_New_Window_32x32 {
            get {
                object obj = ResourceManager.GetObject("Window_New_Window_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Window_Tile_Vertical_32x32 {
            get {
                object obj = ResourceManager.GetObject("Window_Tile_Vertical_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Worker_32x32 {
            get {
                object obj = ResourceManager.GetObject("Worker_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Worker_Details_32x32 {
            get {
                object obj = ResourceManager.GetObject("Worker_Details_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Worker_Time_32x32 {
            get {
                object obj = ResourceManager.GetObject("Worker_Time_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap Zeiterfassung_bearbeiten_32x32 {
            get {
                object obj = ResourceManager.GetObject("Zeiterfassung_bearbeiten_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap zusaetzliche_Adressdaten_32x32 {
            get {
                object obj = ResourceManager.GetObject("zusaetzliche_Adressdaten_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap zusätzliche_auftragsdaten_32x32 {
            get {
                object obj = ResourceManager.GetObject("zusätzliche_auftragsdaten_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Ressource vom Typ System.Drawing.Bitmap ähnlich.
        /// </summary>
        public static global::System.Drawing.Bitmap zusätzliche_mitarbeiterdaten_32x32 {
            get {
                object obj = ResourceManager.GetObject("zusätzliche_mitarbeiterdaten_32x32", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
