/*
 * Static translation helper. It builds one ResourceManager and decides once, from the UI culture,
 * whether translation is active. Translation is on unless the culture is exactly German (Germany).
 * ml_string returns the resource text for "_" plus the ID while translation is active, and
 * otherwise returns the passed text. The description attribute resolves its text through
 * ml_string.
 */
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Reflection;
using System.ComponentModel;


namespace MultiLang
{
    class ml
    {
        private static string RootNamespace;
        private static ResourceManager ResMgr;
        private static bool translationActive = true;

        public static string[] SupportedCultures = new string[] { "de", "en", "af" };

		static ml()
        {
            RootNamespace = "VELVORA.GEObüro.DAL";
            if (RootNamespace.Length > 0)
            {
                // Resources are looked up under the base name "VELVORA.GEObüro.DAL.MultiLang" in
                // the executing assembly.
                ResMgr = new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
            }
            else
            {
                ResMgr = new ResourceManager("MultiLang", Assembly.GetExecutingAssembly());
            }

            // The initial state comes from the UI culture of whichever thread first touches the
            // class.
            SetTranslationActive(Thread.CurrentThread.CurrentUICulture);
        }

        private static void SetTranslationActive(CultureInfo ci)
        {
            // Only the exact name "de-DE" disables translation. Cultures such as "de-AT" or
            // neutral "de" keep translation on.
            translationActive = ci.Name != "de-DE";
        }

        /// <summary>
        /// UseCulture works like 'Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture)'
        /// </summary>
        public static void ml_UseCulture(CultureInfo ci)
        {
            Thread.CurrentThread.CurrentUICulture = ci;
            SetTranslationActive(ci);
        }

        /// <summary>
        /// returns the translation of the Text if current culture is not German, otherwise the Text itself. 
        /// </summary>
        public static string ml_string(int StringID, string Text)
        {
            if (translationActive)
            {
                return ml_resource(StringID);
            }

            return Text;
        }

        /// <summary>
        /// returns the translation of this string from the resource xml
        /// </summary>
        public static string ml_resource(int StringID)
        {
            // The key is prefixed with an underscore, so ID 42 is looked up as "_42".
            return ResMgr.GetString("_" + StringID.ToString());
        }

    }

    class ml_DescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// The text is resolved when the attribute instance is constructed, using the translation
        /// state at that moment.
        /// </summary>
        public ml_DescriptionAttribute(int StringID, string Text) : base(ml.ml_string(StringID, Text))
        {
        }
    }
}
