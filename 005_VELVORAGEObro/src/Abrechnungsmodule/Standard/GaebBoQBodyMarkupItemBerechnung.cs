/*
 * Variant of the item entry for GAEB markup items. It exports under the MarkupItem tag and writes
 * the markup type plus ID references to the items it applies to, in place of a quantity. Import
 * reads those parts after the base item import.
 */
using System;
using System.Xml.Linq;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System.Linq.Expressions;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
    [InitArtikel("d542057b-3e3a-4400-afcb-af0ff8df7bed", "2488f152-913d-4229-904a-9b26acba5849")]
    public class GaebBoQBodyMarkupItemBerechnung : GaebBoQBodyItemBerechnung
    {
        public GaebBoQBodyMarkupItemBerechnung()
        {
            // Changing the tag name here makes the inherited AddItem write MarkupItem elements.
            itemTagName = "MarkupItem";
        }

        #region Properties

        public string MarkupType { get; set; }
        public string[] MarkupSubQtys { get; set; }

        #endregion Properties

        #region override

        public override void Import(XElement xElement)
        {
            base.Import(xElement);
            SetMarkupType(xElement);
            SetMarkupSubQtys(xElement);
        }

        private void SetMarkupType(XElement xElement)
        {
            MarkupType = xElement.Element("MarkupType")?.Value;
        }

        private void SetMarkupSubQtys(XElement xElement)
        {
            var markupSubQtys = xElement.Elements("MarkupSubQty");
            List<string> ids = new List<string>();
            foreach (var item in markupSubQtys)
            {
                // Each MarkupSubQty is expected to contain a RefItem, and a RefItem without IDRef
                // adds null to the list.
                var refItem = item.Element("RefItem").Attribute("IDRef")?.Value;
                ids.Add(refItem);
            }
            MarkupSubQtys = ids.ToArray();
        }

        /// <summary>
        /// Because of this override, no Qty element is written for markup items; the type and the
        /// references take its place between UP and IT.
        /// </summary>
        protected override void AddAnzahl(XElement item)
        {
            AddMarkupType(item);
            AddMarkupSubQtys(item);
        }

        private void AddMarkupSubQtys(XElement item)
        {
            // When there are no references, no MarkupSubQty elements are written.
            if (MarkupSubQtys == null) return;
            if (MarkupSubQtys.Length == 0) return;

            foreach (var ID in MarkupSubQtys)
            {
                item.Add(new XElement("MarkupSubQty",
                   new XElement("RefItem",
                        new XAttribute("IDRef", ID))));
            }
        }

        private void AddMarkupType(XElement item)
        {
            item.Add(new XElement("MarkupType", this.MarkupType));
        }
        #endregion override
    }
}
