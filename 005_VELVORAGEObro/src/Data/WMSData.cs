using System;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Data
{
   /// <summary>
   /// Summary description for WMSData.
   /// </summary>
   [Serializable]
   public class WMSData
   {
      private String url = "";
      private string srs = "";
      private String layerName = "";
      private string wmsVersion = "";
      private string layerStyle = "";
      /// <summary>
      /// Default width 100 when nothing else has been set.
      /// </summary>
      private int ausschnittBreite = 100;
      
      /// <summary>
      /// ImageFormat: such dir das aus was dein Server kann und von GEOSketch lesen kann. z.B. "image/jpeg" wäre sicher eine gute Wahl.
      /// </summary>
      private string imageFormat = "";

      public WMSData()
      {
      }

      public string Url
      {
         get
         {
            return url;
         }
         set
         {
            url = value;
         }
      }

      public string Srs
      {
         get
         {
            return srs;
         }
         set
         {
            srs = value;
         }
      }

      public string Name { get; set; }

      public string LayerName
      {
         get
         {
            return layerName;
         }
         set
         {
            layerName = value;
         }
      }

      public string WmsVersion
      {
         get
         {
            return (wmsVersion);
         }
         set
         {
            wmsVersion = value;
         }
      }

      public string LayerStyle
      {
         get
         {
            return layerStyle;
         }
         set
         {
            layerStyle = value;
         }
      }

      public int AusschnittBreite
      {
         get
         {
            return (ausschnittBreite);
         }
         set
         {
            ausschnittBreite = value;
         }
      }

      /// <summary>
      ///   Muss ggf. angepasst werden, wenn der Server nicht kann, was hei ist, siehe Kommentar zu imageFormat oben
      /// </summary>
      public string ImageFormat
      {
         get
         {
            return imageFormat;
         }
         set
         {
            imageFormat = value;
         }
      }

      public bool IsStandard { get; set; }

      /// <summary>
      /// Anzeige des Namens in der ListBox
      /// </summary>
      public override string ToString()
      {
         // Name has no default, so an unnamed entry returns null here.
         return Name;
      }
   }
}
