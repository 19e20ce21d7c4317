namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// CheckCombobox of the sort values of the order types: each value of GBAuftragsart.Sortierung
    /// is an item, and Value lists the checked sort values.
    /// </summary>
    public class AuftragsartSortierungCheckedCombobox : KurznameNameCheckedCombobox
    {
        /// <summary>
        /// The distinct sort values, each as id, short name and name; it is a constant, because it
        /// runs in the base constructor.
        /// </summary>
        protected override string table()
        {
            return "(select distinct cast(Sortierung as int) as ID, cast(Sortierung as varchar(20)) as Kurzname, cast(Sortierung as varchar(20)) as Name from GBAuftragsart where Sortierung is not null) as AuftragsartSortierung";
        }
    }
}
