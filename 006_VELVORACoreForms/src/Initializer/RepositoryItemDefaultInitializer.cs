/*
 * Sets AllowNullInput from the field type. A string field is always allowed to be null, another
 * type only when the IsNullable extension reports it as nullable, and every other type gets False.
 */
using System;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Forms.Initializer
{
    public class RepositoryItemDefaultInitializer : IRepositoryItemTextEditInitializer
    {
        public void Init(RepositoryItemTextEdit edit, string fieldName, Type dataType)
        {
            edit.AllowNullInput = dataType.IsNullable() || dataType == typeof(string) 
                ? DevExpress.Utils.DefaultBoolean.True 
                : DevExpress.Utils.DefaultBoolean.False;            
        }
    }
}
