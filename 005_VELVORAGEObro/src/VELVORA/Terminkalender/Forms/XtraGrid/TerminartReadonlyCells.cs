using VELVORA.Core.Data;
using VELVORA.Core.Forms.XtraGrid;
using TerminartTyp = VELVORA.GEObüro.Data.Terminart.TerminartTyp;

namespace VELVORA.Terminkalender.Forms.XtraGrid;

/// <summary>
/// Locks the TätigkeitsartId cell unless the row's appointment type is Tätigkeitsart, and the
/// AnzeigenAlsId cell unless it is a normal appointment. All other columns stay editable.
/// </summary>
internal class TerminartReadonlyCells : GridViewDisableCells
{
	private readonly DataSourceValue dataSourceValue = new();

    public TerminartReadonlyCells (Core.Forms.AutoGridColumnManager autoGridColumnManager) : base (autoGridColumnManager) { }

    protected override bool IsCellDisabled (object row, string columnName)
	{
        return columnName switch
		{
			"TätigkeitsartId" => !IsTerminartTyp (row, TerminartTyp.Tätigkeitsart),
			"AnzeigenAlsId" => !IsTerminartTyp (row, TerminartTyp.Normal),
			_ => false,
		};
	}

	private bool IsTerminartTyp (object row, TerminartTyp typ)
    {
        var value = dataSourceValue.GetValue (row, "TerminarttypId");
		// A missing or non-int TerminarttypId, such as DBNull, counts as no match, so both cells
		// stay locked.
		if (value is int i)
		{
            return i == (int) typ;
        }
		return false;
    }
}
