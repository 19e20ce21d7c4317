/*
 * Models a dashboard with an id, a name, an XML layout and a Guid, plus methods to check
 * persistence, copy from another dashboard and delete.
 */
using System;

namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public interface IDashboard
    {
        int ID { get; }

        string Name { get; set; }

        string Xml { get; set; }

        Guid Guid { get; }

        bool IsPersistent();

        void Assign(IDashboard dashboard);

        void Delete();
    }
}
