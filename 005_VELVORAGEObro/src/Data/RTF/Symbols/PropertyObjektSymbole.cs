using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Data;
using VELVORA.Core;

namespace VELVORA.GEObüro.Data.RTF.Symbols {
	/// <summary>
	/// Verwaltung von Symbolen für die Eigenschaften der per VorlageNet einsetzbaren Objekte
	/// </summary>
	public class PropertyObjektSymbole : Objekt {

		/// <summary>
		/// Symbol auf die Properties
		/// </summary>
		public class PropertySymbol : ObjektSymbol {

			/// <summary>
			/// Das zugehörige Objekt
			/// </summary>
			public readonly PropertyObjektSymbole PropertyObjekt;

			/// <summary> 
			/// Symbol erzeugen ohne Parametertypen 
			/// </summary> 
			/// <param name="propertyObjekt"> Zugehöriges Objekt </param> 
			/// <param name="name"> Name des Symbols </param> 
			/// <param name="func"> Funktion </param> 
			public PropertySymbol(PropertyObjektSymbole propertyObjekt,string name, ResultFunktion func) : this(propertyObjekt, name, func, null) {}
			
			/// <summary>
			/// Symbol erzeugen 
			/// </summary>
			/// <param name="propertyObjekt">Zugehöriges Objekt </param>
			/// <param name="name">Name des Symbols </param>
			/// <param name="func">Funktion </param>
			/// <param name="parameter">Parameter </param>
			public PropertySymbol(PropertyObjektSymbole propertyObjekt, string name, ResultFunktion func, SchriftNET.Symbol.ParamTypen[] parameter) : base(name, func, parameter) {
				this.PropertyObjekt = propertyObjekt;
			}

			/// <summary>
			/// Drops the links to the template and to the owner's PropertyValue delegate before the
			/// base class is disposed.
			/// </summary>
			protected override void Dispose(bool disposing) {
				if (disposing) {
					this.Schrift = null;
					f = null;
				}
				base.Dispose(disposing);
			}

			/// <summary>
			/// Symbol klonen
			/// </summary>
			/// <returns></returns>
			public override ObjektSymbol Clone(String name) {
				// The clone shares owner, function, parameter types, template and parameters; only
				// the name differs.
				return new PropertySymbol(PropertyObjekt, name, f, ParameterTypen) { Schrift = Schrift, parameter = parameter };
			}
		}

		/// <summary>
		/// Planobjekt
		/// </summary>
		public Object PropertyObject { get; set; }

		/// <summary>
		/// Insert Statement
		/// </summary>
		protected override string tablename {
			get {
				return null;
			}
		}

		/// <summary>
		/// Musterstatement
		/// </summary>
		protected override string select {
			get {
				return null;
			}
		}

		/// <summary>
		/// Symbolliste
		/// </summary>
		protected override ObjektSymbol[] Symbole {
			get {
				return propertyObjektSymbole;
			}
		}

		//Dictionary der Properties
		private Dictionary<string, PropertySymbol> hashProperties = new Dictionary<string, PropertySymbol>();
		//Liste der Symbole
		private ObjektSymbol[] propertyObjektSymbole;

		/// <summary>
		/// Erzeugt eine neue Property Symbol-Liste
		/// </summary>
		/// <param name="objekte"></param>
		public PropertyObjektSymbole(object[] objekte) {
			// Symbols are collected from the runtime types of all objects. A property name seen
			// again is kept only once, and the first one wins.
			foreach (var o in objekte)
				addType(o.GetType());
			this.setPropertySymbole();
		}

		/// <summary>
		/// Gibt Ressourcen frei
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing) {
			// Each symbol is detached from its template, then the list and the lookup are cleared.
			base.Dispose(disposing);
			if (disposing) {
				if (propertyObjektSymbole != null)
					foreach (ObjektSymbol os in this.propertyObjektSymbole) {
						os.Schrift = null;
					}
				this.propertyObjektSymbole = null;
				this.hashProperties.Clear();
				this.PropertyObject = null;
			}
		}

