/*
 * Lists module names from the license manager's module object by reflection. GetModule picks the
 * public bool fields, then the bool properties, whose current value equals the requested flag, and
 * returns their names as they stand, underscores included.
 */
using VELVORA.Win32API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace VELVORA.GEObüro.Lizenzen.Dal
{
	public class LizenzModulRepository : ILizenzModulRepository
	{
		private readonly LizenzManager lizenzManager;

		public LizenzModulRepository(LizenzManager lizenzManager)
		{
			this.lizenzManager = lizenzManager;
		}

		public List<string> GetModule(bool licensed)
		{
			LizenzManager.GBModule modul = lizenzManager.Module;
			return GetModuleNames(modul, b => licensed.Equals(b)).ToList();
		}

		/// <summary>
		/// Lazy iterator that yields fields before properties. A member is yielded only when
		/// compare returns true for its boxed value.
		/// </summary>
		private IEnumerable<string> GetModuleNames(object obj, Func<bool?, bool> compare)
		{
			Type modulType = obj.GetType();

			FieldInfo[] fields = modulType.GetFields();
			foreach (FieldInfo field in fields)
			{
					if (field.FieldType == typeof(bool))
					{
						bool? lizensiert = field.GetValue(obj) as bool?;
						if (compare(lizensiert))
						{
							yield return field.Name;
						}
					}
			}

			PropertyInfo[] props = modulType.GetProperties();
			foreach (PropertyInfo prop in props)
			{
					if (prop.PropertyType == typeof(bool))
					{
						bool? lizensiert = prop.GetValue(obj) as bool?;
						if (compare(lizensiert))
						{
							yield return prop.Name;
						}
					}
			}

		}
	}
}
