/*
 * Holds the settings of a billing module: rounding options, a kilometre rate, version numbers and
 * a collection of employee groups with their hourly and travel rates. Callers look up a group by
 * its Guid, and fall back to a search by group type and inside/outside billing flags, throwing
 * when neither finds one. The configuration and the nested group class both implement
 * ICustomTypeDescriptor so that properties marked DynamicBrowsable can be filtered at runtime. The
 * configuration forwards to a FilteredCustomTypeDescriptor, while each group filters its own
 * property list. The collection editor blocks removing a group whose Ident occurs in stored
 * invoice XML.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Collections;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Forms;
using static VELVORA.GEObüro.Parameter;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	[Serializable, TypeConverter(typeof(ExtendedPropertyConverter))]
	public class AbrechnungsmodulKonfiguration : Konfiguration, IRundungsKonfiguration, IDynamicBrowsable, ICustomTypeDescriptor
	{
		/// <summary>
		/// Built once in the constructor around this instance; every ICustomTypeDescriptor member
		/// of the configuration forwards to it.
		/// </summary>
		private readonly FilteredCustomTypeDescriptor descriptor;

		[DefaultValue(StundenRundungsEngine.RUNDUNGSTYP.RUND_MA)]
		[DynamicBrowsable]
		public virtual StundenRundungsEngine.RUNDUNGSTYP Rundungstyp { get; set; }

		[DefaultValue(StundenRundungsEngine.RUNDUNGSART.RUND_HALB)]
		[DynamicBrowsable]
		public virtual StundenRundungsEngine.RUNDUNGSART Rundungsart { get; set; }

		[DefaultValue(false)]
		[ml_DisplayName(4382, "Runden getrennt")]
		[ml_Description(4383, "Stunden nach innen und außen getrennt runden.")]
		[TypeConverter(typeof(JaNeinConverter))]
		[DynamicBrowsable]
		public virtual bool RundungAußenInnenGetrennt { get; set; }

		[DefaultValue(false)]
		[ml_DisplayName(4384, "Messgehilfen außen")]
		[ml_Description(4385, "Messgehilfenstunden als Außen abrechnen.")]
		[TypeConverter(typeof(JaNeinConverter))]
		public bool MessgehilfenAussen { get; set; }

		[ml_Description(4386, "Definieren Sie hier die Mitarbeitergruppen und die Zuordnung zu den Mitarbeitern.")]
		[DefaultValue(null)]
		[PropertyOrder(1)]
		[Editor(typeof(MitarbeitergruppeCollectionEditor), typeof(UITypeEditor))]
		public MitarbeitergruppeCollection Mitarbeitergruppen => mitarbeitergruppen;

		[ml_DisplayName(4387, "Kilometersatz")]
		[ml_Description(4388, @"Ist der Betrag, der lt. Verwaltungskostengesetz des jeweiligen Bundeslandes für gefahrene Kilometer abgerechnet werden kann.")]
		[DefaultValue(typeof(decimal), "0")]
		[PropertyOrder(3)]
		public virtual decimal KmSatz { get; set; }

		[Browsable(false)]
		public int Version { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public int CurrentVersion { get; set; }

		/// <summary>
		/// The only instance the getter-only Mitarbeitergruppen property ever returns;
		/// SetDefaultValues clears it in place rather than replacing it.
		/// </summary>
		private MitarbeitergruppeCollection mitarbeitergruppen = new MitarbeitergruppeCollection();

		/// <summary>
		/// Protected, so only subclasses are constructed; defaults are applied after the descriptor
		/// exists.
		/// </summary>
		protected AbrechnungsmodulKonfiguration()
		{
			descriptor = new FilteredCustomTypeDescriptor(this);

			global::Initializer.InitDefaults(this);
		}

		/// <summary>
		/// Linear scan of the groups for a matching Ident, returning on the first hit.
		/// </summary>
		private bool ExistGruppe(Guid ident)
		{
			foreach (Mitarbeitergruppe mitarbeitergruppe in Mitarbeitergruppen)
			{
				if (ident == mitarbeitergruppe.Ident)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Passes Guid.Empty, which sends the lookup straight to the search by type and flags.
		/// </summary>
		public Mitarbeitergruppe GetGruppe(Mitarbeitergruppe.GRUPPENTYP gruppenTyp, bool innen, bool aussen)
		{
			return GetGruppe(gruppenTyp, innen, aussen, Guid.Empty);
		}

		/// <summary>
		/// Example: a non-empty ident that matches a group returns that group directly. A non-empty
		/// ident that matches nothing, or an empty ident, shows the user an error and then searches
		/// by type and flags. If that search also yields null, an exception is thrown, so callers
		/// never receive null.
		/// </summary>
		public Mitarbeitergruppe GetGruppe(Mitarbeitergruppe.GRUPPENTYP gruppenTyp, bool innen, bool aussen, Guid ident)
		{
			Mitarbeitergruppe gruppe = null;

			if (ident != Guid.Empty)
				gruppe = GetGruppeByGuid(ident);

			// Covers both a Guid that matched no group and a call without a Guid.
			if (gruppe == null || ident == Guid.Empty)
			{
				InfoMitarbeiterGruppeNotFound(gruppenTyp, innen, aussen);
				gruppe = GetGruppeByTyp(gruppenTyp, innen, aussen);
			}

			if (gruppe != null)
				return gruppe;

			// Plain Exception with a localized message naming the requested type.
			throw new Exception(string.Format(ml.ml_string(4391, "Bitte definieren Sie die Mitarbeitergruppe für den Typ '{0}'."), gruppenTyp));
		}

		/// <summary>
		/// Shows a localized error through the user communicator; the format string lists Außen
		/// before Innen, so the arguments follow that order, rendered by JaNeinConverter.
		/// </summary>
		private void InfoMitarbeiterGruppeNotFound(Mitarbeitergruppe.GRUPPENTYP gruppenTyp, bool innen, bool aussen)
		{
			JaNeinConverter conv = new JaNeinConverter();
			string message = string.Format(ml.ml_string(4389, "Die Mitarbeitergruppe konnte nicht identifiziert werden. Suche nun über Typ='{0}'; Außen='{1}'; Innen='{2}'."),
				gruppenTyp, conv.ConvertToString(aussen), conv.ConvertToString(innen));

			CoreFactory.CreateUserCommunicator(null).Error(ml.ml_string(4390, "Mitarbeitergruppen"), message);
		}

		private Mitarbeitergruppe GetGruppeByTyp(Mitarbeitergruppe.GRUPPENTYP gruppenTyp, bool innen, bool aussen)
		{
			foreach (Mitarbeitergruppe mitarbeitergruppe in Mitarbeitergruppen)
			{
				// Example: asking for Typ Ingenieur with innen true and aussen false skips an
				// Ingenieur group that only has AußenAbgerechnet set. It returns the first
				// Ingenieur group with InnenAbgerechnet set.
				if (mitarbeitergruppe.Typ == gruppenTyp)
				{
					// A group matches when it bills at least one of the requested kinds of hours;
					// a flag that is false on both sides does not count. Among several matches,
					// collection order decides.
					if ((innen && mitarbeitergruppe.InnenAbgerechnet) ||
						(aussen && mitarbeitergruppe.AußenAbgerechnet))
					{
						return mitarbeitergruppe;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Returns the first group with this Ident, or null; because Clone copies Ident, several
		/// groups can share one and the earliest in the collection wins.
		/// </summary>
		private Mitarbeitergruppe GetGruppeByGuid(Guid ident)
		{
			foreach (Mitarbeitergruppe mitarbeitergruppe in Mitarbeitergruppen)
			{
				if (mitarbeitergruppe.Ident == ident)
					return mitarbeitergruppe;
			}

			return null;
		}

		/// <summary>
		/// Empties the group collection before InitDefaults runs again, leaving the same state the
		/// constructor produces.
		/// </summary>
		public virtual void SetDefaultValues()
		{
			mitarbeitergruppen.Clear();

			global::Initializer.InitDefaults(this);
		}

		public override string ToString()
		{
			return string.Empty;
		}

		#region IDynamicBrowsable Member

		/// <summary>
		/// Gives the same answer for every property: true only when the current user is a super
		/// user.
		/// </summary>
		public bool PropertyBrowsable(PropertyDescriptor pd)
		{
			return GEObüroMain.IsSuperUser;
		}

		#endregion

		#region ICustomTypeDescriptor Member

		/// <summary>
		/// All members of this region hand the call unchanged to the descriptor field.
		/// </summary>
		public AttributeCollection GetAttributes()
		{
			return descriptor.GetAttributes();
		}

		public string GetClassName()
		{
			return descriptor.GetClassName();
		}

		public string GetComponentName()
		{
			return descriptor.GetComponentName();
		}

		public TypeConverter GetConverter()
		{
			return descriptor.GetConverter();
		}

		public EventDescriptor GetDefaultEvent()
		{
			return descriptor.GetDefaultEvent();
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return descriptor.GetDefaultProperty();
		}

		public object GetEditor(Type editorBaseType)
		{
			return descriptor.GetEditor(editorBaseType);
		}

		public EventDescriptorCollection GetEvents()
		{
			return descriptor.GetEvents();
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return descriptor.GetEvents(attributes);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			return descriptor.GetProperties();
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return descriptor.GetProperties(attributes);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			return descriptor.GetPropertyOwner(pd);
		}

		#endregion

		/// <summary>
		/// XmlInclude lets the read-only subclass be serialized where the base group type is
		/// declared.
		/// </summary>
		[Serializable, TypeConverter(typeof(ExtendedPropertyConverter)),
		XmlInclude(typeof(MitarbeitergruppeReadOnlyStundensatz))]
		public class Mitarbeitergruppe : ICloneable, ICustomTypeDescriptor, IDynamicBrowsable
		{
			/// <summary>
			/// Raw stored value; the Anzahl getter clamps it, but Clone copies this raw field.
			/// </summary>
			private int anzahl;

			public enum GRUPPENTYP
			{
				ÖBVI,
				Ingenieur,
				Techniker,
				Messgehilfe,
				Trupp
			}


			[PropertyOrder(2)]
			public GRUPPENTYP Typ { get; set; }

			[DefaultValue(null)]
			[PropertyOrder(2)]
			public string Position { get; set; }

			[DynamicBrowsable]
			[PropertyOrder(3)]
			[ml_DisplayName(4392, "Truppmitglieder")]
			[ml_Description(4393, "Ist 'Trupp' als Typ ausgewählt, so kann hier die Anzahl seiner Mitglieder bestimmt werden")]
			[DefaultValue(1)]
			public int Anzahl
			{
				// Example: a stored 0 or -3 reads as 1, while a stored 4 reads as 4.
				get { return (anzahl >= 1) ? anzahl : 1; }
				set { anzahl = value; }
			}

			[DefaultValue(false)]
			[ml_DisplayName(4394, "Innen abgerechnet")]
			[ml_Description(4395, "Zu dieser Mitarbeitergruppe sollen die aufgelaufenen Innenstunden in der Zeitabrechnung aufgeführt werden (installierbar).")]
			[PropertyOrder(3)]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool InnenAbgerechnet { get; set; }

			[ml_DisplayName(4396, "Außen abgerechnet")]
			[DefaultValue(false)]
			[ml_Description(4397, "Zu dieser Mitarbeitergruppe sollen die angefallenen Außenstunden aufgeführt werden (installierbar).")]
			[PropertyOrder(4)]
			[TypeConverter(typeof(JaNeinConverter))]
			public bool AußenAbgerechnet { get; set; }

			[ml_DisplayName(4398, "Stundensatz editierbar")]
			[ml_Description(4399, "Der Stundensatz kann in der Zeitabrechnung editiert werden (installierbar).")]
			[DefaultValue(false)]
			[PropertyOrder(6)]
			[TypeConverter(typeof(JaNeinConverter))]
			public virtual bool DynStundensatz { get; set; }

			[ml_Description(4400, "der Mitarbeitergruppe, der in dem Dialog «Zeitabrechnung» ausgegeben wird (installierbar).")]
			[DefaultValue(null)]
			[PropertyOrder(7)]
			public string Kurzname { get; set; }

			[DefaultValue(null)]
			[ml_Description(4401, "der Mitarbeitergruppe, der in der Rechnung ausgegeben wird (installierbar).")]
			[PropertyOrder(8)]
			public string Name { get; set; }

			[ml_DisplayName(1254, "Stundensatz")]
			[ml_Description(4402, @"Stundensatz lt. der Kostenordnung (installierbar).")]
			[DefaultValue(typeof(decimal), "0")]
			[PropertyOrder(9)]
			public virtual decimal StundenSatz { get; set; }

			[ml_DisplayName(4403, "Reisekostensatz je Stunde")]
			[ml_Description(4404, @"Reisekostensatz der über die Nebenkosten abgerechnet wird, soweit dies nicht mit den Gebühren abgegolten ist (installierbar).")]
			[DefaultValue(typeof(decimal), "0")]
			[PropertyOrder(10)]
			public decimal TagegeldSatz { get; set; }

			[ml_DisplayName(4390, "Mitarbeitergruppen")]
			[ml_Description(4405, @"GEObüro-Mitarbeitergruppe, deren Stunden hier eingelesen werden sollen. Es können mehrere Mitarbeitergruppen angegeben werden (installierbar).")]
			[DefaultValue(null)]
			[PropertyOrder(11)]
			[SQLSelect("SELECT ID, Kurzname + char(9) + Name as Name FROM GBMitarbeitergruppe;",
				"Name", "ID", "Mitarbeitergruppen auswählen", true, false)]
			[TypeConverter(typeof(EmptyConverter))]
			[Editor(typeof(VELVORA.GEObüro.Drawing.Design.SQLSelectEditor), typeof(UITypeEditor))]
			public int[] MitarbeitergruppenIDs { get; set; }

			/// <summary>
			/// Hidden duration that Betrag multiplies by the hourly rate.
			/// </summary>
			[Browsable(false)]
			[DefaultValue(0f)]
			public float Dauer { get; set; }

			[Browsable(false)]
			[DefaultValue(typeof(decimal), "0")]
			[XmlIgnore]
			public decimal Betrag
			{
				// Example: Dauer 2.5 and StundenSatz 80 give 200. The product is computed in float
				// and cast back to decimal, and it is 0 whenever GEObüroMain.DesignTime is set.
				get { return GEObüroMain.DesignTime ? 0 : (decimal)(Dauer * (float)StundenSatz); }
			}

			[DefaultValue(null)]
			[DynamicBrowsable]
			public virtual StundenRundungsEngine.RUNDUNGSART? Rundungsart { get; set; }

			/// <summary>
			/// Identity used by GetGruppeByGuid and by the removal check in the collection editor.
			/// </summary>
			[Browsable(false)]
			public Guid Ident { get; set; }

			public Mitarbeitergruppe()
			{
				// Each new group gets a fresh Guid; deserialization or Clone can then overwrite
				// it.
				Ident = Guid.NewGuid();
			}

			public override string ToString()
			{
				string name = Name ?? "";
				return ml.ml_string(1935, "Mitarbeitergruppe: ") + name;
			}

			#region ICloneable Member

			/// <summary>
			/// Activator.CreateInstance on GetType() keeps the runtime type, so cloning a
			/// MitarbeitergruppeReadOnlyStundensatz yields one too. The clone keeps the same Ident.
			/// </summary>
			public object Clone()
			{
				var mitarbeitergruppe = (Mitarbeitergruppe)Activator.CreateInstance(GetType());
				mitarbeitergruppe.AußenAbgerechnet = AußenAbgerechnet;
				mitarbeitergruppe.DynStundensatz = DynStundensatz;
				mitarbeitergruppe.InnenAbgerechnet = InnenAbgerechnet;
				mitarbeitergruppe.Kurzname = Kurzname;
				mitarbeitergruppe.Name = Name;
				mitarbeitergruppe.Position = Position;
				mitarbeitergruppe.StundenSatz = StundenSatz;
				mitarbeitergruppe.TagegeldSatz = TagegeldSatz;
				mitarbeitergruppe.Typ = Typ;
				mitarbeitergruppe.anzahl = anzahl;
				mitarbeitergruppe.Ident = Ident;
				mitarbeitergruppe.Rundungsart = Rundungsart;

				// Copies element by element into a new array so the clone does not share the
				// original's array; a null array stays null.
				if (MitarbeitergruppenIDs != null)
				{
					mitarbeitergruppe.MitarbeitergruppenIDs = new int[MitarbeitergruppenIDs.Length];

					for (int i = 0; i < MitarbeitergruppenIDs.Length; i++)
					{
						mitarbeitergruppe.MitarbeitergruppenIDs[i] = MitarbeitergruppenIDs[i];
					}
				}

				return mitarbeitergruppe;
			}

			#endregion

			#region ICustomTypeDescriptor Member

			/// <summary>
			/// Example: Anzahl is offered only when Typ is Trupp, and Rundungsart only for super
			/// users. Any other property name yields false.
			/// </summary>
			public bool propertyBrowsable(PropertyDescriptor pd)
			{
				switch (pd.Name)
				{
					case "Anzahl":
						return Typ == GRUPPENTYP.Trupp;
					case "Rundungsart":
						return GEObüroMain.IsSuperUser;
				}

				return false;
			}

			/// <summary>
			/// The interface member forwards to the lower-case helper above.
			/// </summary>
			public bool PropertyBrowsable(PropertyDescriptor pd)
			{
				return propertyBrowsable(pd);
			}

			/// <summary>
			/// Passing true for noCustomTypeDesc makes TypeDescriptor use reflection instead of
			/// calling back into this ICustomTypeDescriptor, which would otherwise recurse
			/// endlessly; the members below do the same.
			/// </summary>
			public AttributeCollection GetAttributes()
			{
				return TypeDescriptor.GetAttributes(this, true);
			}

			public string GetClassName()
			{
				return TypeDescriptor.GetClassName(this, true);
			}

			public string GetComponentName()
			{
				return TypeDescriptor.GetComponentName(this, true);
			}

			public TypeConverter GetConverter()
			{
				return TypeDescriptor.GetConverter(this, true);
			}

			public EventDescriptor GetDefaultEvent()
			{
				return TypeDescriptor.GetDefaultEvent(this, true);
			}

			public PropertyDescriptor GetDefaultProperty()
			{
				return TypeDescriptor.GetDefaultProperty(this, true);
			}

			public object GetEditor(Type editorBaseType)
			{
				return TypeDescriptor.GetEditor(this, editorBaseType, true);
			}

			public EventDescriptorCollection GetEvents(Attribute[] attributes)
			{
				return TypeDescriptor.GetEvents(this, attributes, true);
			}

			public EventDescriptorCollection GetEvents()
			{
				return TypeDescriptor.GetEvents(this, true);
			}

			/// <summary>
			/// Both GetProperties overloads take the reflected properties and run them through
			/// getEnabledProps.
			/// </summary>
			public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, attributes, true);
				return getEnabledProps(baseProps);
			}

			public PropertyDescriptorCollection GetProperties()
			{
				PropertyDescriptorCollection baseProps = TypeDescriptor.GetProperties(this, true);
				return getEnabledProps(baseProps);
			}

			/// <summary>
			/// Properties without a DynamicBrowsable attribute are always kept. For the others, the
			/// first such attribute's Enabled result decides, and the loop stops there.
			/// </summary>
			private PropertyDescriptorCollection getEnabledProps(PropertyDescriptorCollection baseProps)
			{
				var filteredProps = new PropertyDescriptorCollection(null);

				foreach (PropertyDescriptor pd in baseProps)
				{
					bool browsable = true;

					foreach (Attribute att in pd.Attributes)
					{
						if (att is DynamicBrowsableAttribute)
						{
							browsable = ((DynamicBrowsableAttribute)att).Enabled(this, pd);
							break;
						}
					}

					if (browsable)
						filteredProps.Add(pd);
				}

				return filteredProps;
			}

			/// <summary>
			/// The group itself owns every property it describes.
			/// </summary>
			public object GetPropertyOwner(PropertyDescriptor pd)
			{
				return this;
			}

			#endregion
		}

		/// <summary>
		/// Marks StundenSatz and DynStundensatz read-only in the property grid; the overrides only
		/// forward to the base, so stored values behave the same.
		/// </summary>
		public class MitarbeitergruppeReadOnlyStundensatz : Mitarbeitergruppe
		{
			[ReadOnly(true)]
			public override decimal StundenSatz
			{
				get { return base.StundenSatz; }
				set { base.StundenSatz = value; }
			}

			[ReadOnly(true)]
			public override bool DynStundensatz
			{
				get { return base.DynStundensatz; }
				set { base.DynStundensatz = value; }
			}
		}

		public class MitarbeitergruppeCollectionEditor : CollectionEditor
		{
			public MitarbeitergruppeCollectionEditor(Type type)
				: base(type)
			{

			}

			/// <summary>
			/// Lets the base build the form, then walks its controls to relabel the member list.
			/// </summary>
			protected override CollectionForm CreateCollectionForm()
			{
				CollectionForm collectionForm = base.CreateCollectionForm();

				RecursivelySearchAndRenameLabel(collectionForm);

				return collectionForm;
			}

			/// <summary>
			/// Items are listed by Kurzname, with an empty entry when it is null; values that are
			/// not groups use the base text.
			/// </summary>
			protected override string GetDisplayText(object value)
			{
				var mg = value as Mitarbeitergruppe;
				
				return mg == null ? base.GetDisplayText(value) : (mg.Kurzname ?? "");
			}

			/// <summary>
			/// Depth-first over all nested controls; only a GBLabel whose text equals the localized
			/// "&amp;Member:" string is renamed.
			/// </summary>
			private void RecursivelySearchAndRenameLabel(Control control)
			{
				foreach (Control subControl in control.Controls)
				{
					if (subControl is GBLabel && subControl.Text == ml.ml_string(4406, "&Member:"))
					{
						subControl.Text = ml.ml_string(4407, "&Elemente:");
					}

					RecursivelySearchAndRenameLabel(subControl);
				}
			}

			/// <summary>
			/// A group can be removed only if the base editor allows it and no stored invoice data
			/// mentions its Ident.
			/// </summary>
			protected override bool CanRemoveInstance(object value)
			{
				return base.CanRemoveInstance(value) && !ExistGruppeInRechnungsdaten(value);
			}

			/// <summary>
			/// Formats the Guid in its default hyphenated form into an XQuery contains() test over
			/// the text nodes of XmlDaten. TOP 1 stops at the first referencing row, and a null
			/// scalar means no row matched. The cast throws if the value is not a
			/// Mitarbeitergruppe.
			/// </summary>
			private static bool ExistGruppeInRechnungsdaten(object value)
			{
				var g = (Mitarbeitergruppe)value;

				string sql = string.Format(
@"
	SELECT TOP 1 ID
	FROM GBRechnungsdatenArtikelstamm
	WHERE XmlDaten.exist('//*/text()[contains(., ""{0}"")]') = 1
	", g.Ident);

				return GBDB.Instance.CreateCommand(sql).ExecuteScalar() != null;
			}
		}
	}

	/// <summary>
	/// Exception type carrying a message and an optional inner exception; it is internal, so only
	/// this assembly can throw or catch it by type.
	/// </summary>
	internal class AbrechnungsmodulVersionException : Exception
	{
		public AbrechnungsmodulVersionException(string message)
			: this(message, null)
		{
		}

		public AbrechnungsmodulVersionException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
	}
}
