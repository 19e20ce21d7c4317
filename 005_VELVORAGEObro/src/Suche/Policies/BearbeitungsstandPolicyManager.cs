/*
 * Picks the editing policy for a processing-state grid row from the row's Status and, for
 * time-range statuses, its Zeitbereich. The six policies are created once and shared by all rows.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Suche.Data;
using VELVORA.GEObüro.Suche.Enums;

namespace VELVORA.GEObüro.Suche.Policies
{
    internal class BearbeitungsstandPolicyManager : IPolicyManager
    {
        private readonly IPolicy zeitbereichPolicy = new ZeitbereichPolicy();
        private readonly IPolicy zeitbereichVonBisPolicy = new ZeitbereichVonBisPolicy();
        private readonly IPolicy initialPolicy = new InitialPolicy();
        private readonly IPolicy bemerkungPolicy = new BemerkungPolicy();
        private readonly IPolicy adressatPolicy = new AdressatPolicy();
        private readonly IPolicy bearbeiterPolicy = new BearbeiterPolicy();

        /// <summary>
        /// Anything that isn't a DataRowView gets the initial policy, as does any status not listed
        /// below.
        /// </summary>
        public IPolicy GetPolicyBy(object value)
        {
            System.Data.DataRowView rowView = value as System.Data.DataRowView;
            if (rowView != null)
            {
                Bearbeitungsstand bearbeitungsstand = new Bearbeitungsstand(rowView.Row);

                switch (bearbeitungsstand.Status)
                {
                    case Status.StartInZeitbereich:
                    case Status.FristInZeitbereich:
                    case Status.EndeInZeitbereich:
                    case Status.GeplantImZeitbereich:
                    case Status.KeinVorgangImZeitbereichVorhanden:
                        // The five time-range statuses also allow editing Von and Bis, but only
                        // when the range is absolute or relative. Otherwise only Zeitbereich is
                        // added.
                        if (bearbeitungsstand.Zeitbereich == Zeitbereich.absolut || bearbeitungsstand.Zeitbereich == Zeitbereich.relativ)
                        {
                            return this.zeitbereichVonBisPolicy;
                        }

                        return this.zeitbereichPolicy;

                    case Status.HatAdressat:
                        return this.adressatPolicy;

                    case Status.HatBearbeiter:
                        return this.bearbeiterPolicy;

                    case Status.HatBemerkung:
                        return this.bemerkungPolicy;
                }
            }

            return this.initialPolicy;
        }
    }
}
