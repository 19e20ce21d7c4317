/*
 * Gathers small extension helpers: error reporting through a user communicator with an optional
 * clipboard copy, date trimming, enum and member attribute lookups, exception-chain walking, SQL
 * Server compilation of SqlKata queries with optional NOLOCK hints, analytics event logging, and
 * type checks. It also declares the exception types the communicator and converters rely on, type
 * converters that turn enum values into caption text and back, and command helpers. The converters
 * share one path: ConvertTo and ConvertFrom dispatch to EnumToString or StringToEnum, and any
 * exception raised there is logged at debug level before the base EnumConverter result is returned
 * instead. The clipboard and the analytics on/off flag are static, so they are shared by the whole
 * process.
 */
namespace VELVORA.Core.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Xml;
    using System.Xml.Linq;

    using VELVORA.Core.Contracts;
    using VELVORA.Core.Exceptions;
    using VELVORA.Core.NLog;

    using SqlKata;
    using SqlKata.Compilers;

    using global::NLog;

    /// <summary>
    /// Error reporting either throws a UserCommunicatorException, when the communicator asks for
    /// that, or shows the error with a callback that copies a text to the clipboard when it is
    /// invoked.
    /// </summary>
    public static class CommunicatorExtensions
    {
        /// <summary>
        /// Process-wide clipboard used by the copy callbacks; while it is null, the copy step does
        /// nothing.
        /// </summary>
        public static IClipboard Clipboard { get; set; }

        /// <summary>
        /// Shows the caller's message; the text placed on the clipboard is the exception summary
        /// from GetExceptionText when an exception is given, otherwise the message itself.
        /// </summary>
        public static void Error(this IUserCommunicator userCommunicator, string title, string message, Exception exception = null)
        {
            // Throwing happens before anything is shown, so in this mode the communicator's Error
            // method is never reached and no copy callback exists.
            if (userCommunicator.ThrowExceptionForError)
            {
                throw new UserCommunicatorException(title, message, exception);
            }

            // The text is computed now, but it is copied only if and when the communicator invokes
            // the callback.
            var clipboardText = exception != null ? GetExceptionText(exception) : message;
            userCommunicator.Error(title, message, () => CopyToClipboard(clipboardText));
        }

        /// <summary>
        /// The displayed text is built from the exception itself and returned to the caller, so the
        /// caller can log or reuse exactly what the user saw.
        /// </summary>
        public static string Error(this IUserCommunicator userCommunicator, string title, Exception exception)
        {
            var exceptionText = GetExceptionText(exception);

            if (userCommunicator.ThrowExceptionForError)
            {
                throw new UserCommunicatorException(title, exceptionText, exception);
            }

            // The clipboard gets the innermost exception's full ToString, which includes its type
            // and stack trace, rather than the shorter text that is displayed.
            var innerstException = exception.GetInnerstException();
            userCommunicator.Error(title, exceptionText, () => CopyToClipboard(innerstException.ToString()));
            return exceptionText;
        }

        /// <summary>
        /// Example: for an outer "Save failed" wrapping "Update error", which wraps "Timeout", the
        /// result is "Save failed", a newline and "Timeout"; middle messages are skipped, and an
        /// exception with no inner exception yields just its own message.
        /// </summary>
        private static string GetExceptionText(Exception exception)
        { 
            var innerstException = exception.GetInnerstException();
            return exception == innerstException ? exception.Message : exception.Message + Environment.NewLine + innerstException.Message;
        }

        /// <summary>
        /// Any exception from the clipboard is swallowed, so a failed copy never replaces the error
        /// the user is looking at.
        /// </summary>
        private static void CopyToClipboard(string text)
        {
            try
            {
                // The second argument asks for the data to be kept on the clipboard after the
                // application exits.
                Clipboard?.SetDataObject(text, true);
            }
            catch (Exception)
            {
                // clipboard access not possible. ignore.
            }
        }
    }

    public static class DateTimeExtensions
    {
        /// <summary>
        /// Rebuilds the value from its fields up to seconds, so milliseconds and sub-millisecond
        /// ticks are dropped; the rebuilt value has DateTimeKind.Unspecified whatever the input
        /// Kind was.
        /// </summary>
        public static DateTime ToDateTimeWithoutMilliseconds(this DateTime dateTime2)
        {
            return new DateTime(dateTime2.Year, dateTime2.Month, dateTime2.Day, dateTime2.Hour, dateTime2.Minute, dateTime2.Second);
        }

        /// <summary>
        /// Same rebuild with seconds forced to zero, e.g. 14:37:52.123 becomes 14:37:00; Kind
        /// becomes Unspecified.
        /// </summary>
        public static DateTime ToSmallDateTime(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0);
        }

        /// <summary>
        /// iso 8601 definition for formatting date and time (without milliseconds) to yyyy-MM-ddTHH:mm:ss
        /// </summary>
        public static string ToIso8601(this DateTime dateTime)
        {
            // The "s" standard format is culture-invariant, so the result does not depend on the
            // current thread culture.
            return dateTime.ToString("s");
        }
    }

    public static class EnumExtensions
    {
        /// <summary>
        /// Looks up the enum member whose name matches value.ToString() and returns its first
        /// attribute of type T, or null when there is none; inherited attributes are not searched.
        /// </summary>
        public static T GetAttribute<T>(this Enum value) where T : Attribute
        {
            var type = value.GetType();
            // The value must be a single named member: an undefined value or a flags combination
            // turns into a string that names no member, leaving the member array empty.
            var memInfo = type.GetMember(value.ToString());
            var atts = memInfo[0].GetCustomAttributes(typeof(T), false);
            return atts.Length > 0 ? (T)atts[0] : null;
        }

        /// <summary>
        /// Uses whatever TypeConverter is registered for the enum type, so an enum marked with
        /// DescriptionEnumConverter or GenericEnumConverter yields its description text, and an
        /// unmarked enum yields its plain name.
        /// </summary>
        public static string Caption(this Enum enumValue)
        {
            return TypeDescriptor.GetConverter(enumValue.GetType()).ConvertToString(enumValue);
        }

        /// <summary>
        /// Plain static helper rather than an extension: returns every value of enum T whose
        /// field-level attribute K passes func, and func receives null for members without K, so it
        /// must handle null.
        /// </summary>
        public static IEnumerable<T> ToList<T, K>(Func<K, bool> func) where K : Attribute
        {
            return Enum.GetValues(typeof(T)).Cast<T>().Where(x => func((typeof(T).GetField(Enum.GetName(typeof(T), x)).GetCustomAttributes(typeof(K), false).FirstOrDefault() as K))).ToList();
        }

        /// <summary>
        /// Changes the Browsable flag on the BrowsableAttribute instance found for this member; a
        /// member without the attribute is left unchanged, and the type parameter is not used.
        /// </summary>
        public static void SetBrowsable<T>(this Enum enumValue, bool browsable)
        {
            var browsableAttribute = enumValue.GetAttribute<BrowsableAttribute>();
            if (browsableAttribute != null)
            {
                // Writes the attribute's non-public instance field named Browsable through
                // reflection, matching the name case-insensitively, because the public property
                // has no setter.
                browsableAttribute.GetType().GetField("Browsable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.IgnoreCase).SetValue(browsableAttribute, browsable);
            }
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>
        /// Get the inner exception
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <returns>An Exception</returns>
        public static Exception GetInnerstException(this Exception exception)
        {
            Exception innerstException = exception;
            // Follows InnerException until it is null, so the result is the deepest exception, or
            // the argument itself when it wraps nothing.
            while (innerstException.InnerException != null)
            {
                innerstException = innerstException.InnerException;
            }

            return innerstException;
        }

        /// <summary>
        /// Get the message(s) of the contained exceptions
        /// </summary>
        /// <param name="exception">Exception</param>
        /// <returns>The message(s) as string.</returns>
        public static string GetMessages(this Exception exception)
        {
            Exception current = exception;
            var messages = new System.Text.StringBuilder();
            // Appends one line per exception from outermost to innermost, each ending with a
            // newline, including the last; for example two levels give "Outer\r\nInner\r\n" on
            // Windows.
            while (current != null)
            {
                messages.AppendLine(current.Message);
                current = current.InnerException;
            }

            return messages.ToString();
        }

        /// <summary>
        /// Takes the column name quoted in the exception message, maps it through mapFieldName (for
        /// example to a display caption) and builds an input-field message around it.
        /// </summary>
        public static string GetUserMessageForField(this NoNullAllowedException exception, Func<string, string> mapFieldName)
        {
            string outputFieldName = GetOutputFieldName(exception, mapFieldName);
            return $"Das Eingabefeld '{outputFieldName}' darf nicht leer sein.";
        }

        private static string GetOutputFieldName(NoNullAllowedException exception, Func<string, string> mapFieldName)
        {
            string exceptionFieldName = GetFieldNameFromException(exception);
            return mapFieldName(exceptionFieldName);
        }

        /// <summary>
        /// Same name extraction and mapping as the field variant; only the sentence around the name
        /// names a column instead of an input field.
        /// </summary>
        public static string GetUserMessageForColumn(this NoNullAllowedException exception, Func<string, string> mapFieldName)
        {
            string outputFieldName = GetOutputFieldName(exception, mapFieldName);
            return $"Die Spalte '{outputFieldName}' darf nicht leer sein.";
        }

        /// <summary>
        /// Returns the text between the first and second single quote of the message; for example,
        /// the message "Column 'Name' does not allow nulls." yields "Name".
        /// </summary>
        private static string GetFieldNameFromException(NoNullAllowedException exception)
        {
            var message = exception.Message;
            var first = message.IndexOf("'");
            var last = message.IndexOf("'", first + 1);
            return message.Substring(first + 1, last - first - 1);
        }
    }

    public static class ObjectExtensions
    {
        /// <summary>
        /// Reads the DefaultValueAttribute of the member named by a lambda such as x =&gt;
        /// x.Amount, searching inherited attributes.
        /// </summary>
        public static TResult GetDefaultValue<TSource, TResult>(this TSource a, Expression<Func<TSource, TResult>> expression)
        {
            return a.GetDefaultValue(expression, true);
        }

        /// <summary>
        /// The lambda body must be a plain member access; a body that is not a MemberExpression,
        /// such as a converted member, makes the cast throw.
        /// </summary>
        public static TResult GetDefaultValue<TSource, TResult>(this TSource a, Expression<Func<TSource, TResult>> expression, bool inherited)
        {
            object[] att = ((MemberExpression)expression.Body).Member.GetCustomAttributes(typeof(DefaultValueAttribute), inherited);
            if (att != null && att.Length > 0)
            {
                if (att[0] is DefaultValueAttribute defValueAttr)
                {
                    // The attribute value is unboxed directly, so its runtime type must match
                    // TResult; for example, a DefaultValue of 1 (an int) cannot be returned as
                    // long.
                    return (TResult)defValueAttr.Value;
                }
            }
            // Without the attribute, the result is default(TResult), such as 0 or null, which
            // cannot be told apart from an explicit default of the same value.
            return default;
        }
    }

    public static class QueryExtensions
    {
        /// <summary>
        /// Creates a fresh compiler for each call, so the NOLOCK setting applies only to this
        /// compilation; the default is off.
        /// </summary>
        public static SqlResult Compile(this Query query, bool useNoLock = false)
        {
            var compiler = new NoLockCompiler { UseNoLock = useNoLock };

            var result = compiler.Compile(query);

            return result;
        }
    }

    /// <summary>
    /// SQL Server compiler that can append a NOLOCK table hint and that tolerates selects without a
    /// FROM component.
    /// </summary>
    class NoLockCompiler : SqlServerCompiler
    {
        public bool UseNoLock { get; set; }

        public override string CompileTableExpression(SqlResult ctx, AbstractFrom from)
        {
            var res = base.CompileTableExpression(ctx, from);
            // Subquery sources are excluded because a table hint cannot follow a derived table;
            // for example, a table Orders compiles to "[Orders] WITH (NOLOCK)", while "(SELECT
            // ...) AS [x]" is left as is.
            if (UseNoLock && from is not QueryFromClause)
            {
                return res + " WITH (NOLOCK)";
            }

            return res;
        }

        /// <summary>
        /// A select without a table (such as "SELECT -1 [#Abteilung]" in a union) has no FROM.
        /// </summary>
        public override string CompileFrom(SqlResult ctx)
            => ctx.Query.HasComponent("from", EngineCode) ? base.CompileFrom(ctx) : string.Empty;
    }

    public static class BrimetoAnalyticsLogExtensions
    {
        /// <summary>
        /// Shared by every logger: once a log call throws, analytics logging stays off for the rest
        /// of the process.
        /// </summary>
        static bool logActive = true;

        /// <summary>
        /// Builds an analytics record for a group and event, lets the caller fill its properties,
        /// and writes it at Info level; nothing is built while logging is switched off.
        /// </summary>
        public static void LogBrimetoAnalyticsInfo(this Logger logger,
            string groupName,
            string eventName,
            Action<BrimetoAnalyticsProperties> properties = null)
        {
            if (!logActive)
            {
                return;
            }

            var logData = new BrimetoAnalyticsLogData(groupName, eventName);

            if (properties != null)
            {
                // The callback runs before the write and outside the try block, so an exception
                // from it reaches the caller and does not switch logging off.
                properties(logData.Properties);
            }

            try
            {
                logger.Info(logData);
            }
            catch (Exception)
            {
                // Only a failure inside logger.Info switches logging off, and the failure itself
                // is not rethrown.
                logActive = false;
            }
        }

        /// <summary>
        /// Logs the start event under the settings group.
        /// </summary>
        public static void LogApplicationStart(this Logger logger, Action<BrimetoAnalyticsProperties> properties = null)
        {
            logger.LogBrimetoAnalyticsInfo(BrimetoAnalyticsGroups.Settings, BrimetoAnalyticsEvent.Start, properties);
        }

        /// <summary>
        /// Logs the open event under the caller's group, with the same switched-off and failure
        /// behaviour as LogBrimetoAnalyticsInfo.
        /// </summary>
        public static void LogOpen(this Logger logger, string groupName, Action<BrimetoAnalyticsProperties> properties = null)
        {
            logger.LogBrimetoAnalyticsInfo(groupName, BrimetoAnalyticsEvent.Open, properties);
        }

        /// <summary>
        /// Logs the action event under the caller's group.
        /// </summary>
        public static void LogAction(this Logger logger, string groupName, Action<BrimetoAnalyticsProperties> properties = null)
        {
            logger.LogBrimetoAnalyticsInfo(groupName, BrimetoAnalyticsEvent.Action, properties);
        }
    }

    public static class TypeExtensions
    {
        /// <summary>
        /// Determines whether or not this <see cref="Type"/> is nullable.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="Type"/> is nullable; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNullable(this Type type)
        {
            // True only for closed Nullable<T> types, such as int?; reference types are not
            // counted as nullable.
            return type.IsGenericType && type.GetGenericTypeDefinition().Equals(typeof(Nullable<>));
        }

        /// <summary>
        /// Determines whether or not this <see cref="Type"/> is numeric.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>
        /// 	<c>true</c> if the specified <see cref="Type"/> is numeric; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsNumeric(this Type type)
        {
            // Enums are rejected first because Type.GetTypeCode reports an enum's integral base
            // type, which would otherwise count as numeric.
            if (type.IsEnum)
            {
                return false;
            }
            else
            {
                var isNumeric = false;

                // Nullable numbers count as numeric through GetUnderlyingTypeCode: int? gives
                // Int32 and true, DayOfWeek? gives Object and false; Char and Boolean are not
                // listed and give false.
                switch (type.GetUnderlyingTypeCode())
                {
                    case TypeCode.Byte:
                    case TypeCode.Decimal:
                    case TypeCode.Double:
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                    case TypeCode.SByte:
                    case TypeCode.Single:
                    case TypeCode.UInt16:
                    case TypeCode.UInt32:
                    case TypeCode.UInt64:
                        isNumeric = true;
                        break;
                }

                return isNumeric;
            }
        }

        /// <summary>
        /// Gets the <see cref="TypeCode"/> of this <see cref="Type"/>'s underlying type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns>A <see cref="TypeCode"/> value.</returns>
        public static TypeCode GetUnderlyingTypeCode(this Type type)
        {
            // Type.GetTypeCode returns Object for any Nullable<T>, so a nullable type is unwrapped
            // to report its inner type's code.
            var typeCode = Type.GetTypeCode(type);

            var underlyingType = GetUnderlyingType(type);
            if (underlyingType != null)
            {
                // A nullable enum maps to Object, while a plain enum keeps the code of its
                // integral base type, such as Int32.
                if (underlyingType.IsEnum)
                {
                    typeCode = TypeCode.Object;
                }
                else
                {
                    typeCode = Type.GetTypeCode(underlyingType);
                }
            }

            return typeCode;
        }

        /// <summary>
        /// Returns the wrapped type for Nullable&lt;T&gt; and null for every other type; the null
        /// marks that the original code is kept.
        /// </summary>
        private static Type GetUnderlyingType(this Type type)
        {
            if (IsNullable(type))
            {
                return Nullable.GetUnderlyingType(type);
            }

            return null;
        }
    }

    public static class XElementExtensions
    {
        public static string InnerXml(this XNode node)
        {
            using XmlReader reader = node.CreateReader();
            // Move to the first element node or text node.
            reader.MoveToContent();
            // Returns the markup between the element's start and end tags; for <a><b/>text</a>
            // that is the <b> element and the text, without the <a> tags.
            return reader.ReadInnerXml();
        }
    }
}
namespace VELVORA.Core.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    public static class ByteExtensions
    {
        /// <summary>
        /// Divides by 1024 twice as floats; for example, 1572864 bytes gives 1.5 and 0 gives 0.
        /// </summary>
        public static float InMegaByte(this long byteCount)
        {
            return byteCount / 1024f / 1024f;
        }
    }

    /// <summary>
    /// Serializable exception with the standard constructor set; the parameterless constructor uses
    /// an empty message rather than the framework's default text.
    /// </summary>
    [Serializable]
    public class CancelException : Exception
    {
        public CancelException() : this(string.Empty)
        {
        }

        public CancelException(string message) : base(message)
        {
        }

        public CancelException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Serialization constructor that restores the base exception state.
        /// </summary>
        [System.Security.SecuritySafeCritical]
        protected CancelException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }

    public class InfoException : Exception
    {
        public InfoException(string message)
            : base(message)
        {
        }
    }

    public class NotFoundException : Exception
    {
        public NotFoundException(string message)
            : base(message)
        {
        }
    }

    public class NotInListException : Exception
    {
        /// <summary>
        /// The parameterless constructor supplies a fixed message, so callers need not pass one.
        /// </summary>
        public NotInListException() : base("The item is not in the list.")
        {
        }

        public NotInListException(string message) : base(message)
        {
        }

        public NotInListException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class SilentException : Exception
    {
        public SilentException()
        {
        }

        public SilentException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Exception to be thrown when you wants to present the error message via the UserCommunicator
    /// when ThrowExceptionForError is set to true.
    /// </summary>
    public class UserCommunicatorException : Exception
    {
        /// <summary>
        /// Caption for the error, carried beside the message so a handler that catches the
        /// exception can show both.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// The exception's Message holds the error text, and the optional inner exception keeps the
        /// original cause.
        /// </summary>
        public UserCommunicatorException(string title, string message, Exception innerException = null) : base(message, innerException)
        {
            Title = title;
        }
    }
}
namespace VELVORA.Core.ComponentModel
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// DescriptionEnumConverter
    /// </summary>
    public class DescriptionEnumConverter : EnumConverter
    {
        /// <summary>
        /// Receives debug entries for conversions that failed and fell back to the base
        /// EnumConverter.
        /// </summary>
        private static global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Enum type this converter instance handles.
        /// </summary>
        private readonly Type moEnumType;

        public DescriptionEnumConverter(Type poEnumType)
            : base(poEnumType)
        {
            moEnumType = poEnumType;
        }

        /// <summary>
        /// Also claims conversion to the enum type itself, which ConvertTo serves by parsing
        /// value.ToString() through StringToEnum.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType.Equals(moEnumType))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(context, destinationType);
            }
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType.Equals(typeof(string)))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom(context, sourceType);
            }
        }

        /// <summary>
        /// Target enum type: parses the value's text; target string: description or name; any other
        /// target, or any exception, goes to the base EnumConverter.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            try
            {
                if (destinationType.Equals(moEnumType))
                {
                    return StringToEnum(value.ToString()); 
                }
                else if (destinationType.Equals(typeof(string)))
                {
                    return EnumToString(value);
                }
            }
            catch (Exception exception)
            {
                // Any exception here, such as an unmatched string, is logged and then handled by
                // the base conversion instead of reaching the caller.
                LogWriter.Debug(Logger, this, exception: exception);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Strings are parsed by description or name, and values of the enum type become their
        /// text; other inputs, and failures, go to the base EnumConverter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            try
            {
                if (value.GetType().Equals(typeof(string)))
                {
                    return StringToEnum(value.ToString());
                }
                else if (value.GetType().Equals(moEnumType))
                {
                    return EnumToString(value);
                }                
            }
            catch (Exception exception)
            {
                LogWriter.Debug(Logger, this, exception: exception);
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Uses the member's DescriptionAttribute text when present, otherwise its declared name.
        /// </summary>
        protected virtual string EnumToString(object poSource)
        {
            var description = this.GetDescriptionAttribute(poSource);
            return description != null ? description.Description : System.Enum.GetName(moEnumType, poSource);
        }

        /// <summary>
        /// Descriptions are tried first and compared exactly, case-sensitively, in field
        /// declaration order; only then is the text tried as a member name.
        /// </summary>
        protected virtual object StringToEnum(string psSource)
        {
            // Static public fields of an enum type are exactly its named members; the instance
            // field that holds the value is not included.
            System.Reflection.FieldInfo[] enumFields = moEnumType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField);
            foreach (var enumField in enumFields)
            {
                object enumValue = enumField.GetValue(null);
                System.ComponentModel.DescriptionAttribute enumDescr = GetDescriptionAttribute(enumValue);
                if (enumDescr != null && enumDescr.Description == psSource)
                {
                    return enumValue;
                }
            }


            // The name fallback is exact and case-sensitive, so "red" does not match a member
            // named Red; an unmatched string throws, and the calling convert method catches that
            // and uses the base conversion.
            if (Enum.IsDefined(moEnumType, psSource))
            {
                return System.Enum.Parse(moEnumType, psSource);
            }
            else
            {
                throw (new Exception("Can't work it out, I give up!"));
            }
        }

        private DescriptionAttribute GetDescriptionAttribute(object enumValue)
        {
            // Finds the field named by the value's ToString() and returns its first
            // DescriptionAttribute, or null when the member has none.
            if (enumValue.GetType().GetField(enumValue.ToString()).GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false) is System.ComponentModel.DescriptionAttribute[] attributes)
            {
                if (attributes.Length > 0)
                {
                    return attributes[0];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// GenericEnumConverter
    /// </summary>
    public class GenericEnumConverter : EnumConverter
    {
        /// <summary>
        /// Created on first access to ResourceManager and then shared by all instances.
        /// </summary>
        private static System.Resources.ResourceManager resourceManager = null;
        private static global::NLog.Logger Logger = global::NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Enum type this converter instance handles.
        /// </summary>
        private Type moEnumType;

        /// <summary>
        /// Sortiert die Liste anhand des Attributes SortOrderAttribute
        /// </summary>
        /// <param name="context">Context type of an ITypeDescriptorContext.</param>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Fix order
            return new StandardValuesCollection(base.GetStandardValues(context)
                .Cast<object>()
                .Select(value => value)
                .OrderBy(value => this.GetSortOrderAttribute(value)?.SortOrder ?? int.MaxValue)
                .ToArray());
        }

        /// <summary>
        /// Reads the first SortOrderAttribute on the member field named by the value; a member
        /// without one yields null.
        /// </summary>
        private SortOrderAttribute GetSortOrderAttribute(object enumValue)
        {
            var attributes = this.moEnumType.GetField(enumValue.ToString()).GetCustomAttributes(typeof(SortOrderAttribute), false) as SortOrderAttribute[];
            return attributes.Length == 0 ? null : attributes[0];
        }

        /// <summary>
        /// Get the custom ResourceManager used for retrieving resource strings
        /// </summary>
        public static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Built lazily for the resource base name "EnumResources" in the assembly that
                // contains this code.
                if (resourceManager == null)
                {
                    System.Reflection.Assembly oAssembly = System.Reflection.Assembly.GetExecutingAssembly();
                    resourceManager = new System.Resources.ResourceManager("EnumResources", oAssembly);
                }
                return resourceManager;
            }
        }

        /// <summary>
        /// Initialize a new instance of the GenericEnumConverter
        /// </summary>
        public GenericEnumConverter(Type poEnumType) : base(poEnumType)
        {
            moEnumType = poEnumType;
        }

        /// <summary>
        /// Determine whether this TypeConverter can convert the parameter
        /// </summary>
        /// <param name="context"> Type context type </param>
        /// <param name="destinationType"> Type of destination for a TypeConverter </param>
        /// <returns> Whether this TypeConverter can convert the parameter </returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType.Equals(moEnumType))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(context, destinationType);
            }
        }

        /// <summary>
        /// Determine whether this TypeConverter can convert the parameter
        /// </summary>
        /// <param name="context"> Type context type </param>
        /// <param name="sourceType"> Type for a TypeConverter </param>
        /// <returns> Whether this TypeConverter can convert the parameter </returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType.Equals(typeof(string)))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom(context, sourceType);
            }
        }

        /// <summary>
        /// ConvertTo Method
        /// </summary>
        /// <param name="context">Context type of the member</param>
        /// <param name="culture">CultureInfo</param>
        /// <param name="value">Value</param>
        /// <param name="destinationType">Destination type</param>
        /// <returns>Returns the result type</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Same dispatch and fallback as DescriptionEnumConverter: enum target parses text,
            // string target yields caption text, and failures are logged and handled by the base
            // converter.
            try
            {
                getDescriptionAttribute(value);

                if (destinationType.Equals(moEnumType))
                {
                    return StringToEnum(value.ToString());
                }
                else if (destinationType.Equals(typeof(string)))
                {
                    return EnumToString(value);
                }
            }
            catch (Exception exception)
            {
                LogWriter.Debug(Logger, this, exception: exception);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Strings become enum values through StringToEnum, and values of the enum type become
        /// caption text; anything else, and any failure, goes to the base converter.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            try
            {
                if (value.GetType().Equals(typeof(string)))
                {
                    return StringToEnum(value.ToString());
                }
                else if (value.GetType().Equals(moEnumType))
                {
                    return EnumToString(value);
                }
            }
            catch (Exception exception)
            {
                LogWriter.Debug(Logger, this, exception: exception);
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Without a description, the member name is turned into a caption: underscores become
        /// spaces and the ends are trimmed, so "Option_A" gives "Option A" and "_1_Tag" gives "1
        /// Tag".
        /// </summary>
        protected virtual string EnumToString(object poSource)
        {
            string sMessage;
            System.ComponentModel.DescriptionAttribute oDescriptionAttribute = this.getDescriptionAttribute(poSource);
            if (oDescriptionAttribute == null)
            {
                sMessage = System.Enum.GetName(moEnumType, poSource);
                sMessage = sMessage.Replace("_", " ").Trim();
            }
            else
            {
                sMessage = oDescriptionAttribute.Description;
            }
            return sMessage;
        }

        /// <summary>
        /// Hook that derived converters can override to accept a source string as matching an enum
        /// value directly.
        /// </summary>
        protected virtual bool IsEnumSource(string psSource, object value)
        {
            return psSource.Equals(value);
        }

        /// <summary>
        /// Per member, first the IsEnumSource hook is tried, then the member's description; if
        /// neither matches, the caption is turned back into a member name.
        /// </summary>
        protected virtual object StringToEnum(string psSource)
        {
            foreach (System.Reflection.FieldInfo enumFields in moEnumType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField))
            {
                object enumValue = enumFields.GetValue(null);
                if (IsEnumSource(psSource, enumValue))
                {
                    return enumValue;
                }
                else
                {
                    // Only the first DescriptionAttribute on a member is compared: the loop breaks
                    // on a mismatch instead of checking further ones.
                    foreach (Attribute enumAttribute in enumFields.GetCustomAttributes(true))
                    {
                        if (enumAttribute is System.ComponentModel.DescriptionAttribute)
                        {
                            if (((System.ComponentModel.DescriptionAttribute)enumAttribute).Description == psSource)
                            {
                                return enumValue;
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
            // Reverses the caption rule of EnumToString: spaces become underscores, so "Option A"
            // gives "Option_A".
            string sMessage = psSource.Replace(" ", "_");
            // A caption that starts with a digit regains the leading underscore, so "1 Tag" gives
            // "_1_Tag"; an empty string throws here, and the caller catches it.
            if (char.IsDigit(psSource[0]))
            {
                sMessage = "_" + sMessage;
            }

            // Name matching is exact and case-sensitive; an unmatched string throws, and ConvertTo
            // or ConvertFrom then falls back to the base converter.
            if (Enum.IsDefined(moEnumType, sMessage))
            {
                return System.Enum.Parse(moEnumType, sMessage);
            }
            else
            {
                throw (new Exception("Can't work it out, I give up!"));
            }
        }

        /// <summary>
        /// Scans the members for the one whose value equals enumValue and returns its first
        /// DescriptionAttribute, or null.
        /// </summary>
        private DescriptionAttribute getDescriptionAttribute(object enumValue)
        {
            DescriptionAttribute descriptionAttribute = null;
            foreach (System.Reflection.FieldInfo enumFields in moEnumType.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetField))
            {
                // Boxed enum equality requires the same enum type, so a plain integer argument
                // matches no member and gives null.
                if (enumFields.GetValue(null).Equals(enumValue))
                {
                    foreach (Attribute enumAttribute in enumFields.GetCustomAttributes(true))
                    {
                        if (enumAttribute is System.ComponentModel.DescriptionAttribute)
                        {
                            descriptionAttribute = (DescriptionAttribute)enumAttribute;
                            break;
                        }
                    }
                    break;
                }
            }
            return descriptionAttribute;
        }
    }

    /// <summary>
    /// Lets derived converters map values of enum T to fixed texts through a dictionary, falling
    /// back to GenericEnumConverter for values without an entry.
    /// </summary>
    public abstract class GenericTypeEnumConverter<T> : GenericEnumConverter
    {
        /// <summary>
        /// Value-to-text map; derived classes must assign it before any conversion, because both
        /// overrides read it.
        /// </summary>
        protected Dictionary<T, string> dictionary;
        /// <summary>
        /// Entry key used for values that T does not define, so one dictionary text can stand in
        /// for all of them.
        /// </summary>
        protected T nullValue;

        /// <summary>
        /// Initialize a new instance of the <see cref="GenericTypeEnumConverter"/> class.
        /// </summary>
        public GenericTypeEnumConverter(Type poEnumType)
            : base(poEnumType)
        {
        }

        #region Overridden Methods

        /// <summary>
        /// Converts the <see cref="Enum"/> to its <see cref="String"/> representation.
        /// </summary>
        /// <param name="poSource">The <see cref="Enum"/> value to convert.</param>
        /// <returns>The <see cref="String"/> representation of the <see cref="Enum"/>.</returns>
        ///<exception cref="InvalidCastException">Thrown when the <see cref="Enum"/> value is not the same as <see cref="T"/></exception>
        protected override string EnumToString(object poSource)
        {           
                var current = typeof(T);
                // Starts from nullValue, so a source that is not a defined member of T is looked
                // up under the nullValue key.
                var enumValue = nullValue;

                // A defined value is re-parsed from its name to obtain a typed T key; for example,
                // a boxed member Red of T becomes the key Red.
                if (Enum.IsDefined(current, poSource))
                {
                    enumValue = (T)Enum.Parse(current, poSource.ToString());
                }

                if (dictionary.ContainsKey(enumValue))
                {
                    return dictionary[enumValue];
                }

                // Values without a dictionary entry get the description or caption text from
                // GenericEnumConverter.
                return base.EnumToString(poSource);
        }       

        /// <summary>
        /// Converts the <see cref="String"/> to its <see cref="Enum"/> representation.
        /// </summary>
        /// <param name="psSource">The <see cref="String"/> value to convert.</param>
        /// <returns>The <see cref="Enum"/> representation of the <see cref="String"/>.</returns>
        protected override object StringToEnum(string psSource)
        {       
                // Returns the first key whose text equals the source exactly; if two keys share a
                // text, which one wins depends on the dictionary's enumeration order.
                foreach (var mapping in this.dictionary)
                {
                    if (psSource == mapping.Value)
                    {
                        return mapping.Key;
                    }
                }

                // Texts not in the dictionary go through GenericEnumConverter's description and
                // name matching.
                return base.StringToEnum(psSource);         
        }

        #endregion
    }

    /// <summary>
    /// Displays an int array as an entry count instead of its contents.
    /// </summary>
    public class IdArrayConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(int[]))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(context, destinationType);
            }
        }

        /// <summary>
        /// The destination type is not checked, so the count text is returned for every target; a
        /// value that is not an int array counts as zero.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var entriesCount = 0;

            if (value is int[] ids)
            {
                entriesCount = ids.Length;
            }

            // Exactly one id selects the singular text; any other count, including zero, fills the
            // plural format, so three ids give the plural text with 3 inserted.
            return entriesCount == 1
                    ? MultiLang.ml.ml_string(3, "1 Eintrag")
                    : string.Format(MultiLang.ml.ml_string(4, "{0} Einträge"), entriesCount);
        }
    }

    /// <summary>
    /// OutlookKalenderAbgleichConverter.
    /// </summary>
    public class OutlookKalenderAbgleichConverter : TextBooleanConverter
    {
        /// <summary>
        /// Initializes a new instance of the OutlookKalenderAbgleichConverter.
        /// </summary>
        public OutlookKalenderAbgleichConverter()
            : base("eigenen Kalender", "alle Kalender")
        {
        }
    }

    /// <summary>
    /// JaNeinConverter.
    /// </summary>
    public class JaNeinConverter : TextBooleanConverter
    {
        /// <summary>
        /// Initializes a new instance of the JaNeinConverter.
        /// </summary>
        public JaNeinConverter()
            : base(MultiLang.ml.ml_string(1, "Ja"), MultiLang.ml.ml_string(2, "Nein"))
        {
        }
    }

    /// <summary>
    /// ExtendedPropertyConverter
    /// </summary>
    public class ExtendedPropertyConverter : ExpandableObjectConverter
    {
        /// <summary>
        /// Always reports properties as supported, so the value can be expanded into its
        /// properties.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Wraps each property in PropDescX and orders them by PropertyOrderAttribute; properties
        /// without the attribute get order 0.
        /// </summary>
        public override System.ComponentModel.PropertyDescriptorCollection GetProperties(
                ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection orProps = TypeDescriptor.GetProperties(value, attributes);
            PropertyDescriptorCollection nProps = new PropertyDescriptorCollection(null);
            foreach (PropertyDescriptor orProp in orProps)
            {
                nProps.Add(new PropDescX(orProp));
            }
            // Pairs hold each property's name and order; their sort order follows
            // PropertyOrderPair's own comparison.
            ArrayList orderedProperties = new ArrayList();
            foreach (PropertyDescriptor pd in nProps)
            {
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
                if (attribute != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }
            // Sorting the pairs fixes the sequence of names passed to the collection sort below.
            orderedProperties.Sort();
            ArrayList propertyNames = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }
            // PropertyDescriptorCollection.Sort(string[]) puts the named properties in the given
            // order, producing a new collection.
            string[] names = (string[])propertyNames.ToArray(typeof(string));

            // return a sorted collection of the properties
            return nProps.Sort(names);
        }
    }

    /// <summary>
    /// Order key read by ExtendedPropertyConverter; it can be placed on properties only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : System.Attribute
    {
        private int _order;

        public PropertyOrderAttribute(int order) { _order = order; }
        public int Order { get { return _order; } }
    }

    /// <summary>
    /// Property descriptor that forwards every operation to the wrapped descriptor and changes only
    /// how DisplayName is chosen.
    /// </summary>
    public class PropDescX : PropertyDescriptor
    {
        /// <summary>
        /// Wrapped descriptor that receives all value, reset and serialization calls.
        /// </summary>
        private PropertyDescriptor _PropDesc;
        private bool _ReadOnly;

        public PropDescX(PropertyDescriptor PropDesc) : base(PropDesc)
        {
            _PropDesc = PropDesc;
        }
        public bool ReadOnly
        {
            get { return _ReadOnly; }
            set { _ReadOnly = value; }
        }
        public override String Category
        {
            get { return _PropDesc.Category; }
        }
        public override string DisplayName
        {
            get
            {
                // Falls back to the property's code name when it has no DisplayNameAttribute or
                // that attribute holds an empty string.
                if (!(_PropDesc.Attributes[typeof(DisplayNameAttribute)] is DisplayNameAttribute dna) || dna.DisplayName == "") return _PropDesc.Name;
                return dna.DisplayName;
            }
        }
        public override Type ComponentType
        {
            get { return _PropDesc.ComponentType; }
        }
        public override bool IsReadOnly
        {
            get
            {
                return _PropDesc.IsReadOnly;
            }
        }
        public override Type PropertyType
        {
            get { return _PropDesc.PropertyType; }
        }
        public override bool CanResetValue(object component)
        {
            return _PropDesc.CanResetValue(component);
        }
        public override object GetValue(object component)
        {
            return _PropDesc.GetValue(component);
        }
        public override void ResetValue(object component)
        {
            _PropDesc.ResetValue(component);
        }
        public override void SetValue(object component, object value)
        {
            _PropDesc.SetValue(component, value);
        }
        public override bool ShouldSerializeValue(object component)
        {
            return _PropDesc.ShouldSerializeValue(component);
        }
    }

    /// <summary>
    /// ReadonlyStringConverter
    /// </summary>
    public class ReadonlyStringConverter : TypeConverter
    {
        /// <summary>
        /// Reports no source type as convertible, so text typed by the user cannot be turned back
        /// into a value.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return false;
        }
    }
}
namespace VELVORA.Core.Commands
{
    using System;
    using System.Windows.Input;

