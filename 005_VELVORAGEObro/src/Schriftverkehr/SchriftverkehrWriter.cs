/*
 * Prints or previews correspondence items through a single GBSchriftverkehrAssistent. The
 * assistant is created with the lazily built control, given the date, and shown. It then receives
 * each item's order, address, address type and user before rendering the item's template with
 * DoRtfFile. The loop stops after the first item in preview mode or at the first failure.
 * Successfully printed items are Reset. The assistant is closed and then disposed by the using
 * block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Schriftverkehr
{
    public class SchriftverkehrWriter : ISchriftverkehrWriter
    {
        private readonly SchriftverkehrsManager schriftverkehrsManager;
        private readonly Lazy<Control> control;

        public SchriftverkehrWriter(SchriftverkehrsManager schriftverkehrsManager, Lazy<Control> control)
        {
            this.schriftverkehrsManager = schriftverkehrsManager;
            this.control = control;
        }

        public void PrintItems(List<ISchriftverkehrsItem> printableItems, int auftragsId, bool voransicht, bool useAdressTypen, DateTime datum)
        {
            // An empty list returns before any assistant is created or shown.
            if (!printableItems.Any())
            {
                return;
            }
            // Reading control.Value creates the lazy control here if it does not exist yet.
            using (GBSchriftverkehrAssistent schriftverkehrsAssistent = schriftverkehrsManager.GetNewSchriftverkehrsAssistent(false, control.Value))
            {
                InitSchriftverkehrAssistent(schriftverkehrsAssistent, datum);
                foreach (ISchriftverkehrsItem itm in printableItems)
                {
                    bool wasSuccessful = DoFormular(itm, auftragsId, voransicht, useAdressTypen, schriftverkehrsAssistent);
                    // In preview mode only the first item is rendered, whether or not it
                    // succeeded.
                    if (voransicht)
                    {
                        break;
                    }
                    // Items after a failure are not processed, and the failed item is not Reset.
                    // With three items where the second fails, only the first is printed and
                    // Reset.
                    if (!wasSuccessful)
                    {
                        break;
                    }
                    itm.Reset();
                }
                schriftverkehrsAssistent.Close();
            }
        }

        private void InitSchriftverkehrAssistent(GBSchriftverkehrAssistent schriftverkehrsAssistent, DateTime datum)
        {
            schriftverkehrsAssistent.Datum = datum;
            schriftverkehrsAssistent.Show();
        }

        private void SetItemToSchriftverkehrAssistent(ISchriftverkehrsItem item, int auftragsId, GBSchriftverkehrAssistent schriftverkehrsAssistent, bool useAdressTypen)
        {
            schriftverkehrsAssistent.Auftrag.ID = auftragsId;
            schriftverkehrsAssistent.Adresse.ID = item.AdresseId;
            // When useAdressTypen is true, the combined address types filled in by the repository
            // replace the row's single Adresstyp.
            schriftverkehrsAssistent.Adresstyp = useAdressTypen ? item.Adresstypen : item.Adresstyp;
            // Without a value, Benutzer.ID keeps whatever the assistant already held, possibly set
            // for an earlier item.
            if (item.BenutzerBearbeiterId.HasValue)
            {
                schriftverkehrsAssistent.Benutzer.ID = item.BenutzerBearbeiterId.Value;
            }
        }

        private bool DoFormular(ISchriftverkehrsItem item, int auftragsId, bool voransicht, bool useAdressTypen, GBSchriftverkehrAssistent schriftverkehrsAssistent)
        {
            SetItemToSchriftverkehrAssistent(item, auftragsId, schriftverkehrsAssistent, useAdressTypen);
            return schriftverkehrsAssistent.DoRtfFile(item.Vorlage, voransicht);
        }
    }
}
