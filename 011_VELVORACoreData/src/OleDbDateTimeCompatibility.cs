/*
 * Adjusts DateTime parameter values of OLE DB commands before a row is written, based on the
 * declared parameter shape. Values carrying seconds go through ToSmallDateTime for DBTimeStamp
 * parameters with precision 16 and scale 0. Values carrying sub-second ticks go through
 * ToDateTimeWithoutMilliseconds for DateTime parameters with precision 23 and scale 3. It hooks
 * RowUpdating on one adapter, or on every adapter a DataTableRepository reports creating. The
 * static ReplaceDateTimeTypeIn can also be called directly on any parameter collection.
 */
using System;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Data
{
    public class OleDbDateTimeCompatibility
    {
        /// <summary>
        /// A single static lock serializes every call across instances and threads, including
        /// direct static calls.
        /// </summary>
        private static readonly object ReplaceDateTimeTypeInLock = new object();

        public OleDbDateTimeCompatibility(DataTableRepository dataTableRepository)
        {
            dataTableRepository.AdapterCreated += (_, e) => Subscribe(e.Adapter);
        }

        public OleDbDateTimeCompatibility(OleDbDataAdapter dataAdapter)
        {
            Subscribe(dataAdapter);
        }

        private void Subscribe(OleDbDataAdapter dataAdapter)
        {
            dataAdapter.RowUpdating += OnRowUpdating;
        }

        protected void OnRowUpdating(object sender, OleDbRowUpdatingEventArgs e)
        {
            OnRowUpdatingHandlerForDbDateTime(e);
        }

        /// <summary>
        /// Deletes are skipped because their parameters match original values, and changing those
        /// parameters would break the match; for the same reason only the new values of an update
        /// are adjusted, not the original ones of its WHERE clause.
        /// </summary>
        private void OnRowUpdatingHandlerForDbDateTime(OleDbRowUpdatingEventArgs e)
        {
            if (e.Row == null)
                return;

            if (e.StatementType == StatementType.Delete)
                return;

            if (e.Command != null)
                ReplaceDateTimeTypeIn(e.Command.Parameters, onlyCurrentValues: true);
        }
      
        public static void ReplaceDateTimeTypeIn(OleDbParameterCollection parameters, bool onlyCurrentValues = false)
        {
            lock (ReplaceDateTimeTypeInLock)
            {
                if (parameters == null)
                    return;

                foreach (OleDbParameter parameter in parameters)
                {
                    // Original-version parameters are skipped only when onlyCurrentValues is set;
                    // direct callers convert every parameter by default.
                    if (onlyCurrentValues && parameter.SourceVersion == DataRowVersion.Original)
                        continue;

                    var value = parameter.Value;

                    if (value is DateTime)
                    {
                        var date = (DateTime)value;
                        // The smalldatetime test comes first, so a parameter matching it never
                        // reaches the millisecond check. Example: 10:15:30 on a precision 16
                        // parameter goes through ToSmallDateTime, 10:15:30.250 on a precision 23
                        // scale 3 parameter goes through ToDateTimeWithoutMilliseconds, and
                        // 10:15:00 on the first stays unchanged.
                        if (IsSmallDateTime(parameter) && ExistSeconds(date))
                        {
                            parameter.Value = date.ToSmallDateTime();
                        }
                        else if (IsDateTime(parameter) && ExistMilliSeconds(date))
                        {
                            parameter.Value = date.ToDateTimeWithoutMilliseconds();
                        }
                    }
                }
            }
        }

        private static bool ExistSeconds(DateTime dateTime)
        {
            // Sub-second ticks also count as seconds, so 10:15:00.250 is treated as having
            // seconds.
            return dateTime.Second > 0 || ExistMilliSeconds(dateTime);
        }

        private static bool ExistMilliSeconds(DateTime dateTime)
        {
            // Integer division truncates the ticks to whole seconds, and the value has a
            // sub-second part exactly when that changes it. Example: 10:15:30.250 truncates to
            // 10:15:30.000, which differs, so the result is true.
            var zeroMilliSecondsTicks = (dateTime.Ticks / TimeSpan.TicksPerSecond) * TimeSpan.TicksPerSecond;
            return !(dateTime.Ticks == zeroMilliSecondsTicks);
        }

        private static bool IsSmallDateTime(OleDbParameter parameter)
        {
            // Parameters whose precision and scale were never set keep zero for both and match
            // neither this nor IsDateTime, so their values pass through unchanged.
            return parameter.OleDbType == OleDbType.DBTimeStamp 
                && parameter.Scale == 0 
                && parameter.Precision == 16;
        }

        private static bool IsDateTime(OleDbParameter parameter)
        {
            return parameter.DbType == DbType.DateTime 
                && parameter.Precision == 23 
                && parameter.Scale == 3;
        }

        private void ReplaceDateTimeTypeIn(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (column.ReadOnly)
                    continue;

                if (column.DataType != typeof(DateTime))
                    continue;

                var value = row[column];

                if (value is DateTime)
                {
                    var date = (DateTime)value;
                    if (ExistMilliSeconds(date))
                        row[column] = date.ToDateTimeWithoutMilliseconds();
                }
            }
        }
    }
}