    using VELVORA.Core.Contracts.Commands;

    public class Command
    {
        /// <summary>
        /// Runs the command only when CanExecute returns true for the same value, and returns that
        /// result, so the caller can tell whether it ran.
        /// </summary>
        public static bool Execute(ICommand command, object value = null)
        {
            var result = command.CanExecute(value);
            if (result)
            {
                command.Execute(value);
            }

            return result;
        }

        /// <summary>
        /// Helper method to ensure a proper raise of the CanExecuteChanged event 
        /// of the ICommand interface.
        /// </summary>
        public static void RaiseCanExecuteChanged(IDefaultCommand command)
        {
            command.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Raises CanExecuteChanged on each given command in the order they are passed.
        /// </summary>
        public static void RaiseCanExecuteChanged(params IDefaultCommand[] command)
        {
            foreach (var cmd in command)
            {
                cmd.RaiseCanExecuteChanged();
            }
        }
    }

    /// <summary>
    /// Initializes a new instance of the DefaultCommand class 
    /// </summary>
    public class DefaultCommand : DefaultCommand<object>
    {
        /// <summary>
        /// Initializes a new instance of the DefaultCommand class 
        /// </summary>
        /// <param name="command">
        /// The ICommand.
        /// </param>
        /// <param name="addCanExecute">
        /// Adds an aditonal func which would be executed with the CanExecute Method.
        /// </param>
        public DefaultCommand(ICommand command, params Func<object, bool>[] addCanExecute) : base(command, addCanExecute)
        {
        }

        /// <summary>
        /// For derived commands that set their handlers themselves.
        /// </summary>
        protected DefaultCommand() : base((Action<object>)null)
        {
        }

        public DefaultCommand(Action<object> executeHandler) : base(executeHandler)
        {
        }

        public DefaultCommand(Action<object> executeHandler, Func<object, bool> canExecuteHandler) : base(executeHandler, canExecuteHandler)
        {
        }
    }
}
