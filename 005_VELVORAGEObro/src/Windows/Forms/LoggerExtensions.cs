using NLog;

namespace VELVORA.GEObüro.Windows.Forms
{
    internal static class LoggerExtensions
    {
        /// <summary>
        /// The logger's information output, or null when it writes no information, so that a
        /// message after ?. is not even formatted then.
        /// </summary>
        public static InfoLogger Gt(this Logger logger)
        {
            return logger.IsInfoEnabled ? new InfoLogger(logger) : null;
        }
    }

    internal class InfoLogger
    {
        private readonly Logger logger;

        public InfoLogger(Logger logger)
        {
            this.logger = logger;
        }

        public void InfoFormat(string format, params object[] args)
        {
            logger.Info(string.Format(format, args));
        }
    }
}
