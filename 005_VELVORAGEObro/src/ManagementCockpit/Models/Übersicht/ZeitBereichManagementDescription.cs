using System;
using System.Globalization;

namespace VELVORA.GEObüro.ManagementCockpit.Models.Übersicht
{
    /// <summary>
    /// Fills {0} and {1} of the stored query with the range bounds each time SqlSource is read.
    /// </summary>
    internal class ZeitBereichManagementDescription<T> : GenericManagementDescription<T>
    {
        private readonly Range<DateTime> dateRange;
        public override string SqlSource
        {
            get => GetDateSelect(base.SqlSource);
            protected set => base.SqlSource = value;
        }

        public ZeitBereichManagementDescription(IDataContext dataContext, Range<DateTime> dateRange) : base(dataContext)
        {
            this.dateRange = dateRange;
        }

        private string GetDateSelect(string select)
        {
            // Dates are written as culture-independent yyyyMMdd strings, so the database parses them
            // the same way on every client; the end is a date only, so "between" stops at its midnight.
            return string.Format(select, dateRange.Start.ToString("yyyyMMdd", CultureInfo.InvariantCulture), dateRange.End.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
        }
    }
}
