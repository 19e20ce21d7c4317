/*
 * Describes an appointment type with ID, short name, name, colour, several flags, an optional
 * activity type and a TerminartTyp, and builds the text used for list and combo boxes. That text
 * comes from the short name, the name and a private marker, depending on a program setting. Empty
 * is a shared instance with ID -1 for the undefined case.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Rechtegruppe;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
   [System.Serializable]
   public class Terminart
   {
      /// <summary>
      /// Shared sentinel with ID -1, an empty short name and white colour. Equals is not
      /// overridden, so only this same instance compares equal to it.
      /// </summary>
      public static readonly Terminart Empty = new Terminart(-1, "", ml.ml_string(5632,"nicht definiert"), Color.White);
      
      /// <summary>
      /// Every constructor runs this one, so Typ is Normal unless it is set later. The bool flags
      /// start false and Tätigkeitsart starts null.
      /// </summary>
      public Terminart()
      {
         Typ = TerminartTyp.Normal;
      }

      public Terminart(int id, string kurzname, string name, Color color) : this()
      {
         ID = id;
         Kurzname = kurzname;
         Name = name;
         Color = color;
      }

      public int ID { get; set; }

      public string Kurzname { get; set; }

      public string Name { get; set; }

      public Color Color { get; set; }

      public bool Privat { get; set; }

      public bool Gesperrt { get; set; }

      public bool Versteckt { get; set; }

      public bool KeinKonflikt { get; set; }

      public TerminartTyp Typ { get; set; }
      /// <summary>
      /// Nullable, and stays null unless a caller assigns an activity type.
      /// </summary>
      public int? Tätigkeitsart { get; set; }

      /// <summary>
      ///    Gibt einen String zur Darstellung des Items in einer ListBox oder ComboBox
      ///    zurück.
      /// </summary>
      public override string ToString()
      {
         // With the short-name setting on for GBTerminart, the result is the short name, a tab,
         // then the name, so that a list can align the columns. For example, short name U and name
         // Urlaub give U, a tab, Urlaub. A null short name gives a leading tab. With the setting
         // off, only Name is used.
         string erg = GEObüroMain.GBEinstellungen.ShouldShowKurznameFor("GBTerminart") ? String.Format("{0}\t{1}", Kurzname ?? String.Empty, Name) : Name;
         // The private suffix is added after either form of the text.
         if(Privat)
         {
            erg += ml.ml_string(5633, " (Privat)");
         }
         return erg;
      }

      [TypeConverter(typeof(GenericEnumConverter))]
      public enum TerminartTyp
      {

         [ml_Description(1054, "Normal")] Normal = 0,
         /// <summary>
         /// Urlaub, Sonderurlaub and Krankheit are marked Browsable(false), so lists and editors
         /// that honour that attribute leave them out, while the values stay valid for stored data.
         /// </summary>
         [Browsable(false)]
         [ml_Description(1820, "Urlaub")] Urlaub = 1,
         [Browsable(false)]
         [ml_Description(1591, "Sonderurlaub")] Sonderurlaub = 2,
         [Browsable(false)]
         [ml_Description(5724, "Krankheit")] Krankheit = 3,
         [ml_Description(5725, "Feiertag")] Feiertag = 4,
         [ml_Description(5726, "Geburtstag")] Geburtstag = 5,
         [ml_Description(1256, "Tätigkeitsart")] Tätigkeitsart = 6
      }
   }
}
