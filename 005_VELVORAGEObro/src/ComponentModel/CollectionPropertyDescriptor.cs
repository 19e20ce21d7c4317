/*
 * Describes one element of an ExtendedPropertyCollection as a grid property, addressed by its
 * position. The value is whatever the collection holds at the stored index, and the type is that
 * element's runtime type. SetValue and ResetValue do nothing, so changes have to be made on the
 * element object itself.
 */
using VELVORA.GEObüro.Collections;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.ComponentModel
{
    // Used to make a collection appear in the property grid.
    public class CollectionPropertyDescriptor : PropertyDescriptor
    {
        private ExtendedPropertyCollection collection = null;
        /// <summary>
        /// The stored index is never adjusted, so this flag has to be set once the element is gone;
        /// otherwise the index would point at a different element or past the end.
        /// </summary>
        public bool removed = false; //is this property removed from the grid
        private int index = -1;
        public CollectionPropertyDescriptor(ExtendedPropertyCollection coll, string name, int idx)
            : base(name, null)
        {
            this.collection = coll;
            this.index = idx;
        }

        public override AttributeCollection Attributes
        {
            get
            {
                // An empty set means the descriptor itself contributes no editor, converter or
                // browsable attributes.
                return new AttributeCollection(null);
            }
        }
        public override Type ComponentType
        {
            get
            {
                return collection.GetType();
            }
        }

        public override string DisplayName
        {
            get
            {
                return base.DisplayName;
            }
        }
        public override string Description
        {
            get
            {
                return base.Description;
            }
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        public override string Name
        {
            get
            {
                // The name is built from the index, for example index 2 gives "#2". This keeps it
                // unique within one collection whatever name was passed in, while DisplayName
                // still shows that name.
                return "#" + index.ToString();
            }
        }

        public override Type PropertyType
        {
            get
            {
                if (removed) return null;
                return this.collection[index].GetType();
            }
        }
        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override object GetValue(object component)
        {
            if (removed) return null;
            return this.collection[index];
        }
        public override void ResetValue(object component)
        {
        }
        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }
        public override void SetValue(object component, object value)
        {
        }
    }
}
