/*
 * Imports a ZUGFeRD or Factur-X e-invoice into an incoming-invoice record and its positions. The
 * public entry turns the given path into an XML file path: the path itself for .xml, or an
 * attachment copied out of a .pdf into a temp file. That file is loaded with
 * InvoiceDescriptor.Load. Header fields are copied first, then EingangsrechnungDataUpdated is
 * raised, then every existing position is marked deleted and rebuilt from the trade line items.
 * Any exception is swallowed, so steps that already finished stay in effect and the caller is not
 * told.
 */
using DevExpress.Pdf;
using VELVORA.GEObüro.Eingangsrechnung.Data;
using VELVORA.GEObüro.ML;
using s2industries.ZUGFeRD;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.Controller
{
  public class ERechnungEingangsrechnungImporter
  {
    /// <summary>
    /// Raised after the header fields are set and before the positions are rebuilt, so a handler
    /// can still change the record and the position load will see the change.
    /// </summary>
    public event EventHandler EingangsrechnungDataUpdated;

    public void TryImportEingangsrechnungByERechnung(string filePath, IEingangsrechnung eingangsRechnung, EingangsrechnungsPositionsRepository positionsRepository)
    {
      try
      {
        // Yields null for any extension other than .xml or .pdf, and for a PDF without a matching
        // attachment; a null path makes the import do nothing.
        string xmlFilePath = GetERechnungXmlFilePath(filePath);
        TryImportEingangsrechnung(xmlFilePath, eingangsRechnung, positionsRepository);

      }
      catch
      {
        // do no import eingangsrechnung
      }
    }

    private void TryImportEingangsrechnung(string xmlFilePath, IEingangsrechnung eingangsRechnung, EingangsrechnungsPositionsRepository positionsRepository)
    {
      if (string.IsNullOrEmpty(xmlFilePath))
        return;

      var zugferdDescriptor = LoadERechnungFromXmlFile(xmlFilePath);
      SetEingangsrechnungDataBy(zugferdDescriptor, eingangsRechnung);
      OnEingangsrechnungDataUpdated();
      DeleteAllEingangsrechnungsPositionen(positionsRepository);
      // BelegNr is read only here, after the event, so a number assigned by a handler is stamped
      // on every new position; a null number becomes 0.
      LoadEingangsrechnungPositionenBy(zugferdDescriptor, positionsRepository, eingangsRechnung.BelegNr);
    }

    private void OnEingangsrechnungDataUpdated()
    {
      EingangsrechnungDataUpdated?.Invoke(this, EventArgs.Empty);
    }

    private InvoiceDescriptor LoadERechnungFromXmlFile(string xmlFilePath)
    {
      return InvoiceDescriptor.Load(xmlFilePath);
    }

    private void SetEingangsrechnungDataBy(InvoiceDescriptor zugferdDescriptor, IEingangsrechnung eingangsRechnung)
    {
      eingangsRechnung.RechnungsDatum = zugferdDescriptor.InvoiceDate;
      eingangsRechnung.RechnungsNummer = zugferdDescriptor.InvoiceNo;
      eingangsRechnung.AngewiesenAm = zugferdDescriptor.OrderDate;
      // Due date and Skonto both come from the first payment term only; with no terms both stay
      // null.
      eingangsRechnung.FälligAm = GetFälligAm(zugferdDescriptor);
      eingangsRechnung.Skonto = GetSkonto(zugferdDescriptor);
      eingangsRechnung.Bemerkung = GetEingangsrechnungBemerkung(zugferdDescriptor);
      eingangsRechnung.Lastschrift = IsLastschriftverfahren(zugferdDescriptor);
    }


    private string GetEingangsrechnungBemerkung(InvoiceDescriptor zugferdDescriptor)
    {
      // Notes are joined with line breaks, and an invoice without notes gives an empty string.
      var notes = zugferdDescriptor.GetNotes()
                    .Select(n => n.Content);

      return string.Join(Environment.NewLine, notes);
    }

    private bool IsLastschriftverfahren(InvoiceDescriptor zugferdDescriptor)
    {
      // A missing PaymentMeans makes both comparisons false, so the record is not flagged as
      // direct debit.
      return zugferdDescriptor.PaymentMeans?.TypeCode == PaymentMeansTypeCodes.DirectDebit
             || zugferdDescriptor.PaymentMeans?.TypeCode == PaymentMeansTypeCodes.SEPADirectDebit;
    }

    private DateTime? GetFälligAm(InvoiceDescriptor zugferdDescriptor)
    {
      var paymentTerms = zugferdDescriptor.GetTradePaymentTerms();
      if (paymentTerms == null)
        return null;

      return paymentTerms.FirstOrDefault()?.DueDate;
    }

    private float? GetSkonto(InvoiceDescriptor zugferdDescriptor)
    {
      var paymentDescription = GetPaymentDescription(zugferdDescriptor);
      return GetSkontoFromPaymentDescription(paymentDescription);
    }

    private float? GetSkontoFromPaymentDescription(string paymentDescription)
    {
      if (string.IsNullOrEmpty(paymentDescription))
        return null;

      // Matches a marker such as "#PROZENT=2.5#" anywhere in the term description, taking the
      // first match; only a dot is accepted as the decimal separator.
      string pattern = @"#PROZENT=(\d+(\.\d+)?)#";

      Match match = Regex.Match(paymentDescription, pattern);

      if (match.Success)
      {
        var numberAsStr = match.Groups[1].Value;

        var style = System.Globalization.NumberStyles.Float;
        var culture = System.Globalization.CultureInfo.InvariantCulture;

        // The value is parsed invariantly and turned into a fraction: "2.5" becomes 2.5 and then
        // 0.025. Text that does not parse gives null.
        if (float.TryParse(numberAsStr, style, culture, out float result))
          return result * 0.01f;
      }

      return null;
    }

    private string GetPaymentDescription(InvoiceDescriptor zugferdDescriptor)
    {
      var paymentTerms = zugferdDescriptor.GetTradePaymentTerms();
      if (paymentTerms == null)
        return null;

      return paymentTerms.FirstOrDefault()?.Description;
    }

    private void DeleteAllEingangsrechnungsPositionen(EingangsrechnungsPositionsRepository positionsRepository)
    {
      positionsRepository.MarkAllRowsDeleted();
    }

    private void LoadEingangsrechnungPositionenBy(InvoiceDescriptor zugferdDescriptor, EingangsrechnungsPositionsRepository positionsRepository, int? belegNr)
    {
      // Lines whose net unit price is not greater than zero are skipped entirely.
      var itemsWithNetPrice = zugferdDescriptor.GetTradeLineItems()
                                  .Where(t => t.NetUnitPrice > 0);

      foreach (var item in itemsWithNetPrice)
      {
        // Passes date, line total, tax percent, name and BelegNr, and always passes null and 0m as
        // the last two arguments.
        positionsRepository.Add(
                     GetItemDatum(item),
                     GetItemGesamtPreis(item),
                     Convert.ToSingle(item.TaxPercent),
                     item.Name,
                     belegNr ?? 0,
                     null,
                     0m);
      }
    }

    private DateTime GetItemDatum(TradeLineItem item)
    {
      // Falls back to the current time when the line has no actual delivery date.
      var dueDate = item.ActualDeliveryDate;
      if (dueDate != null)
        return dueDate.Value;

      return DateTime.Now;
    }

    decimal GetItemGesamtPreis(TradeLineItem item)
    {
      // Reads the value directly; if a line has no total this throws, and the import stops at that
      // line while keeping the positions added before it.
      return item.LineTotalAmount.Value;
    }

    private string GetERechnungXmlFilePath(string filePath)
    {
      string xmlFilePath = null;
      var extension = Path.GetExtension(filePath);

      if (IsExtension(extension, ".xml"))
        xmlFilePath = filePath;
      else if (IsExtension(extension, ".pdf"))
        xmlFilePath = ExtractXmlFromPdfAttachments(filePath);

      return xmlFilePath;
    }

    private bool IsExtension(string extension, string expectedExtension)
    {
      // Compares case-insensitively, so ".PDF" and ".Xml" are accepted too.
      return extension.Equals(expectedExtension, StringComparison.CurrentCultureIgnoreCase);
    }

    /// <summary>
    /// These names are compared case-insensitively with the PDF's attachment names, and the first
    /// attachment in the document that matches any of them is used.
    /// </summary>
    private readonly string[] eRechnungFileNames = new string[] { "ZUGFeRD-invoice.xml", "factur-x.xml", "invoice.xml" };

    private string ExtractXmlFromPdfAttachments(string pdfFile)
    {
      using (PdfDocumentProcessor processor = new PdfDocumentProcessor())
      {
        processor.LoadDocument(pdfFile);
        // If there is no document, no attachment list or no match, the result is null, which leads
        // to a null path.
        PdfFileAttachment attachment = processor.Document?.FileAttachments?.FirstOrDefault(f => IsERechnungFile(f.FileName));
        return WriteAttachmentToTempFile(attachment);
      }
    }

    private string WriteAttachmentToTempFile(PdfFileAttachment attachment)
    {
      if (attachment == null)
        return null;

      // The temp file keeps its .tmp name and stays on disk; its path goes straight to
      // InvoiceDescriptor.Load without passing the extension check again.
      string lTempName = Path.GetTempFileName();

      File.WriteAllBytes(lTempName, attachment.Data);

      return lTempName;
    }

    private bool IsERechnungFile(string fileName)
    {
      return eRechnungFileNames.Any(f => f.Equals(fileName, StringComparison.OrdinalIgnoreCase));
    }
  }
}
