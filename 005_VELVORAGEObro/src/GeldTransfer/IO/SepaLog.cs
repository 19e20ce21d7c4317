/*
 * Writes the exported SEPA items as an XML log that links an XSL stylesheet from the program's
 * base folder, so the file can be shown as a table. Each item becomes a row element with one child
 * per property of the ISepaItem interface. Dates are written short and decimals as currency, using
 * the current culture.
 */
using System.Collections.Generic;
using XmlOut = System.Xml.XmlTextWriter;
using System.Linq;
using System;
using System.IO;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.GeldTransfer.IO
{
  // Declared inside the namespace, so that it comes before the namespace VELVORA.GEObüro.Properties.
  using Properties = System.Reflection.PropertyInfo;

  class SepaLog : ISepaLog
  {
    readonly string file;

    public SepaLog(string file)
    {
      this.file = file;
    }

    public void Write(IEnumerable<ISepaItem> items)
    {
      List<ISepaItem> list = items.ToList();

      // An empty item list creates no log file.
      if (list.Count <= 0)
      {
        return;
      }

      string templatePath = Path.Combine(GEObüroMain.GBEinstellungen.Basispfad, "HTML\\table.xsl");

      // Text is written in the system's default ANSI code page, not UTF-8.
      using (var writer = new XmlOut(file, System.Text.Encoding.Default))
      {
        writer.WriteStartDocument();
        writer.WriteRaw($"<?xml-stylesheet type=\"text/xsl\" href=\"{templatePath}\" ?>");
        writer.WriteStartElement("SepaExportLog");
        // Properties are read from the interface type, so only members declared on ISepaItem are
        // logged, whatever the runtime class.
        Properties[] properties = typeof (ISepaItem).GetProperties();

        foreach (var item in list)
        {
          writer.WriteStartElement("row");

          foreach (Properties property in properties)
          {
            string columnName = property.Name;
            // Null property values are written as empty elements.
            var value = property.GetValue(item, null) ?? string.Empty;

            if (value is DateTime)
              value = (((DateTime)value).ToShortDateString());

            else if (value is decimal)
              value = ((decimal) value).ToString("c");
            
            writer.WriteElementString(columnName, 
              value.ToString());
          }

          writer.WriteEndElement(); 
        }
        writer.WriteEndElement();
        writer.WriteEndDocument();
      }
    }
  }
}
