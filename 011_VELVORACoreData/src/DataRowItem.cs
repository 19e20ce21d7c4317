using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data.Extensions;
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// An item whose properties read and write the columns of one DataRow. A column is named by
    /// the name passed in, or else by the calling property.
    /// </summary>
    public class DataRowItem : IDataRow, IDataRowStatus, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [Browsable(false)]
        public DataRow Row { get; }

        /// <summary>
        /// Supplies the error texts; without it they come from the row.
        /// </summary>
        [Browsable(false)]
        public IDataRowItemErrorInfo DataErrorInfo { get; set; }

        public DataRowItem(DataRow row)
        {
            Row = row;
        }

        /// <summary>
        /// DBNull and values of another type give default(T).
        /// </summary>
        protected T GetValue<T>(string name = null, DataRow row = null, [CallerMemberName] string columnName = null)
        {
            return (row ?? Row).GetValue<T>(name ?? columnName);
        }

        protected void SetValue<TValue>(TValue value, DataRow row = null, [CallerMemberName] string args = null)
        {
            SetValue(null, value, row, args);
        }

        /// <summary>
        /// null is stored as DBNull. A value the column refuses goes to ExceptionHandler instead of
        /// being thrown.
        /// </summary>
        protected void SetValue(string name, object value, DataRow row = null, [CallerMemberName] string args = null)
        {
            try
            {
                (row ?? Row)[name ?? args] = value ?? DBNull.Value;
            }
            catch (Exception e)
            {
                ExceptionHandler(e, args);
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Keeps the message as error of the column named memberName, or else of the row.
        /// </summary>
        public virtual void ExceptionHandler(Exception ex, string memberName = null)
        {
            if (memberName != null && Row.Table.Columns.Contains(memberName))
            {
                Row.SetColumnError(memberName, ex.Message);
            }
            else
            {
                Row.RowError = ex.Message;
            }
        }

        /// <summary>
        /// The error text for a property that has no value, named by its display name.
        /// </summary>
        public string GetNotDefinedMessage(string propertyName)
        {
            var name = TypeDescriptor.GetProperties(this)[propertyName]?.DisplayName ?? propertyName;
            return string.Format("{0} ist nicht definiert.", name);
        }

        public bool IsNew() => Row.RowState == DataRowState.Added || Row.RowState == DataRowState.Detached;

        public bool IsDeleted() => Row.RowState == DataRowState.Deleted;

        public bool IsModified() => Row.RowState == DataRowState.Modified;

        public bool IsDetached() => Row.RowState == DataRowState.Detached;

        public void Delete() => Row.Delete();

        [Browsable(false)]
        public string Error => DataErrorInfo != null ? DataErrorInfo.GetRowError(this) : Row.RowError;

        public string this[string columnName]
        {
            get
            {
                if (DataErrorInfo != null)
                {
                    return DataErrorInfo.GetColumnError(this, columnName);
                }
                return Row.Table.Columns.Contains(columnName) ? Row.GetColumnError(columnName) : null;
            }
        }
    }
}
