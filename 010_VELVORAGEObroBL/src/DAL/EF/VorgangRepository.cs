/*
 * Creates process records (GBVorgang) for the one order whose ID is fixed at construction. The Add
 * methods only add entities to the context and never call SaveChanges, so the caller must save.
 * The kind of record used for a new section is read from the XML settings stored in GBParameter.
 */
using System;
using System.Data.Entity;
using System.IO;
using System.Xml;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL.EF
{
    public class VorgangRepository
    {
        private readonly GEObueroModel context;
        private readonly int auftragId;

        public VorgangRepository(GEObueroModel context, int auftragId)
        {
            this.auftragId = auftragId;
            this.context = context;
        }
        public void AddAuftragAngelegt()
        {
            GBVorgang gbVorgang = Create(Vorgangsart.AuftragAngelegt);
            context.GBVorgang.Add(gbVorgang);
        }

        public void AddAbschnittAngelegt()
        {
            var vorgangsartAbschnittAngelegt = GetVorgangsartAbschnittAngelegt();

            // A missing ID, an unparseable ID or -1 means no record is added.
            if (vorgangsartAbschnittAngelegt.HasValue &&
                vorgangsartAbschnittAngelegt.Value != -1)
            {
                GBVorgang gbVorgang = Create(vorgangsartAbschnittAngelegt.Value);
                context.GBVorgang.Add(gbVorgang);
            }
        }

        private int? GetVorgangsartAbschnittAngelegt()
        {
            // If the settings row is missing, the null string makes the StringReader constructor
            // throw. Malformed XML makes Load throw.
            var einstellungen = context.Database.ExecuteScalarAs<string>("select Wert from GBParameter where Name ='GBEinstellungen'");
            using (var re = new StringReader(einstellungen))
            {
                var xdoc = new XmlDocument();
                xdoc.Load(re);
                // The XPath finds the first matching node anywhere in the document. If the node is
                // missing, ?. gives null, which TryParse rejects.
                if (int.TryParse(xdoc.SelectSingleNode("//VorgangsartAbschnittAngelegt/ID")?.InnerText, out int vorgangsartAbschnittAngelegt))
                    return vorgangsartAbschnittAngelegt;
            }
            return null;
        }

        private GBVorgang Create(Vorgangsart vorgangsart)
        {
            return Create((int)vorgangsart);
        }

        private GBVorgang Create(int vorgangsartId)
        {
            // Datum and C_erzeugt get the same local timestamp.
            var vorgang = context.GBVorgang.Create();
            vorgang.C_Vorgangsart = vorgangsartId;
            vorgang.Datum = DateTime.Now;
            vorgang.C_Auftrag = auftragId;
            vorgang.C_erzeugt = vorgang.Datum;
            return vorgang;
        }

        /// <summary>
        /// The entity is returned so the caller can set further fields before saving.
        /// </summary>
        public GBVorgang AddVorgang(int vorgangsartId)
        {
            var gbVorgang = Create(vorgangsartId);
            context.GBVorgang.Add(gbVorgang);
            return gbVorgang;
        }

        public void AddAuftragFertig()
        {
            GBVorgang gbVorgang = Create(Vorgangsart.AuftragFertig);
            context.GBVorgang.Add(gbVorgang);
        }
    }
}
