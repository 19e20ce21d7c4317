using System;

namespace VELVORA.GEObüro.Windows.Forms.Design.CollectionEditor
{
    /// <summary>
    /// Collection editor for the external programs. The entries that GEObüro keeps itself
    /// (ReadonlyExternesProgramm) cannot be removed.
    /// </summary>
    public class ExterneProgrammeCollectionEditor : CustomCollectionEditor
    {
        public ExterneProgrammeCollectionEditor(Type type)
            : base(type)
        {
        }

        protected override bool CanRemoveInstance(object value)
        {
            return !(value is ReadonlyExternesProgramm) && base.CanRemoveInstance(value);
        }
    }
}
