/*
 * Collects the FieldDescriptionAttribute-marked public fields of an object's runtime type, paired
 * with their attributes and sorted by PositionsNr.
 */
using System;
using System.Linq;
using System.Reflection;

namespace VELVORA.GEObüro.IO
{
    public class FieldDescriptionRepository
    {
        /// <summary>
        /// A field with several attributes yields one pair per attribute; the reflection query runs
        /// anew each time the result is enumerated.
        /// </summary>
        public static IQueryable<Tuple<FieldInfo, FieldDescriptionAttribute>> GetFieldDescriptionQuery(object descriptionType)
        {
            var result = from field in descriptionType.GetType().GetFields()
                         from attr in field.GetCustomAttributes(typeof(FieldDescriptionAttribute), true).Cast<FieldDescriptionAttribute>()
                         orderby attr.PositionsNr
                         select Tuple.Create(field, attr);

            return result.AsQueryable();
        }
    }
}
