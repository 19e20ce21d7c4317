/*
 * Makes appointment (GBTermin) fields available as template symbols. Each symbol name is mapped to
 * a handler that reads one column of the current data row, and a missing row yields an empty
 * string.
 */
namespace VELVORA.GEObüro.Data.Rtf.Symbols;

public class Termin : VELVORA.GEObüro.Data.RTF.Symbols.Objekt
{
    protected override string tablename
    {
        get
        {
            return "GBTermin";
        }
    }

    protected override string select
    {
        get
        {
            return "select * FROM GBTermin";
        }
    }

    protected override VELVORA.GEObüro.Data.RTF.Symbols.Objekt.ObjektSymbol[] Symbole
    {
        get
        {
            // Only terminid takes an integer parameter. It uses the inherited ControlID handler;
            // the other three read text columns.
            return new ObjektSymbol[]{
                    new ObjektSymbol ("terminid", new ResultFunktion (ControlID),SchriftNET.Symbol.ParamTypen.INTEGER),
                    new ObjektSymbol ("terminbetreff", new ResultFunktion (Betreff)),
                    new ObjektSymbol ("terminort", new ResultFunktion (Ort)),
                    new ObjektSymbol ("terminbemerkung", new ResultFunktion (Bemerkung))
                    };
        }
    }

    public string Betreff ( ObjektSymbol s )
    {
        return GetValue ("betreff");
    }

    public string Ort ( ObjektSymbol s )
    {
        return GetValue ("ort");
    }

    public string Bemerkung ( ObjektSymbol s )
    {
        // The terminbemerkung symbol reads the column "beschreibung", not a column named
        // bemerkung.
        return GetValue ("beschreibung");
    }

    private string GetValue ( string columnName )
    {
        // With no current row the result is empty. A database NULL also becomes an empty string
        // through DBNull.ToString.
        if(this.dr is not null)
            return this.dr[columnName].ToString () ?? string.Empty;
        return string.Empty;
    }
}
