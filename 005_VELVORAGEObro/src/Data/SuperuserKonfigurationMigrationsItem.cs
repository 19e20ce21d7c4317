/*
 * Base for migrations that edit the SupervisorEinstellungen configuration, passing that name both
 * as configuration name and as root element name; only subclasses can construct it.
 */
using System;


namespace VELVORA.GEObüro.Data
{
    public class SuperuserKonfigurationMigrationsItem: KonfigurationMigrationsItem
    {
        public const string konfigurationName = "SupervisorEinstellungen";
        public const string konfigurationRootElementName = "SupervisorEinstellungen";

        protected SuperuserKonfigurationMigrationsItem(Guid guid, string name)
            : base(guid, name, konfigurationName, konfigurationRootElementName)
        { }
    }
}
