/*
 * Builds the WHERE clause for finding files by storage location from an order filter, a location
 * filter and a check that history row lh1 is the latest one. The condition managers pick the mode
 * before GetWhere runs.
 */
using System;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Aktenfinder.Conditions;

public class LagerortCondition : Condition
{
    /// <summary>
    /// {0} takes the order filter, {1} the location filter and {2} an optional prefix inside the
    /// subquery. A null lh1.Datum lets orders without any history pass.
    /// </summary>
    private const string coreWhere = @"
GBAuftrag.Abschnitt is null
/* Auftragsfilter */
and {0}
/* lagerort */
and {1}
/* Bemerkungsbedingung */
and (
	lh1.Datum=
	(
		select max(Datum) 
		from GBLagerortHistorie as lh2 
		where {2} (#Auftrag=GBAuftrag.ID)
	) 
	or lh1.Datum is null
)";

    private readonly Func<string> GetAuftragFilter;
    private Auswahl auswahl;
    protected int? LagerortId;

    public LagerortCondition(Func<string> GetAuftragFilter)
    {
        this.GetAuftragFilter = GetAuftragFilter;
    }

    protected override string GetWhere()
    {
        string resultCoreWhere = coreWhere;

        string auftragFilter = GetAuftragFilter.Invoke();
        string lagerortBedingung = GetLagerortBedingung();
        string bemerkungBedingung = GetBemerkungBedingung();

        // For a single location, {2} becomes "lh2.#Lagerort = lh1.#Lagerort AND ", so the latest
        // date is sought among history rows of that location. For All it stays null, and
        // string.Format inserts nothing.
        if(!string.IsNullOrEmpty(bemerkungBedingung))
            bemerkungBedingung = "lh2.#Lagerort " + bemerkungBedingung + " AND ";

        return string.Format(resultCoreWhere, auftragFilter, lagerortBedingung, bemerkungBedingung);
    }

    public void SetAll()
    {
        auswahl = Auswahl.All;
    }

    public void SetUndefiniert()
    {
        auswahl = Auswahl.Undefiniert;
    }

    public void SetLagerort(int lagerortId)
    {
        LagerortId = lagerortId;
        auswahl = Auswahl.Lagerort;
    }

    private string GetLagerortBedingung()
    {
        // The field starts as All, the enum's zero value. Undefiniert falls to the default arm,
        // and SetLagerort(5) gives GBAuftrag.#Lagerort = 5.
        return auswahl switch
        {
            Auswahl.All => "1=1",
            Auswahl.Lagerort => string.Format("GBAuftrag.#Lagerort = {0}", LagerortId),
            _ => "GBAuftrag.#Lagerort is null",
        };
    }

    private string GetBemerkungBedingung()
    {
        return auswahl switch
        {
            Auswahl.All => null,
            Auswahl.Undefiniert => "is null",
            _ => "= lh1.#Lagerort",
        };
    }

    private enum Auswahl
    {
        All,
        Undefiniert,
        Lagerort
    }
}
