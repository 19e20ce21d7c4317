/*
 * Produces the tooltip for a Mitarbeiter by reusing AdresseToolTipText with a select that finds
 * the employee's address through GBMitarbeiter, unless the injected flag locks employee tooltips.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Data;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Data.Tooltip
{
	public class MitarbeiterToolTipText : IToolTipText
	{
		private readonly AdresseToolTipText toolTipText;
		private readonly Func<bool> mitarbeiterSperren;

		public MitarbeiterToolTipText(IDbConnector connector, Func<bool> mitarbeiterSperren, Func<DataRow, string> getAdressTextFromRow)
        {
			this.mitarbeiterSperren = mitarbeiterSperren;
            // The replacement select ends with the Mitarbeiter ID comparison, to which
            // AdresseToolTipText appends the ID.
            toolTipText = new AdresseToolTipText(connector, getAdressTextFromRow)
            {
                Select =
                "select GBAdresse.* from GBMitarbeiter inner join GBAdresse on GBMitarbeiter.#Adresse=GBAdresse.ID where GBMitarbeiter.ID="
            };
        }

        public string GetText(object id)
        {
            // The flag is read again on every call, so changing it takes effect without rebuilding
            // this object; while it returns true the tooltip is null.
            if(mitarbeiterSperren() == true)
				return default;

			return toolTipText.GetText(id);
		}
    }

}
