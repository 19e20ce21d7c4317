/*
 * Prints summons items with a Ladung symbol, a template name, an optional date, a preview flag and
 * an address-type option.
 */
using System;
using System.Collections.Generic;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data.RTF.Symbols;

namespace VELVORA.GEObüro.VorOrtTermin.Contracts
{
    public interface ILadungenWriter
    {
        void PrintItems(List<ILadungenItem> printableItems, bool voransicht, Ladung ladung, string vorlage, bool useAdressTypen, DateTime? datum);
    }
}
