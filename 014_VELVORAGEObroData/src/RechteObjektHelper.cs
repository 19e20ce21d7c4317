/*
 * Builds the permission objects for one set of rights in a fixed order: aufrufen, neu, speichern,
 * löschen, ansicht, drucken, verschmelzen.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Data
{
    /// <summary>
    /// Hilfsklasse für das erstellen von diversen Objekten vom Typ <see cref="RechteObjekt"/>.
    /// </summary>
    class RechteObjektHelper
    {
        /// <summary>
        /// Each argument that is a boxed bool becomes a RechteObjekt with that flag; any other
        /// value, null included, leaves null at its position. The array always has seven elements,
        /// so callers must check each entry for null.
        /// </summary>
        internal RechteObjekt[] getRechteObjektArray(object aufrufen, object neu, object speichern, object löschen, object ansicht, object drucken, object verschmelzen)
        {
            RechteObjekt aufrufenRO = null, neuRO = null, speichernRO = null, löschenRO = null, ansichtRO = null, druckenRO = null, verschmelzenRO = null;

            if (aufrufen is bool)
                aufrufenRO = new RechteObjekt((bool)aufrufen);
            if (neu is bool)
                neuRO = new RechteObjekt((bool)neu);
            if (speichern is bool)
                speichernRO = new RechteObjekt((bool)speichern);
            if (löschen is bool)
                löschenRO = new RechteObjekt((bool)löschen);
            if (ansicht is bool)
                ansichtRO = new RechteObjekt((bool)ansicht);
            if (drucken is bool)
                druckenRO = new RechteObjekt((bool)drucken);
            if (verschmelzen is bool)
                verschmelzenRO = new RechteObjekt((bool)verschmelzen);

            return new RechteObjekt[] { aufrufenRO, neuRO, speichernRO, löschenRO, ansichtRO, druckenRO, verschmelzenRO };
        }
    }//end class RechteObjektHelper
}
