/*
 * Builds the SQL strings used to pick serial-letter addresses, either from a delegate-supplied id
 * list or from the addresses linked to orders. All parts share the {0} placeholder of
 * string.Format. In preview mode " TOP 1 " is put after each select, so each query returns at most
 * one row.
 */
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Serienbriefe
{
    public class SerienbriefQuery : ISerienbriefQuery
    {
        #region Fields

        private string top1BeiVoransicht;

        /// <summary>
        /// The address query has an unfilled {0} in its ID in (...) clause. The GetAdressSelect
        /// methods put an id list or a subquery there.
        /// </summary>
        private string baseSelect;
        private Func<string> adresstypen;
        private Func<string> selectAuftragsId;
        private Func<string> selectAdressIds;

        #endregion Fields

        #region Methods

        public SerienbriefQuery(bool voransicht, IAdressDataManager adressDataManager, Func<string> adresstypen, Func<string> selectAuftragsId, Func<string> selectAdressIds)
        {
            this.selectAdressIds = selectAdressIds;
            this.selectAuftragsId = selectAuftragsId;
            this.adresstypen = adresstypen;

            top1BeiVoransicht = (voransicht) ? " TOP 1 " : string.Empty;

            baseSelect = "\r\nselect " + top1BeiVoransicht + " GBAdresse.*, Strasse as Strassenname, Ort as Ortsname, Telefon, Fax, Handy, EMail, Web, GBAdresseUserdaten.* " +
                "\r\nfrom GBAdresse " +
                "\r\nleft join (" + adressDataManager.AdressKommunikationSELECT + ") ak on ak.#adresse=GBAdresse.ID " +
                "\r\nleft join GBAdresseUserdaten on _#Adresse=GBAdresse.ID " +
                "\r\nwhere ID in ({0}) " +
                "\r\norder by GBAdresse.PLZ, GBAdresse.Strasse, GBAdresse.Hausnr";
        }

        /// <summary>
        /// {0} stays open for order ids. Address types are filtered by the current result of the
        /// adresstypen delegate.
        /// </summary>
        private string GetAuftragsAdressSelect()
        {
            return "\r\nselect " + top1BeiVoransicht + " #Auftrag, #Adresse " +
                "\r\nfrom GBAuftragAdresse " +
                "\r\nwhere #auftrag in ({0}) and #Adresstyp in (" + adresstypen() + ")";
        }

        /// <summary>
        /// Puts the delegate's order-id SQL into the link query. It then selects the distinct order
        /// numbers that have at least one matching address.
        /// </summary>
        public string GetAuftragsSelect()
        {
            string pSelectAuftragsAdressen = string.Format(GetAuftragsAdressSelect(), selectAuftragsId());

            return @"select distinct a.#auftrag from (" + pSelectAuftragsAdressen + ") a;";
        }

        public string GetAdressSelect()
        {
            string select = selectAdressIds();
            select = string.Format(baseSelect, select);

            return select;
        }

        /// <summary>
        /// For example, with auftragsId 42 the inner query filters #auftrag in (42). It is wrapped
        /// as select #adresse from (...) a and then placed in baseSelect's ID in (...) clause.
        /// </summary>
        public string GetAdressSelectFor(int auftragsId)
        {
            string auftragsSelect = string.Format(GetAuftragsAdressSelect(), auftragsId);
            auftragsSelect = "select #adresse from (" + auftragsSelect + ") a";

            return string.Format(baseSelect, auftragsSelect);
        }

        #endregion Methods
    }
}
