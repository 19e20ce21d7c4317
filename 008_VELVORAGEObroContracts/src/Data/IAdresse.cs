/*
 * An address by ID, rendered as an Anschrift or through a format string.
 */
using System.Data;


namespace VELVORA.GEObüro.Contracts.Data
{
    public interface IAdresse
    {
        int ID { get; set; }

        string Anschrift();

        string Format(string format);
        string Format(DataRow row, string format);
    }
}
