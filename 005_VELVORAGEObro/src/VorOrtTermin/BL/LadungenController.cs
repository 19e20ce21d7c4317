/*
 * Prints Ladungen for the rows marked to send through the injected ILadungenWriter and opens RTF
 * templates for editing. The rows come from the inherited DataSource, and a preview prints at most
 * the first marked row.
 */
using VELVORA.Core.BL;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.VorOrtTermin.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.VorOrtTermin.BL
{
    public class LadungenController : DefaultController
    {
        private readonly ILadungenWriter ladungenSchriftverkehr;
        private readonly EditRtfTemplate editRtfTemplate;

        public LadungenController(ItemRepository<ILadungenItem> repository, ILadungenWriter ladungenSchriftverkehr, EditRtfTemplate editRtfTemplate) : base(repository)
        {
            this.editRtfTemplate = editRtfTemplate;
            this.ladungenSchriftverkehr = ladungenSchriftverkehr;
        }

        IEnumerable<ILadungenItem> GetAllItems() => DataSource as IEnumerable<ILadungenItem>;

        private List<ILadungenItem> GetPrintableItems(bool voransicht)
        {
            // Only rows with Send set are printed; with five rows, three of them marked, a preview
            // passes one row and a real print passes three.
            var printableItems = GetAllItems()
                .Where(item => item.Send);

            if (voransicht)
            {
                printableItems = printableItems.Take(1);
            }

            // ToList evaluates the filter once, so the writer gets a fixed list rather than a
            // query over the live data source.
            return printableItems.ToList();
        }

        public void DoPrint(bool voransicht, Ladung ladung, string vorlage, bool useAdressTypen, DateTime? datum)
        {
            List<ILadungenItem> printableItems = GetPrintableItems(voransicht);
            ladungenSchriftverkehr.PrintItems(printableItems, voransicht, ladung, vorlage, useAdressTypen, datum);
        }

        public void EditTemplate(string template)
        {
            editRtfTemplate.Edit(template);
        }

        public bool IsTemplateValid(string template)
        {
            // A template counts as valid when its name is neither null nor empty; nothing checks
            // that it exists.
            return !string.IsNullOrEmpty(template);
        }
    }
}
