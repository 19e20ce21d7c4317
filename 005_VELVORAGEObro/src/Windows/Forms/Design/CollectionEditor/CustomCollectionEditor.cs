using System;

namespace VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor
{
    /// <summary>
    /// Edits the entry collections of the settings (ExtendedPropertyCollection) in the property
    /// grid: entries are listed, added, removed and edited with the standard collection editor of
    /// Windows Forms; the type of new entries comes from the collection's indexer.
    /// </summary>
    public class CustomCollectionEditor : System.ComponentModel.Design.CollectionEditor
    {
        public CustomCollectionEditor(Type type)
            : base(type)
        {
        }
    }
}
