namespace MultiLang
{
    using System;
    using System.Reflection;
    using System.Resources;
    using System.Threading;
    using System.Diagnostics.CodeAnalysis;

    using System.ComponentModel;

    /// <summary>
    /// Gets a resource string for the specified ID and locale.
    /// A MultiLang comment is immediately converted into a resource call with the text.
    /// When the resource function is called, translation of $-values does not happen:
    /// MultiLang comment is only converted into a normal string.
    /// </summary>
    internal class ml
    {
        /// <summary>
        /// Namespace with assembly
        /// </summary>
        private static string RootNamespace;

        /// <summary>
        /// Resource manager of the assembly
        /// </summary>
        private static ResourceManager ResMgr;

        /// <summary>
        /// Boolean value that indicates whether translation mechanism is active
        /// </summary>
        private static bool translationActive = true;

        /// <summary>
        /// Culture names supported by translation
        /// </summary>
        public static string[] SupportedCultures = { "af", "de", "de-AT", "en" };

        /// <summary>
        /// Static constructor.
        /// </summary>
        static ml()
        {
            // Namespace of the assembly
            RootNamespace = "VELVORA.Core.IO";

            // RootNamespace is set just above and is never empty, so resources always come from
            // "VELVORA.Core.IO.MultiLang" in this assembly.
            if (RootNamespace.Length > 0)
                ResMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
            else
                ResMgr = new ResourceManager("MultiLang", Assembly.GetExecutingAssembly());

            // The culture is read once, from the thread that first touches ml. Later changes take
            // effect only through ml_UseCulture.
            SetTranslationActive(Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Activates translation unless the given culture is de-DE.
        /// </summary>
        /// <param name="ci"></param>
        private static void SetTranslationActive(System.Globalization.CultureInfo ci)
        {
            // Exact match on "de-DE": the literals in code are German, so only that culture uses
            // them directly. "de" and "de-AT" still go through the resources.
            translationActive = ci.Name != "de-DE";
        }

        /// <summary>
        /// If called prior to the translation context a specific culture different from the
        /// default will be used which is typically set with Thread.CurrentThread.CurrentUICulture
        /// </summary>
        /// <param name="ci"></param>
        public static void ml_UseCulture(System.Globalization.CultureInfo ci)
        {
            // The culture is set for the calling thread only, but translationActive is static and
            // applies to all threads.
            Thread.CurrentThread.CurrentUICulture = ci;
            SetTranslationActive(ci);
        }

        /// <summary>
        /// If translation is activated the text will be replaced
        /// by the corresponding text of the current culture.
        /// </summary>
        /// <param name="StringID">Literal's index</param>
        /// <param name="Text">Literal</param>
        /// <returns></returns>
        public static string ml_string(int StringID, string Text)
        {
            // When translation is active, a missing resource yields null, not the literal.
            return (translationActive ? ml_resource(StringID) : Text);
        }

        /// <summary>
        /// Gets a resource string of the current culture for a specified ID.
        /// </summary>
        /// <param name="StringID">Literal's index</param>
        /// <returns></returns>
        public static string ml_resource(int StringID)
        {
            // Resource keys are "_" plus the ID, e.g. 42 becomes "_42". The lookup uses the
            // thread's CurrentUICulture.
            return ResMgr.GetString("_" + StringID.ToString());
        }
    }

    internal class ml_DescriptionAttribute: DescriptionAttribute
    {
        /// <summary>
        /// The text is resolved once, when the attribute is constructed, in the culture active at
        /// that moment.
        /// </summary>
        public ml_DescriptionAttribute(int StringID, string Text)
            : base(ml.ml_string(StringID, Text))
        {
        }
    }

    internal class ml_CategoryAttribute : CategoryAttribute
    {
        public ml_CategoryAttribute(int StringID, string Text)
            : base(ml.ml_string(StringID, Text))
        {
        }
    }

    internal class ml_DefaultValueAttribute : DefaultValueAttribute
    {
        public ml_DefaultValueAttribute(int StringID, string Text)
            : base(ml.ml_string(StringID, Text))
        {
        }
    }
}
