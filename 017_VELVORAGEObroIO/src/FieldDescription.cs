/*
 * Describes fixed-position fields. The attribute marks a field with its position, length and
 * formatting options, and the repository lists the public fields of an object that carry it,
 * ordered by position.
 */
using System.Linq;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.IO;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public class FieldDescriptionAttribute : Attribute
{
    public int PositionsNr { get; private set; }
    public int Length { get; private set; }
    public string? Format { get; set; }
    public char PadLeft { get; set; }
    public char PadRight { get; set; }
    public bool ForcePadding { get; set; }

    public bool UseEnumValue { get; set; }

    public string? WrapText { get; set; }
    public object? NullValue { get; set; }

    public FieldDescriptionAttribute(int positionsNr, int length)
    {
        // Both pad characters start as '\0' and Format as null unless they are set through named
        // arguments.
        PadRight = '\0';
        PadLeft = '\0';
        Format = null;
        Length = length;
        PositionsNr = positionsNr;
    }
}

public class FieldDescriptionRepository
{
    public static IQueryable<Tuple<System.Reflection.FieldInfo, FieldDescriptionAttribute>> GetFieldDescriptionQuery(
        object descriptionType)
    {

        // Reflection runs against the runtime type of the passed object, and since the attribute
        // allows only one instance per field, each field appears at most once. The query is
        // deferred, so each enumeration repeats the reflection.
        return descriptionType.GetType().GetFields()
                .SelectMany(field => field.GetCustomAttributes(typeof(FieldDescriptionAttribute), true)
                .Cast<FieldDescriptionAttribute>(), (field, attr) => new { field, attr })
            .OrderBy(b => b.attr.PositionsNr)
            .Select(b => Tuple.Create(b.field, b.attr))
            .AsQueryable();
    }
}