		/// <summary>
		/// Hinzufügen eines Symoltyps(Objektyp)
		/// </summary>
		/// <param name="type">Property Klasse</param>
		public void AddObjectType(Type type) {
			addType(type);
			// Symbole returns this cached array, so it must be rebuilt after every addition.
			setPropertySymbole();
		}

		private void setPropertySymbole() {
			ArrayList propertysymbole = new ArrayList(hashProperties.Values);
			propertyObjektSymbole = propertysymbole.ToArray(typeof(ObjektSymbol)) as ObjektSymbol[];
		}

		//Analyse einer Property Klasse
		private void addType(Type type) {
			foreach (PropertyInfo pi in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
				// Names are lowercased, so properties differing only in case share one symbol.
				// GetSymbol lowercases its lookup the same way.
				string pname = pi.Name.ToLower();
				if (!hashProperties.ContainsKey(pname)) {
					// Every symbol uses the same PropertyValue. The property is resolved by symbol
					// name against the current PropertyObject, so one list serves whichever object
					// is set.
					PropertySymbol psym=new PropertySymbol(this,pname, new ResultFunktion(this.PropertyValue));
					this.hashProperties.Add(pname, psym);
				}
			}
		}

		/// <summary>
		/// Abfrage eines Symbols nach Name
		/// </summary>
		public ObjektSymbol GetSymbol(String name) {
			name = name.ToLower();
			if (hashProperties.ContainsKey(name))
				return this.hashProperties[name];
			return null;
		}

		/// <summary>
		/// Abfrage eines Tabellenfeldes
		/// </summary>
		public object GetValue(PropertyInfo property) {
			return this.GetValue(property, PropertyObject);
		}

		/// <summary>
		/// Abfrage einer Eigenschaft
		/// </summary>
		public object GetValue(PropertyInfo property, object objekt) {
			object rc = null;
			if (property != null) {
				// A null property value becomes "". A null PropertyInfo gives null.
				rc = property.GetValue(objekt, null);
				if (rc == null)
					rc = String.Empty;
			}
			return rc;
		}

		/// <summary>
		/// Wert einer Eigenschaft Setzen
		/// </summary>
		/// <param name="suchinfo">PropertyInfo</param>
		/// <param name="value">Wert</param>
		public void SetValue(PropertyInfo suchinfo, object value) {
			if (suchinfo != null) {
				// Types are matched by full name. Any other type, including nullable ones, is
				// passed through unconverted.
				switch (suchinfo.PropertyType.ToString()) {
					case "System.Double":
						value = Convert.ToDouble(value);
						break;
					case "System.Boolean":
						// "J" and "N" map to true and false in any case. Other text goes to
						// Convert.ToBoolean, which accepts "true" or "false" and throws
						// FormatException otherwise.
						String bs = value.ToString().ToUpper();
						if (bs == "J")
							value = true;
						else if (bs == "N")
							value = false;
						value = Convert.ToBoolean(value);
						break;
					case "System.DateTime":
						value = Convert.ToDateTime(value);
						break;
					case "System.Int16":
						value = Convert.ToInt16(value);
						break;
					case "System.Int32":
						value = Convert.ToInt32(value);
						break;
					case "System.Int64":
						value = Convert.ToInt64(value);
						break;
					case "System.Decimal":
						value = Convert.ToDecimal(value);
						break;
					case "System.Single":
						value = Convert.ToSingle(value);
						break;
				}
				suchinfo.SetValue(this.PropertyObject, value, null);
			}
		}

		//Abfrage für einen Wert aus der Property
		public String PropertyValue(ObjektSymbol s) {
			PropertyInfo pif = PropertyFinder.GetPropertyInfo(this.PropertyObject, s.Name);
			return GetValue(pif).ToString();
		}
	}
}
