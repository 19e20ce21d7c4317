/*
 * Describes a data row that raises PropertyChanged and has Name, Datentyp, IsNullable and Länge as
 * strings, Standardwert as object, and a read-only IsFromDB flag.
 */
namespace VELVORA.GEObüro.ZusätzlicheAuftragsDaten.Dal
{
    using VELVORA.Core.Contracts.Data;
    using System;

    public interface IZusätzlicheDatenItem : IDataRow, System.ComponentModel.INotifyPropertyChanged
    {
        string Datentyp { get; set; }
        string IsNullable { get; set; }
        string Länge { get; set; }
        string Name { get; set; }
        object Standardwert { get; set; }

        bool IsFromDB { get; }        
    }

    public enum ZusätzlicheDatenDatentypEnum
    {
        /// <summary>
        /// Unknown is 0, so a default enum value is Unknown; the nine type names after it take 1 to
        /// 9.
        /// </summary>
        Unknown = 0,
        Bit,
        Int,
        DateTime,
        SmallDateTime,
        Money,
        Real,
        Float,
        Varchar,
        Text,
    };    
}
