/*
 * Represents a priced item of a GAEB bill of quantities. Import reads an Item element: its ID,
 * unit, number part and quantity, a one-line display name from OutlineText, and formatted text
 * from DetailTxt or the outline text. Embedded image elements in that text become HTML img tags
 * with data URIs. Export goes from the last BoQ down through the last category of each level to
 * the body that matches the entry's Ebene. It reuses or creates that body's Itemlist and appends
 * an item with unit price, quantity, optional discount and total. Subclasses change the tag name
 * and the middle part through itemTagName, AddAnzahl and AddRabatt.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Globalization;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    [InitArtikel("07fa5319-4a16-4bb7-85ea-2439190ac031", "2488f152-913d-4229-904a-9b26acba5849")]
    public partial class GaebBoQBodyItemBerechnung : ArtikelBerechnung, IGaebImporter, IGaebExporter, IGaebPosition
    {
        #region Constructors

        public GaebBoQBodyItemBerechnung()
        {
            this.SerializeAnzahl = true;
            this.SerializeEinheit = true;
            this.BuchungAktiv = true;
        }

        #endregion Constructors

        #region Properties

        [XmlIgnore]
        public override bool BuchungAktiv
        {
            // Any value assigned is ignored and true is stored, so only the getter decides whether
            // the item is booked.
            set { base.BuchungAktiv = true; }
            // An item with quantity 0 or amount 0 is never booked. For example, Anzahl 3 with
            // Betrag 0 gives false.
            get { return base.BuchungAktiv && this.Anzahl != 0 && this.Betrag != 0M; }
        }

        [FormatGanzzahlKommando]
        public override float Anzahl
        {
            get { return base.Anzahl; }
            set { base.Anzahl = value; }
        }

        public string ID { get; set; }

        public string RNoPart { get; set; }

        /// <summary>
        /// Every item reports the account id from the program-wide settings instead of keeping one
        /// per entry.
        /// </summary>
        public override int? ModulKontoId => GEObüroMain.GBEinstellungen.GaebKontoIdValue;

        [XmlIgnore]
        public override Guid ErlösKontoID
        {
            // Reading always yields Guid.Empty, while writes still reach the base property.
            get => Guid.Empty;
            set => base.ErlösKontoID = value;
        }

        #endregion Properties

        #region virtual

        public virtual void Import(XElement xElement)
        {
            //item section
            ID = xElement.Attribute("ID")?.Value;
            Einheit = xElement.Element("QU")?.Value;
            RNoPart = xElement.Attribute("RNoPart")?.Value;
            Paragraph = RNoPart;
            SetAnzahl(xElement);

            var descriptionElement = xElement.Element("Description");
            // When there is no CompleteText, the OutlineText and DetailTxt children are looked up
            // directly under Description.
            var completeText = descriptionElement?.Element("CompleteText") ?? descriptionElement;
            if (completeText != null)
            {
                SetAnzeigeText(completeText);//CompleteText > OutlineText
                SetFormat(completeText);//DetailTxt
            }
        }

        private void SetAnzahl(XElement xElement)
        {
            //BoQBody > Itemlist > Item > Qty
            var strQty = xElement.Element("Qty")?.Value;
            // A missing or empty Qty gives 0. Commas are turned into dots before parsing with the
            // invariant culture, so "12,5" is parsed as "12.5".
            Anzahl = !string.IsNullOrEmpty(strQty) ? float.Parse(strQty.Replace(",", "."), CultureInfo.InvariantCulture) : 0;
        }

        //Fall 1: Item ohne DetailTxt, mit OutlineText
        private void SetAnzeigeText(XElement completeText)
        {
            var xOutlineText = completeText.Element("OutlineText");
            if (xOutlineText == null) return;
            // Without OutlineText nothing is set. Tags are stripped from its serialized XML, including its own
            // outer tags.
            AnzeigeName = RemoveHtmlTags(xOutlineText.ToString())?.Trim();
        }

        private string RemoveHtmlTags(string html)
        {
            // The pattern removes any tag that starts with a letter or slash, matching lazily up
            // to the first '>'. So '<p>Wall</p>' becomes 'Wall', while a '<' followed by a space
            // or a digit stays.
            return Regex.Replace(html, "<[a-zA-Z/].*?>", string.Empty);
        }

        //Fall 2: Item mit DetailTxt
        private void SetFormat(XElement completeText)
        {
            //DetailTxt > Text   oder   OutlineText > OutlTxt > TextOutlTxt
            XElement xDetailTxtTextOder = completeText.Element("DetailTxt")?.Element(TextSpaltenName);
            if (xDetailTxtTextOder == null) // Fall 1: es gibt kein DetailTxt
            {
                xDetailTxtTextOder = completeText.Element("OutlineText")?.Element("OutlTxt")?.Element("TextOutlTxt");
            }

            // Format becomes null when neither the detail text nor the outline text is present.
            Format = xDetailTxtTextOder?.InnerXml();
            MigrateFormatImageToHtmlImg();
        }

        private void MigrateFormatImageToHtmlImg()
        {
            if (string.IsNullOrEmpty(Format)) return;
            // Only formats that contain an image element are parsed and rewritten; all others are
            // kept as they are.
            if (!Format.Contains("<image ")) return;

            // Format is wrapped in an HTML root so that a fragment with several top-level nodes
            // parses as one document.
            var doc = XDocument.Parse("<HTML>" + Format + "</HTML>");

            // The images are copied into a list first because each one is removed from the tree
            // inside the loop.
            List<XElement> images = doc.Descendants("image")?.ToList();
            ConvertToHtmlImg(images);
            Format = doc.InnerXml();
        }

        private void ConvertToHtmlImg(List<XElement> images)
        {
            if (images == null) return;
            foreach (var image in images)
            {
                var width = image.Attribute("width")?.Value;
                var mime = image.Attribute("Type")?.Value;

                var parent = image.Parent;
                // The image's text content is used as base64 data and its Type attribute as the
                // MIME type. For example, Type image/png gives a src that starts with
                // 'data:image/png;base64,'.
                var img = new XElement("img",
                                new XAttribute("src", "data:" + mime + ";base64," + image.Value));
                AddAttributeToImg(width, "width", img);

                // The img is appended at the end of the parent, not at the image's old position,
                // and then the original element is removed.
                parent.Add(img);
                image.Remove();
            }
        }

        private void AddAttributeToImg(string value, string name, XElement img)
        {
            // An attribute with no value is left off the img.
            if (value == null) return;
            img.Add(new XAttribute(name, value));
        }

        public void Export(XElement xElement)
        {
            var boQ = GetBoQ(xElement);
            var boqBody = GetBoQBody(boQ);
            var boqCtgy = GetBoQCtgy(boqBody);

            // Starting at 2, each pass goes one category deeper, so an item of Ebene n ends up in
            // the body of the last category at depth n-1. Ebene 1 and 2 both land in the body of
            // the BoQ's last top-level category. For example, Ebene 4 reaches the last category at
            // depth 3.
            for (int i = 2; i < this.Ebene; i++)
            {
                boqBody = GetBoQBody(boqCtgy);
                boqCtgy = GetBoQCtgy(boqBody);
            }
            boqBody = GetBoQBody(boqCtgy);
            var countItems = boqBody.Elements().Count();
            // Takes the last Itemlist directly in the category's body.
            XElement itemList = boqBody.Elements("Itemlist").LastOrDefault();
            if (itemList == null)
            {
                // A new Itemlist is inserted as the body's first child, ahead of any categories.
                itemList = AddNewItemList(boqBody);
            }
            AddItem(itemList);
        }

        protected virtual void AddItem(XElement itemList)
        {
            // Prices are written with a dot separator and two decimals, so 1234.5 becomes
            // '1234.50'.
            var formatProvider = new NumberFormatInfo { NumberDecimalSeparator = "." };
            XElement item = new XElement(itemTagName,
                                        new XAttribute("ID", ID),
                                        new XAttribute("RNoPart", RNoPart),
                                        new XElement("UP", Einzelpreis.ToString("#0.00", formatProvider))
                                        );
            // The virtual steps add their elements between UP and IT, so subclasses decide that
            // middle part of the item.
            AddAnzahl(item);
            AddRabatt(item);
            item.Add(new XElement("IT", BerechneterBetrag.ToString("#0.00", formatProvider)));
            itemList.Add(item);
        }

        /// <summary>
        /// This is the element name for exported items; the markup subclass replaces it in its
        /// constructor.
        /// </summary>
        protected string itemTagName = "Item";

        protected virtual void AddAnzahl(XElement item)
        {
            item.Add(new XElement("Qty", this.Anzahl));
        }

        /// <summary>
        /// A discounted item carries its discount in per cent (DiscountPcnt, dot separator, e.g.
        /// 12.5). Where the discount was entered as a discounted unit price, the per cent value is
        /// worked out from the two prices. An item without a discount gets no element.
        /// </summary>
        protected virtual void AddRabatt(XElement item)
        {
            if (RabattBerechnung == null)
                return;

            float rabattProzent = RabattBerechnung.ProzentDefinition
                ? RabattBerechnung.RabattProzent
                : new Rabatt().GetRabattProzent(RabattBerechnung.Einzelpreis, RabattBerechnung.RabattEinzelpreis);
            // A computed discount of 0 per cent is handled like no discount.
            if (rabattProzent == 0)
                return;

            var formatProvider = new NumberFormatInfo { NumberDecimalSeparator = "." };
            // The format '0.##' drops trailing zeros, so 12.5 gives '12.5' and 10 gives '10'.
            item.Add(new XElement("DiscountPcnt", rabattProzent.ToString("0.##", formatProvider)));
        }

        private XElement AddNewItemList(XElement boQBody)
        {
            boQBody.AddFirst(new XElement("Itemlist"));
            // AddFirst put the new list before all other children, so First() returns it.
            return boQBody.Elements("Itemlist").First();
        }

        /// <summary>
        /// GAEB.BoQ.BoQCtgy
        /// </summary>
        /// <param name="boQBody"></param>
        /// <returns></returns>
        private XElement GetBoQCtgy(XElement boQBody)
        {
            return boQBody.Elements("BoQCtgy").LastOrDefault();
        }

        /// <summary>
        ///  GAEB.BoQ.BoQBody
        /// </summary>
        /// <param name="root"></param>
        /// <returns></returns>
        private XElement GetBoQBody(XElement root)
        {
            return root.Elements("BoQBody").LastOrDefault();
        }

        private XElement GetBoQ(XElement xElement)
        {
            // Descendants searches the whole tree, and Last() takes the last BoQ, throwing if
            // there is none.
            return xElement.Descendants("BoQ").Last();
        }

        #endregion virtual
    }
}
