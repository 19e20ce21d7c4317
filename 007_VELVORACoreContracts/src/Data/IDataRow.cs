/*
 * Wraps a System.Data DataRow, hidden from designers by Browsable(false), adding change
 * notification and an exception hook.
 */
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.Core.Contracts.Data
{
    public interface IDataRow : INotifyPropertyChanged
    {
        void ExceptionHandler(Exception ex, string memberName = null);

        [Browsable(false)]
        DataRow Row { get; }
    }

}
