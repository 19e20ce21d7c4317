/*
 * SQL Server versions with explicit numbers, shown through GenericEnumConverter; zero, the enum
 * default, is the unsupported member.
 */
using VELVORA.Core.ComponentModel;
using System.ComponentModel;

namespace VELVORA.Core.Data
{
    [TypeConverter(typeof(GenericEnumConverter))]
    public enum SqlServerVersion
    {
        NichtUnterstützt = 0,
        _2008 = 10,
        _2012 = 11,
        _2014 = 12,
        _2016 = 14,
        _2019 = 15
    }
}
