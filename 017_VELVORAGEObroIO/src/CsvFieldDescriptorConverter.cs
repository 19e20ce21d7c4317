/*
 * Field descriptor converter preset to a semicolon separator.
 */
namespace VELVORA.GEObüro.IO;

public class CsvFieldDescriptorConverter<T> : FieldDescriptorConverter<T>
{
    public CsvFieldDescriptorConverter() : base(";")
    {
    }
}
