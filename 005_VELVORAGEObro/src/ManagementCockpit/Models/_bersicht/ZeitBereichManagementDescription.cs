using System;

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
            // Short date strings follow the current culture, so the database must parse that
            // format; the end is a date only, so "between" stops at its midnight.
            return string.Format(select, dateRange.Start.ToShortDateString(), dateRange.End.ToShortDateString());
        }
    }
}
