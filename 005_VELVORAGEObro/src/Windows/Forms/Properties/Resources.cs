/*
 * Maps the icon names used by the main window's image collections to bitmaps of the shared icon
 * library. Every property is a getter that reads the matching icon from VELVORA.Ressource each
 * time it is asked: from Icons16, except the one 32-pixel entry, which comes from Icons32.
 */
namespace VELVORA.GEObüro.Windows.Forms.Properties
{
    /// <summary>
    /// The pictures that the main window puts into its image collections: the icons of
    /// VELVORA.Ressource, under the names the window's designer code gives them.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// A3_16 has no _16x16 suffix, unlike the other entries; the name is passed through as the
        /// library has it.
        /// </summary>
        internal static System.Drawing.Bitmap A3_16 => VELVORA.Ressource.Icons16.A3_16;
        internal static System.Drawing.Bitmap Abgleich_16x16 => VELVORA.Ressource.Icons16.Abgleich_16x16;
        internal static System.Drawing.Bitmap About_16x16 => VELVORA.Ressource.Icons16.About_16x16;
        internal static System.Drawing.Bitmap Abschnitt_kopieren_16x16 => VELVORA.Ressource.Icons16.Abschnitt_kopieren_16x16;
        internal static System.Drawing.Bitmap Abschnittsname_16x16 => VELVORA.Ressource.Icons16.Abschnittsname_16x16;
        internal static System.Drawing.Bitmap Abteilung_16x16 => VELVORA.Ressource.Icons16.Abteilung_16x16;
        internal static System.Drawing.Bitmap Adress_Schriftverkehr_16x16 => VELVORA.Ressource.Icons16.Adress_Schriftverkehr_16x16;
        internal static System.Drawing.Bitmap Adressliste_Vorgaenge_16x16 => VELVORA.Ressource.Icons16.Adressliste_Vorgaenge_16x16;
        internal static System.Drawing.Bitmap Adresstyp_16x16 => VELVORA.Ressource.Icons16.Adresstyp_16x16;
        internal static System.Drawing.Bitmap Airbrush_16x16 => VELVORA.Ressource.Icons16.Airbrush_16x16;
        internal static System.Drawing.Bitmap Aktenbegleitblatt_16x16 => VELVORA.Ressource.Icons16.Aktenbegleitblatt_16x16;
        internal static System.Drawing.Bitmap Aktenfinder_16x16 => VELVORA.Ressource.Icons16.Aktenfinder_16x16;
        /// <summary>
        /// The property spells Ändern with a capital Ä while the library member uses ä; callers go
        /// by the property name.
        /// </summary>
        internal static System.Drawing.Bitmap Aktenfinder_Name_Ändern_16x16 => VELVORA.Ressource.Icons16.Aktenfinder_Name_ändern_16x16;
        /// <summary>
        /// The _32x32 prefix marks the one entry taken from the 32-pixel set: it returns
        /// Card_Add_32x32 from Icons32.
        /// </summary>
        internal static System.Drawing.Bitmap _32x32Card_Add_32x32 => VELVORA.Ressource.Icons32.Card_Add_32x32;
    }
}
