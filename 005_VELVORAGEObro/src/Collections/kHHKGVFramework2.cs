using VELVORA.GEObüro.Collections;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
namespace VELVORA.GEObüro.Collections {
    /// <summary>
    /// Eine Kollektion die aus den hinzugefügten Eigenschaften dynamisch PropertyDescriptoren erzeugen kann
    /// </summary>
    [TypeConverter(typeof(TypeConverter))]
    public class ExtendedPropertyCollection : System.Collections.CollectionBase, ICustomTypeDescriptor {
        /// <summary>
        /// Zugriffsindexer
        /// </summary>
        public object this[int index] {
            get {
                return List[index];
            }
        }
        /// <summary>
        /// 20.01.2021
        /// </summary>
        public ExtendedPropertyCollection(string name) {
            // The name labels each entry row in the property grid.
            this.name = name;
        }

        /// <summary>
        /// Passed to every entry descriptor as the shared display name; subclasses set it through
        /// the constructor.
        /// </summary>
        protected string name = string.Empty;


        /// <summary>
        /// Fügt der Kollektion eine neue Eigenschaft hinzu
        /// </summary>
        public virtual void Add(object name) {
            // Virtual so derived collections can check or convert entries before they are stored.
            // No check for duplicates or null is made here.
            List.Add(name);
        }
        /// <summary>
        /// Entfernt eine Eigenschaft aus der Kollektion
        /// </summary>
        public void Remove(object name) {
            // Removes only the first matching entry; if none matches, nothing happens.
            List.Remove(name);
        }

        public override string ToString() {
            string result = string.Empty;
            // An entry that is null throws here, unlike the data path list, which tolerates null
            // entries.
            foreach (object o in List)
                result += o.ToString() + ", ";
            // Strips the trailing ", " separator. Min keeps an empty list from giving a negative
            // length: with no entries the result is the empty string, and with entries "A" and "B"
            // the text "A, B, " becomes "A, B".
            int i = Math.Min(2, result.Length);
            return result.Substring(0, result.Length - i);
        }
        #region ICustomTypeDescriptor_Implementierung

