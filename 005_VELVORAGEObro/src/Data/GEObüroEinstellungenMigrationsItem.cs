/*
 * Base for migrations of the GEObüro settings. It ties every subclass to the GBEinstellungen
 * configuration row and its GEObüroEinstellungen root element, so subclasses only pass a guid and
 * a display name.
 */
using VELVORA.Core.Data;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data
{
    public class GEObüroEinstellungenMigrationsItem : KonfigurationMigrationsItem
    {
        public const string konfigurationName = "GBEinstellungen";

        public const string konfigurationRootElementName = "GEObüroEinstellungen";

        protected GEObüroEinstellungenMigrationsItem(Guid guid, string name)
            : base(guid, name, konfigurationName, konfigurationRootElementName)
        {
        }
    }
}
