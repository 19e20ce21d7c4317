/*
 * Wraps an NLog Logger with Trace, Debug and Info helpers that prefix each message with the
 * calling class and member. Every public overload first checks whether its level is enabled and
 * returns at once when it is not, so a Func<string> message is never invoked for a disabled level.
 * The generic overloads hand typeof(T) to the matching object overload, and the object overloads
 * all funnel into the private Log, which builds the text from one template.
 */
using System;
using NLog;
using System.Runtime.CompilerServices;

namespace VELVORA.Core
{
    public class LogWriter
    {
        public static void Trace<T>(Logger logger, Func<string> message, Exception exception = null, [CallerMemberName] string callerName = null, params object[] args)
        {
            if (!logger.IsTraceEnabled) return;
            // callerName is passed on explicitly; leaving it out would let the compiler fill in
            // the wrapper's own name, Trace, instead of the original caller's.
            Trace(logger, typeof(T), message, exception, callerName, args);
        }
        public static void Trace(Logger logger, object o, Func<string> message, Exception exception = null, [CallerMemberName] string callerName = null, params object[] args)
        {
            if (!logger.IsTraceEnabled) return;
            // message?.Invoke() evaluates the lazy text only after the level check, and a null
            // delegate becomes a null message, which Log prints as empty.
            Log(logger, LogLevel.Trace, o, message?.Invoke(), callerName, exception, args);
        }

        public static void Trace<T>(Logger logger, string message = null, Exception exception = null, [CallerMemberName] string callerName = null, params object[] args)
        {
            if (!logger.IsTraceEnabled) return;
            Trace(logger, typeof(T), message, exception, callerName, args);
        }
        public static void Trace(Logger logger, object o, string message = null, Exception exception = null, [CallerMemberName] string callerName = null, params object[] args)
        {
            if (!logger.IsTraceEnabled) return;
            Log(logger, LogLevel.Trace, o, message, callerName, exception, args);
        }


        public static void Debug<T>(Logger logger, Func<string> message, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsDebugEnabled) return;
            Debug(logger, typeof(T), message, exception, callerName);
        }
        public static void Debug(Logger logger, object o, Func<string> message, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsDebugEnabled) return;
            Log(logger, LogLevel.Debug, o, message?.Invoke(), callerName, exception);
        }

        public static void Debug<T>(Logger logger, string message = null, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsDebugEnabled) return;
            Debug(logger, typeof(T), message, exception, callerName);
        }
        public static void Debug(Logger logger, object o, string message = null, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsDebugEnabled) return;
            Log(logger, LogLevel.Debug, o, message, callerName, exception);
        }

        public static void Info<T>(Logger logger, Func<string> message, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsInfoEnabled) return;
            Info(logger, typeof(T), message, exception, callerName);
        }
        public static void Info(Logger logger, object o, Func<string> message, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsInfoEnabled) return;
            Log(logger, LogLevel.Info, o, message?.Invoke(), callerName, exception);
        }

        public static void Info<T>(Logger logger, string message = null, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsInfoEnabled) return;
            Info(logger, typeof(T), message, exception, callerName);
        }
        public static void Info(Logger logger, object o, string message = null, Exception exception = null, [CallerMemberName] string callerName = null)
        {
            if (!logger.IsInfoEnabled) return;
            Log(logger, LogLevel.Info, o, message, callerName, exception);
        }

        private static void Log(Logger logger, LogLevel logLevel, object o, string output, string callerName, Exception exception, params object[] args)
        {
            // A Type argument, as the generic overloads pass, is used as is; any other object
            // contributes its runtime type, so typeof(Foo) and an instance of Foo both log under
            // Foo's full name, and null gives an empty class name.
            Type type = o as Type ?? o?.GetType();
            string className = type?.FullName ?? string.Empty;
            output = output ?? string.Empty;

            // The three values fill the named holes in order: class name, caller member name,
            // message text.
            const string format = "{className}->{methodName}: {output}";
            if (exception == null)
                logger.Log(logLevel, format, className, callerName, output);
            else
                logger.Log(logLevel, exception, format, className, callerName, output);
        }
    }
}
