/*
 * Turns seven raw ADO.NET permission values into RechteObjekt instances in a fixed order:
 * aufrufen, neu, speichern, löschen, ansicht, drucken, verschmelzen.
 */
namespace VELVORA.GEObüro.Data
{
	class RechteObjektHelper
	{
		// Damit Zuweisungen "gültiger" Wert von ado-net funktionieren (true, false, DBNull.Value)

		internal RechteObjekt[] getRechteObjektArray(object aufrufen, object neu, object speichern, object löschen, object ansicht, object drucken, object verschmelzen)
		{
			RechteObjekt aufrufenRO = null;
			RechteObjekt neuRO = null;
			RechteObjekt speichernRO = null;
			RechteObjekt löschenRO = null;
			RechteObjekt ansichtRO = null;
			RechteObjekt druckenRO = null;
			RechteObjekt verschmelzenRO = null;

			// Only a boxed bool produces an object. DBNull.Value, null or any other type leaves
			// that slot null, e.g. (true, DBNull.Value, …) yields [Erlaubt=true, null, …].
			if (aufrufen is bool) aufrufenRO = new RechteObjekt((bool)aufrufen);
			if (neu is bool) neuRO = new RechteObjekt((bool)neu);
			if (speichern is bool) speichernRO = new RechteObjekt((bool)speichern);
			if (löschen is bool) löschenRO = new RechteObjekt((bool)löschen);
			if (ansicht is bool) ansichtRO = new RechteObjekt((bool)ansicht);
			if (drucken is bool) druckenRO = new RechteObjekt((bool)drucken);
			if (verschmelzen is bool) verschmelzenRO = new RechteObjekt((bool)verschmelzen);

			// The array always has seven entries and index 3 is always löschen, whatever the
			// inputs.
			return new RechteObjekt[]
			{
				aufrufenRO,
				neuRO,
				speichernRO,
				löschenRO,
				ansichtRO,
				druckenRO,
				verschmelzenRO
			};
		}
	}
}
