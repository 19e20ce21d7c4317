/*
 * Each field holds one PropertyChangedEventArgs, built once when the type is initialised, so
 * raising a change can hand out a shared instance instead of allocating new arguments every time.
 * nameof yields only the bare member name, e.g. "LöscheVorgänge", which is the string listeners
 * compare. A property that is removed or renamed on AufträgeLöschenViewModel makes its line here
 * fail to compile instead of sending a stale name. The class is internal, so only code in this
 * assembly uses these instances.
 */
using System.ComponentModel;

namespace VELVORA.GEObüro.BL.ViewModel
{
    /// <summary>
    /// The change arguments AufträgeLöschenViewModel raises, one instance per property.
    /// </summary>
    internal static class PropertyName
    {
        /// <summary>
        /// One instance can be shared because the name in PropertyChangedEventArgs cannot be
        /// changed after construction, and listeners go by that name string rather than by the
        /// instance.
        /// </summary>
        public static readonly PropertyChangedEventArgs Processed = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.Processed));
        public static readonly PropertyChangedEventArgs AuftragLöschen = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.AuftragLöschen));
        public static readonly PropertyChangedEventArgs AuftragsdatenLöschen = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.AuftragsdatenLöschen));
        public static readonly PropertyChangedEventArgs AuftragsIds = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.AuftragsIds));
        /// <summary>
        /// The fields are independent of one another, so their order here has no effect; each one
        /// is picked by its name when the view model raises a change.
        /// </summary>
        public static readonly PropertyChangedEventArgs LöscheStammdaten = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheStammdaten));
        public static readonly PropertyChangedEventArgs LöscheVorgänge = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheVorgänge));
        public static readonly PropertyChangedEventArgs LöscheVorgängeMitVorgangsart = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheVorgängeMitVorgangsart));
        public static readonly PropertyChangedEventArgs LöscheFlurstücke = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheFlurstücke));
        public static readonly PropertyChangedEventArgs LöscheAdressen = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheAdressen));
        /// <summary>
        /// LöscheAdressenTyp has arguments of its own apart from LöscheAdressen, because a listener
        /// can tell the two changes apart only by their name strings.
        /// </summary>
        public static readonly PropertyChangedEventArgs LöscheAdressenTyp = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheAdressenTyp));
        public static readonly PropertyChangedEventArgs LöscheAuftragslisten = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheAuftragslisten));
        public static readonly PropertyChangedEventArgs LöscheStunden = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheStunden));
        public static readonly PropertyChangedEventArgs LöscheNebenkosten = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheNebenkosten));
        public static readonly PropertyChangedEventArgs LöscheBemerkungen = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheBemerkungen));
        /// <summary>
        /// LöscheBemerkungenTyp is likewise kept apart from LöscheBemerkungen.
        /// </summary>
        public static readonly PropertyChangedEventArgs LöscheBemerkungenTyp = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheBemerkungenTyp));
        public static readonly PropertyChangedEventArgs LöscheSchätzung = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheSchätzung));
        public static readonly PropertyChangedEventArgs LöscheGrafik = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheGrafik));
        public static readonly PropertyChangedEventArgs LöscheAktenwanderung = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheAktenwanderung));
        public static readonly PropertyChangedEventArgs LöscheTermine = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheTermine));
        public static readonly PropertyChangedEventArgs LöscheRechnungsansätze = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheRechnungsansätze));
        public static readonly PropertyChangedEventArgs LöscheDokumente = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.LöscheDokumente));
        /// <summary>
        /// Command properties get arguments too, so raising one of these tells bindings to read
        /// that command property again.
        /// </summary>
        public static readonly PropertyChangedEventArgs StartCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.StartCommand));
        public static readonly PropertyChangedEventArgs FinishCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.FinishCommand));
        /// <summary>
        /// From here to the end, each field name equals the command property name it carries.
        /// </summary>
        public static readonly PropertyChangedEventArgs DeleteAufträgeCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteAufträgeCommand));
        public static readonly PropertyChangedEventArgs DeleteStammdatenCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteStammdatenCommand));
        public static readonly PropertyChangedEventArgs DeleteVorgängeCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteVorgängeCommand));
        public static readonly PropertyChangedEventArgs DeleteDokumenteCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteDokumenteCommand));
        public static readonly PropertyChangedEventArgs DeleteFlurstückeCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteFlurstückeCommand));
        public static readonly PropertyChangedEventArgs DeleteAdresszuordnungCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteAdresszuordnungCommand));
        public static readonly PropertyChangedEventArgs DeleteAuftragslistenCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteAuftragslistenCommand));
        public static readonly PropertyChangedEventArgs DeleteStundenCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteStundenCommand));
        public static readonly PropertyChangedEventArgs DeleteNebenkostenCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteNebenkostenCommand));
        public static readonly PropertyChangedEventArgs DeleteBemerkungenCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteBemerkungenCommand));
        public static readonly PropertyChangedEventArgs DeleteSchätzungCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteSchätzungCommand));
        public static readonly PropertyChangedEventArgs DeleteGrafikCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteGrafikCommand));
        public static readonly PropertyChangedEventArgs DeleteAktenwanderungCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteAktenwanderungCommand));
        public static readonly PropertyChangedEventArgs DeleteTermineCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteTermineCommand));
        /// <summary>
        /// A new property on the view model needs its own field here, built the same way, before
        /// the view model can raise a change for it.
        /// </summary>
        public static readonly PropertyChangedEventArgs DeleteRechnungsansätzeCommand = new PropertyChangedEventArgs(nameof(AufträgeLöschenViewModel.DeleteRechnungsansätzeCommand));
    }
}