        /// <summary>
        /// Returns the name of the class of the specified component.
        /// </summary>
        /// <returns>
        /// The name of the class of the specified component.
        /// </returns>
        public String GetClassName() {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// Returns a collection of custom attributes for this instance of a component.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.AttributeCollection"/> containing the attributes for this object.
        /// </returns>
        public AttributeCollection GetAttributes() {
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// Returns the fully qualified name of the class of the specified component.
        /// </summary>
        /// <returns>
        /// The fully qualified name of the class of the specified component, or null.
        /// </returns>
        public string GetComponentName() {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Returns a type converter for the type of the specified component.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.TypeConverter"/> for the type of the specified component.
        /// </returns>
        public TypeConverter GetConverter() {
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// Returns the default event for the specified component.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.EventDescriptor"/> that represents the default event for the
        ///             specified component, or null if the component does not have events.
        /// </returns>
        public EventDescriptor GetDefaultEvent() {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// Returns the default property for the specified component.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptor"/> that represents the default property for the
        ///             specified component, or null if the component does not have properties.
        /// </returns>
        public PropertyDescriptor GetDefaultProperty() {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// Returns an editor of the specified type for the specified component.
        /// </summary>
        /// <param name="editorBaseType">A <see cref="T:System.Type"/> that represents the editor for the specified component.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> of the specified type that is the editor for the specified component; or null if
        ///             the editor cannot be found.
        /// </returns>
        public object GetEditor(Type editorBaseType) {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// Returns the events for the component using the specified attribute array as a filter.
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute"/> that is used as a filter.</param>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.EventDescriptorCollection"/> that represents the filtered events for the component
        ///             instance.
        /// </returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes) {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// Returns the events for this instance of a component.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.ComponentModel.EventDescriptorCollection"/> that represents the events for this
        ///             component instance.
        /// </returns>
        public EventDescriptorCollection GetEvents() {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// Returns an object that contains the property described by the specified property descriptor.
        /// </summary>
        /// <param name="pd">A <see cref="T:System.ComponentModel.PropertyDescriptor"/> that represents the property whose owner is to be
        ///             found.</param>
        /// <returns>
        /// An <see cref="T:System.Object"/> that represents the owner of the specified property.
        /// </returns>
        public object GetPropertyOwner(PropertyDescriptor pd) {
            // Every entry descriptor reads from this collection, so the collection itself is the
            // owner the grid passes back when getting or setting a value.
            return this;
        }

        /// <summary>
        /// Returns the properties for this instance of a component using the attribute array as a filter.
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute"/> that is used as a filter.</param>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> that represents the filtered properties for
        ///             this component instance.
        /// </returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes) {
            // The attribute filter is ignored; every entry is always returned, so a grid filtering
            // by attribute still sees all entries.
            return GetProperties();
        }

        /// <summary>
        /// Returns the properties for this instance of a component.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> that represents the properties for this
        ///             component instance.
        /// </returns>
        public PropertyDescriptorCollection GetProperties() {
            // One descriptor per entry, each bound to this collection, the shared name and the
            // entry's position, so the grid shows every entry as its own row. The descriptors are
            // built fresh on each call, so adding or removing entries is reflected the next time
            // the grid asks.
            PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);

            for (int i = 0; i < List.Count; i++) {
                // The index is fixed when the descriptor is created, so a descriptor kept after
                // entries are removed or reordered may point at a different or missing entry.
                VELVORA.GEObüro.ComponentModel.CollectionPropertyDescriptor pd = new VELVORA.GEObüro.ComponentModel.CollectionPropertyDescriptor(this, name, i);
                properties.Add(pd);
            }

            return properties;
        }
        #endregion ICustomTypeDescriptor_Implementierung




    }

    /// <summary>
    /// Generische Kollektion
    /// </summary>
    public class GenericPropertyCollection<T> : ExtendedPropertyCollection {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public GenericPropertyCollection() : base(string.Empty) {
        }
        /// <summary>
        /// Zugriffsindexer
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public T this[int index] {
            get {
                // The cast throws if an entry of another type was added through the untyped Add.
                return (T)List[index];
            }

        }
    }
    /// <summary>
    /// A collection whose entries the property grid lists, shown in the grid's row by their count.
    /// </summary>
    [TypeConverter(typeof(TypeConverter))]
    public class CountCollection : ExtendedPropertyCollection {
        public CountCollection(string name) : base(name) {
        }

        public override string ToString() {
            return Count.ToString();
        }
    }

    /// <summary>
    /// 20.01.2020
    /// </summary>
    [TypeConverter(typeof(TypeConverter))]
    public class MitarbeitergruppeCollection : CountCollection, ICloneable {
        /// <summary>
        /// 20.01.2021
        /// </summary>
        public MitarbeitergruppeCollection() : base("Mitarbeitergruppe") {
        }
        /// <summary>
        /// 20.01.2021
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new GEObüro.Abrechnungsmodule.Base.AbrechnungsmodulKonfiguration.Mitarbeitergruppe this[int index] {
            get {
                // Hides the untyped base indexer; an entry that is not a Mitarbeitergruppe makes
                // the cast throw.
                return (GEObüro.Abrechnungsmodule.Base.AbrechnungsmodulKonfiguration.Mitarbeitergruppe)List[index];
            }
        }
        /// <summary>
        /// 20.01.2021
        /// </summary>
        public object Clone() {
            // The new collection starts empty, so the clone holds exactly copies of this
            // collection's groups.
            MitarbeitergruppeCollection hhkkollectionnew = new MitarbeitergruppeCollection();
            this.CopyTo(hhkkollectionnew);
            return hhkkollectionnew;
        }
        /// <summary>
        /// 20.01.2021
        /// </summary>
        public void CopyTo(MitarbeitergruppeCollection collection) {
            // Each group is cloned, so the copy does not share group objects with this collection;
            // entries already in the target are kept and the new ones are appended.
            foreach (GEObüro.Abrechnungsmodule.Base.AbrechnungsmodulKonfiguration.Mitarbeitergruppe h in this) {
                collection.Add(h.Clone());
            }
        }
    }

    /// <summary>
    /// 20.01.2020
    /// </summary>
    [TypeConverter(typeof(TypeConverter))]
    public class TechnischeDatenPfadCollection : ExtendedPropertyCollection {
        /// <summary>
        /// The display name is taken from the localized text with key 5610, with the German text as
        /// the fallback.
        /// </summary>
        public TechnischeDatenPfadCollection() : base(GEObüro.ML.ml.ml_string(5610, "Techn. Datenpfad")) {
        }
        /// <summary>
        /// Kept out of designer serialization so the indexer is not written out as a property of
        /// its own.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new TechnischerDatenPfad this[int index] {
            get {
                return (TechnischerDatenPfad)List[index];
            }
        }

        public override string ToString() {
            string t = "";
            foreach (TechnischerDatenPfad tdf in List)
                t = t + tdf?.ToString() + "; ";
            // Removes the trailing "; ". For entries "X" and "Y" the text "X; Y; " becomes "X; Y";
            // an empty list yields "" instead of failing.
            int i = Math.Min(t.Length, 2);
            return t.Substring(0, t.Length - i);
        }

    }

    /// <summary>
    /// 20.01.2020
    /// </summary>
    [TypeConverter(typeof(TypeConverter))]
    public class TechnischesProgrammCollection : ExtendedPropertyCollection {

        /// <summary>
        /// The display name is taken from the localized text with key 5609, with the German text as
        /// the fallback.
        /// </summary>
        public TechnischesProgrammCollection() : base(GEObüro.ML.ml.ml_string(5609, "Techn. Programme")) {

        }
        /// <summary>
        /// 20.01.2020
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new TechnischesProgramm this[int index] {
            get {
                return (TechnischesProgramm)List[index];
            }
        }
    }
}
