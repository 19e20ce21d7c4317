/*
 * Two plain data holders: an immutable tree node with ID, an optional ParentId that is null by
 * default, a display Name and a folder Pfad; and a mutable pairing of an AuftragId with a
 * TechnischesProgramm.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Models
{
    public class TechnischeDatenpfadNode
    {
        public int ID { get; }
        public int? ParentId { get; }
        public string Name { get; }
        public string Pfad { get; }

        public TechnischeDatenpfadNode(int id, string name, string pfad=null ,int? parentId = null)
        {
            ID = id;
            Name = name;
            Pfad = pfad;
            ParentId = parentId;
        }
    }

    public class TechnischesProgrammNodeItem
    {
        public int AuftragId { get; set; }
        public TechnischesProgramm Programm { get; set; }
    }
}
