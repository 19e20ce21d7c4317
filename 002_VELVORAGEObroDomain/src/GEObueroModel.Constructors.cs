/*
 * Sets up the Entity Framework context by applying an optional shared command timeout, turning off
 * database initialization and routing non-blank SQL log messages to NLog at trace level.
 */
namespace VELVORA.GEObüro.Domain
{
    using VELVORA.Core;
    using NLog;
    using System.Data.Entity;

    ///<inheritdoc/>
    public partial class GEObueroModel : DbContext
    {
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Static, so one value applies to every new instance; null keeps the provider's default
        /// timeout.
        /// </summary>
        public static int? CommandTimeout { get; set; } = null;

        ///<inheritdoc/>
        public GEObueroModel()
        {
            Init();
        }

        ///<inheritdoc cref="GEObueroModel()"/>
        public GEObueroModel(string name) : base(name ?? "name=GEObueroModel")
        {
            Init();
        }

        private void Init()
        {
            if (CommandTimeout.HasValue)
            {
                this.Database.CommandTimeout = CommandTimeout;
            }

            // A null initializer stops Entity Framework from creating or migrating the schema.
            Database.SetInitializer<GEObueroModel>(null);

            this.Database.Log = (m) =>
            {
                // Blank messages are dropped, so the trace holds only text.
                if (string.IsNullOrWhiteSpace(m))
                {
                    return;
                }

                LogWriter.Trace(Logger, this, () => m);
            };
        }
    }
}
