namespace VELVORA.GEObüro.Domain.Communication
{
    /// <summary>
    /// Report-Daten, welche an einen näher zu definierenden Client aus der WebAPI heraus gesendet werden sollen
    /// </summary>
    public class ReportJsonModel
    {
        /// <summary>
        /// Transfer object with a report identifier, a name and a filter string that is passed
        /// through as is.
        /// </summary>
        public int ID { get; set; }
        public string Name { get; set; }
        public string Filter { get; set; }
    }
}
