using System;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Threading;
using System.ComponentModel;
using System.Globalization;

namespace VELVORA.GEObüro.ML
{
    internal class ml
    {
	    // RootNamespace:
		private static string RootNamespace ="VELVORA.GEObüro.DAL";

	    // Resource Manager:
	    private static ResourceManager ResMgr;

	    // tells if translation is active (to save querying several situations):
	    private static bool translationActive= true;


		public static string[] SupportedCultures = {"de", "en","af"};


		/// <summary>
		/// Runs once per process before the first member is used; the resource manager and the
		/// starting translation flag come from the UI culture of the thread that first touches this
		/// class.
		/// </summary>
		static ml()
		{
            if (RootNamespace.Length > 0)
            {
                // Resource names are looked up as "<namespace>.MultiLang", so the embedded
                // resource file must carry that full name.
                ResMgr= new ResourceManager(RootNamespace + ".MultiLang", Assembly.GetExecutingAssembly());
            }
            else
            {
                ResMgr= new ResourceManager("MultiLang", Assembly.GetExecutingAssembly());
            }
            SetTranslationActive(Thread.CurrentThread.CurrentUICulture);
		}


		private static void SetTranslationActive(CultureInfo ci)
		{
			// Only the exact name "de-DE" turns translation off; "de", "de-AT" or "de-CH" still go
			// through the resource manager.
			if (ci.Name.Equals("de-DE"))
			{
				translationActive=false; //bypass translation of '_nnn' entries in vb.net source code
				// no need for translation as we are in the default language (= no database access at all, and no waiting)
			}
			else
			{
				translationActive=true;
			}
		}


		/// <summary>
		/// Sets the culture on the calling thread only, while the translation flag is static and
		/// shared by all threads.
		/// </summary>
		public static void ml_UseCulture(CultureInfo ci)
		{
			Thread.CurrentThread.CurrentUICulture = ci;
			SetTranslationActive(ci); // tells if translation is active (to save querying several situations):
		}




		/// <summary>
		/// Returns the passed text unchanged while translation is off, otherwise the resource entry
		/// "_&lt;StringID&gt;", so both must say the same thing.
		/// </summary>
		public static string ml_string(int StringID, string Text)
		{
			if (translationActive)
			{
				return ml_resource(StringID);
			}
			return Text;
		}

		public static string ml_resource(int StringID)
		{
			// Keys have the form "_" plus the number, e.g. 123 gives "_123"; the result is null
			// when no entry with that key exists.
			return ResMgr.GetString("_" + StringID.ToString());
	    }
	}

	/// <summary>
	/// The description is resolved once, when the attribute is built, so a later culture change
	/// does not alter it.
	/// </summary>
	internal class ml_DescriptionAttribute : DescriptionAttribute
	{
		// With the id alone the text comes from the resources, whatever the culture; without an
		// entry the description is empty.
		public ml_DescriptionAttribute(int StringID)
			: base(ml.ml_resource(StringID) ?? string.Empty)
		{
		}

		public ml_DescriptionAttribute(int StringID, string Text)
            : base(ml.ml_string(StringID, Text))
		{

		}
	}

	internal class ml_CategoryAttribute : CategoryAttribute
	{
		// Without an entry the category is "Misc", CategoryAttribute's default.
		public ml_CategoryAttribute(int StringID)
			: base(ml.ml_resource(StringID) ?? "Misc")
		{
		}

		public ml_CategoryAttribute(int StringID, string Text)
			: base(ml.ml_string(StringID, Text))
		{
		}
	}

	internal class ml_DisplayNameAttribute : DisplayNameAttribute
	{
		// Without an entry the display name is empty, so the property's own name is shown.
		public ml_DisplayNameAttribute(int StringID)
			: base(ml.ml_resource(StringID) ?? string.Empty)
		{
		}

		public ml_DisplayNameAttribute(int StringID, string Text)
			: base(ml.ml_string(StringID, Text))
		{
		}
	}

	internal class ml_DefaultValueAttribute : DefaultValueAttribute
	{
		// Without an entry the default value is null.
		public ml_DefaultValueAttribute(int StringID)
			: base(ml.ml_resource(StringID))
		{
		}

		public ml_DefaultValueAttribute(int StringID, string Text)
			: base(ml.ml_string(StringID, Text))
		{
		}
	}



}
