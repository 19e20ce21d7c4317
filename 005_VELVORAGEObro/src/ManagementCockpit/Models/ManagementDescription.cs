/*
 * Base for the cockpit's query descriptions. Name defaults to the runtime class name, for example
 * Forderungen, and subclasses supply Sql and Load.
 */
namespace VELVORA.GEObüro.ManagementCockpit.Models
{
    public abstract class ManagementDescription : IManagementDescription
    {
        public string Name {
            get;
            protected set;
        }
        public string Execute {
            get;
            protected set;
        }
        public virtual string SqlSource {
            get;
            protected set;
        }

        public abstract string Sql { get; }

        public abstract void Load();

        public ManagementDescription()
        {
            Name = GetType().Name;
        }
    }
}
