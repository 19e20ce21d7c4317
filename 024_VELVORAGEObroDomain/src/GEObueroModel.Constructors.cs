namespace VELVORA.GEObüro.Domain
{
    #region namespaces

    using System.Data.Entity;
    using NLog;
    using VELVORA.Core;

    #endregion

    /// <summary>
    /// Represents the model of the GEObüro in sense of the entitiy framework.
    /// </summary>
    public partial class GEObueroModel : DbContext
    {
        #region private fields

        private static int? _commandTimeout;
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        #endregion

        #region public properties

        /// <summary>
        /// Gets/sets the time in seconds to use for database commands. If null,
        /// no value will be set so the default value will be used that is used by
        /// ADO.NET and EF.
        /// </summary>
        public static int? CommandTimeout { get => _commandTimeout; set => _commandTimeout = value; }

        #endregion

        #region constructor / destructor

        /// <summary>
        /// Initializes a new instance of the VELVORA.GEObüro.Domain.GEObueroModel class.
        /// </summary>
        public GEObueroModel() : base()
        {
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the VELVORA.GEObüro.Domain.GEObueroModel class.
        /// </summary>
        /// <param name="name">
        /// Name of the connectionstring to use.
        /// </param>
        public GEObueroModel(string name) : base(name ?? "name=GEObueroModel")
        {
            Init();
        }

        #region private methods

        private void Init()
        {
            // The static value is read once per context, so a later change only affects contexts
            // created afterwards.
            if (GEObueroModel.CommandTimeout.HasValue)
                this.Database.CommandTimeout = GEObueroModel.CommandTimeout;
            // The null initializer stops EF from creating or migrating the schema on first use;
            // this runs on every construction but only sets a process-wide value.
            Database.SetInitializer<GEObueroModel>(null);

            this.Database.Log = m =>
            {
                // Blank fragments from the EF log stream are dropped so the trace holds only
                // statements and their metadata.
                if (string.IsNullOrWhiteSpace(m))
                    return;

                VELVORA.Core.LogWriter.Trace(GEObueroModel.Logger,
                    this,
                    () => m);
            };
        }

        #endregion

        #endregion
    }
}
