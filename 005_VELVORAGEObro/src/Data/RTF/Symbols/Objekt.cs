/*
 * Loads a single table row by id into a DataSet and exposes it to template symbols. A subclass
 * supplies the select text, the table name and its `ObjektSymbol` list, and each symbol's result
 * function reads the loaded row. `InitSymbole` registers those symbols with a parser, together
 * with English-named clones from `enTranslation`. `ID` must be set before `DataRow` or
 * `SaveChanges` is used, because the adapter, dataset and current row (`da`, `ds`, `dr`) are
 * shared by all instance members. The static helpers turn a positional parameter array into filter
 * clauses, either as raw SQL text or on a SqlKata `Query`. The positions are 1 for date from, 2
 * for date to, 3 for types, 4 for address and 5 for status.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.IO;

using SchriftNET;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Core.Data;
using VELVORA.GEObüro.ML;
using SqlKata;
using System.Text;

namespace VELVORA.GEObüro.Data.RTF.Symbols
{
    public abstract class Objekt : IDisposable
    {
        #region Member

        /// <summary>
        /// The function a symbol calls to produce its text; it receives the symbol itself so it can
        /// read that symbol's parameters through `GetParameter`.
        /// </summary>
        public delegate string ResultFunktion(ObjektSymbol s);
        
        /// <summary>
        /// The row loaded by the `ID` setter, or a blank row added when no row matched; null before
        /// the first load and after `Reset` or disposal.
        /// </summary>
        protected System.Data.DataRow dr;
        /// <summary>
        /// Created with empty command text; the `ID` setter writes the real select, and
        /// `SaveChanges` swaps it out temporarily and then restores it.
        /// </summary>
        protected OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("");
        protected DataSet ds = new System.Data.DataSet();
      /// <summary>
      /// -1 marks "nothing loaded"; because the setter ignores an unchanged value, assigning -1 to
      /// a fresh object loads nothing.
      /// </summary>
      private int id = -1;
      private bool disposed;
      /// <summary>
      /// The setter appends " where &lt;tablename&gt;.id=&lt;id&gt;", so this text must not contain
      /// its own where clause; with select "select * from T", tablename "T" and id 7 the query
      /// becomes "select * from T where T.id=7".
      /// </summary>
      protected abstract string select { get; }
      protected abstract string tablename { get; }
      /// <summary>
      /// Read by `InitSymbole` and `GetVariable`; `GetVariable` sees only these names, never the
      /// English clones.
      /// </summary>
      protected abstract Objekt.ObjektSymbol[] Symbole { get; }

      public virtual int ID
      {
        get
        {
          return id;
        }
        set
        {
          // Re-assigning the current id neither reloads the row nor raises `IdChanged`; call
          // `Reset` first to force a fresh load.
          if (id == value)
            return;
          id = value;
          da.SelectCommand.CommandText = (select + " where " + tablename + ".id=" + id.ToString());
          // Old rows are cleared so that Tables[0] holds only the result for the new id.
          ds.Clear();
          // Loads key information into the table schema, which later updates through `SaveChanges`
          // depend on to identify the row.
          da.MissingSchemaAction = MissingSchemaAction.AddWithKey;
          da.SelectCommand.Connection = GBDB.Connection;
          da.SelectCommand.Transaction = DataBase.Transaction;
          da.Fill(ds);
          System.Data.DataTable tbl = ds.Tables[0];
          // Opens every non-autoincrement column for writing and for nulls, so values can be
          // assigned even to columns the fetched schema marks read-only or required.
          foreach (DataColumn col in tbl.Columns)
          {
            if (!col.AutoIncrement)
            {
              col.ReadOnly = false;
              col.AllowDBNull = true;
            }
          }
          // A missing id still leaves `dr` non-null: the blank row is in Added state, so a later
          // `SaveChanges` would insert it.
          if (tbl.Rows.Count > 0)
            dr = tbl.Rows[0];
          else
          {
            dr = tbl.NewRow();
            tbl.Rows.Add(dr);
          }

          // Raised only after `dr` points at the new row, so handlers can read it.
          this.OnIdChanged(EventArgs.Empty);
        }
      }
      /// <summary>
      /// After this, the next `ID` assignment reloads even if it repeats the old id, and `DataRow`
      /// returns null until then.
      /// </summary>
      protected void Reset()
      {
        id = -1;
        ds.Clear();
        dr = null;
      }
      public DataRow DataRow
      {
        get
        {
          return dr;
        }
      }
      /// <summary>
      /// Requires a loaded row, because `dr` is dereferenced. Unchanged rows cause no database
      /// access. The adapter's select is pointed at the plain table so commands are built for that
      /// table rather than for the subclass's select, and the saved text is put back afterwards so
      /// the next `ID` load uses the subclass select again.
      /// </summary>
      public virtual void SaveChanges()
      {
        if (dr.RowState != DataRowState.Unchanged)
        {
          var sqlTxt = da.SelectCommand.CommandText;
          da.SelectCommand.CommandText = "select * from " + tablename;
          da.SelectCommand.Connection = GBDB.Connection;
          da.SelectCommand.Transaction = DataBase.Transaction;
          new CommandBuilder(da, true, false);
          da.Update(ds);
          da.SelectCommand.CommandText = sqlTxt;
        }
      }
      public event System.EventHandler IdChanged;
      #endregion

      public void InitSymbole(IKommandoParser rtf, GBSchriftverkehrAssistent schrift)
      {
        InitSymbole(rtf, schrift, Symbole);
      }
      /// <summary>
      /// Copies the array so the caller's array is not extended, then appends the English clones.
      /// Each registered symbol, original or clone, gets `Schrift` set before it is handed to the
      /// parser. This sets `Schrift` on the caller's original symbol objects too.
      /// </summary>
      public static void InitSymbole(IKommandoParser rtf, GBSchriftverkehrAssistent schrift, Objekt.ObjektSymbol[] symbole)
      {
        var symbolList = new List<ObjektSymbol>(symbole);
        AddTranslatedObjektsTo(symbolList, enTranslation);

        foreach (Objekt.ObjektSymbol symbol in symbolList)
        {
          symbol.Schrift = schrift;
          rtf.AddSymbol(symbol);
        }
      }

      /// <summary>
      /// Names are lowercased before lookup, so "Datum" finds the "datum" key and gets a clone
      /// named "date"; a name with no entry gets no clone. Clones are collected in a separate list
      /// and appended after the loop, because adding to `symbolList` while enumerating it would
      /// throw InvalidOperationException.
      /// </summary>
      private static void AddTranslatedObjektsTo(List<ObjektSymbol> symbolList, Dictionary<string, string> translation)
      {
        var translatedObjektSymbols = new List<ObjektSymbol>();

        foreach (var symbol in symbolList)
        {

          if (translation.TryGetValue(symbol.Name.ToLower(), out var newName))
          {
            var newSymbol = symbol.Clone(newName);
            translatedObjektSymbols.Add(newSymbol);
          }
        }

        symbolList.AddRange(translatedObjektSymbols);
      }

      protected virtual void OnIdChanged(EventArgs e)
      {
        if (this.IdChanged != null)
          this.IdChanged(this, e);
      }
      /// <summary>
      /// Same as the two-argument overload with no options, so the symbol runs with an empty
      /// parameter array.
      /// </summary>
      public string GetVariable(string name)
      {
        return GetVariable(name, null);
      }

      /// <summary>
      /// Only the first symbol with exactly this name is used, and the match is case-sensitive. The
      /// `opts` text is split on commas into that symbol's parameters for this call only. An
      /// unknown name yields an empty string.
      /// </summary>
      public string GetVariable(string name, string opts)
      {
        foreach (ObjektSymbol symbol in Symbole)
        {
          if (symbol.Name == name)
          {
            return symbol.Result(opts);
          }
        }

        return string.Empty;
      }

      /// <summary>
      /// An empty first parameter returns the current id without loading anything. Otherwise the
      /// value is assigned to `ID`, which loads that row and raises `IdChanged`. The cast unboxes
      /// an int, so parameter 0 has to arrive as Integer.
      /// </summary>
      public string ControlID(ObjektSymbol s)
      {
        object id = s.GetParameter(0);
        if (id == null)
          return Convert.ToString(this.ID);

        ID = (int)(id);
        return id.ToString();
      }

      /// <summary>
      /// The first parameter chooses the output, compared after lowercasing: empty returns the
      /// company's Name, "k" returns Kurzname, "n" returns the numeric id, and any other value
      /// throws ApplicationException. The company id comes from `Firma()`, and no matching gbfirma
      /// row gives an empty string.
      /// </summary>
      public string Firma(ObjektSymbol s)
      {
        string wie = s.GetParam(0).ToLower();
        int id = Firma();
        string fn = null;

        switch (wie)
        {
          case "":
            fn = "Name";
            break;

          case "k":
            fn = "Kurzname";
            break;

          case "n":
            break;

          default:
            throw new System.ApplicationException(ml.ml_string (2680, "ungültiger Parameter"));
        }

        // Only the "n" case leaves `fn` unset.
        if (fn == null)
          return id.ToString();

        var t = GBDB.Instance.CreateCommand("select " + fn + " from gbfirma where ID=" + id).ExecuteScalar();
        if (t == null)
          return string.Empty;

        return t.ToString();
      }

      /// <summary>
      /// Returns -1 when the form has no company filter combobox; otherwise its `SelectedValue` is
      /// unboxed as int. Subclasses may override this to supply the id another way.
      /// </summary>
      public virtual int Firma()
      {
        int id = -1;
        if (GEObüroMain.gbform.FirmaFilterCombobox != null)
          id = (int)GEObüroMain.gbform.FirmaFilterCombobox.SelectedValue;

        return id;
      }
      #region IDisposable-Implementierung

      public void Dispose()
      {
        this.Dispose(true);
        GC.SuppressFinalize(this);
      }

      /// <summary>
      /// The `disposed` flag keeps the adapter and dataset from being disposed twice. The fields
      /// are nulled on both paths, so any later `ID`, `SaveChanges` or `DataRow` use meets null
      /// references.
      /// </summary>
      protected virtual void Dispose(bool disposing)
      {

        if (!this.disposed)
        {
          if (disposing)
          {
            da.Dispose();
            ds.Clear();
            ds.Dispose();
          }
          dr = null;
          ds = null;
          da = null;
        }
        disposed = true;
      }
      /// <summary>
      /// Passes false, so the finalizer only drops references and does not touch the managed
      /// adapter or dataset.
      /// </summary>
      ~Objekt()
      {
        this.Dispose(false);
      }
      #endregion

      /// <summary>
      /// A parser symbol bound to a `ResultFunktion`. Its parameters come either from the parser
      /// through the base class or from an override array that `Result(string)` and
      /// `Result(string[])` set for the length of one call.
      /// </summary>
      public class ObjektSymbol : SchriftNET.Symbol
      {
        public GBSchriftverkehrAssistent Schrift;
        protected ResultFunktion f = null;
        /// <summary>
        /// Null means "read the parser's parameters"; it is non-null only while an overriding
        /// `Result` call runs.
        /// </summary>
        protected string[] parameter = null;

        public ObjektSymbol(string name, ResultFunktion func)
          : this(name, func, null)
        {
        }

        public ObjektSymbol(string name, ResultFunktion func, params ParamTypen[] parameter)
          : this(name, func, parameter, true)
        {
        }

        /// <summary>
        /// The shorter constructors pass `specialChars` as true; the two-argument form passes null
        /// parameter types to the base.
        /// </summary>
        public ObjektSymbol(string name, ResultFunktion func, ParamTypen[] parameter, bool specialChars)
          : base(name, parameter)
        {
          this.f = func;
          this.SpecialChars = specialChars;
        }

        protected override void Dispose(bool disposing)
        {
          base.Dispose(disposing);

          if (disposing)
          {
            this.Schrift = null;
            this.f = null;
          }
        }


        /// <summary>
        /// Used by the parser; `parameter` is null here, so `GetParameter` reads the parser's own
        /// values.
        /// </summary>
        public override string Result()
        {
          return this.f(this);
        }

        /// <summary>
        /// Splits on commas with no trimming: "x,,y" gives three entries, and the middle empty one
        /// reads as null in `GetParameter`. The override is cleared after the call so that later
        /// parser-driven calls read the base parameters again.
        /// </summary>
        public string Result(string pars)
        {
          if (pars == null)
            parameter = new string[0];
          else
            this.parameter = pars.Split(',');

          string v = this.f(this);
          this.parameter = null;
          return v;
        }

        public string Result(string[] parameter)
        {
          if (parameter == null)
           this.parameter = new string[0];
          else
           this.parameter = parameter;

          string v = this.f(this);
          this.parameter = null;
          return v;
        }


        /// <summary>
        /// With an override array, a parameter counts as defined whenever its index is in range,
        /// even if its text is empty.
        /// </summary>
        public bool ParameterDefined(int i)
        {
          if (parameter == null)
            return base.ParameterDefined(i);

          return i < parameter.Length;
        }

        /// <summary>
        /// Empty text returns null. A parameter declared String, with the Required flag masked out,
        /// returns its raw text. Values from an override array always take the String branch and
        /// come back as strings, whatever their declared type. Parser values are converted to their
        /// declared type, and a failed conversion returns "" instead of throwing. Boolean is true
        /// only for "J" in either case. An override index past the array end throws
        /// IndexOutOfRangeException.
        /// </summary>
        public object GetParameter(int i)
        {
          string s;
          ParamTypen t;

          if (parameter == null)
          {
            s = base.GetParam(i);
            t = GetParamTyp(i);
          }
          else
          {
            s = parameter[i];
            t = ParamTypen.String;
          }

          if (s == "")
            return null;

          if ((ParameterTypen[i]&(~ParamTypen.Required)) == ParamTypen.String)
            return s;

          try
          {
            switch (t)
            {
              case ParamTypen.Boolean:
                return s.ToUpper() == "J";
              case ParamTypen.DateTime:
                return Convert.ToDateTime(s);
              case ParamTypen.Double:
                // With a current decimal separator of ",", the text "1.234,5" becomes "1234,5" and
                // then converts to 1234.5.
                return Convert.ToDouble(replaceSeparator( s, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
              case ParamTypen.Integer:
                return Convert.ToInt32(s);
              case ParamTypen.Money:
                // The current currency symbol is stripped before separator handling, so text such
                // as "12,50" followed by that symbol converts to the decimal 12.50.
                return Convert.ToDecimal(replaceSeparator(s.Replace(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencySymbol, ""), System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator));
              case ParamTypen.String:
                return s;
            }
          }
          catch { }

          return "";
        }

        /// <summary>
        /// Reads commas as points, turns the last of them into the given separator and drops the
        /// others. With separator "," the inputs "1.5" and "1,5" become "1,5", and "1.000,00"
        /// becomes "1000,00". If the input has neither, or its only one is at position 0, it is
        /// returned unchanged.
        /// </summary>
        private string replaceSeparator(string s, string separator)
        {
          var stringBuilder = new StringBuilder(s.Replace(",", "."));
          int lastPointIDX = stringBuilder.ToString().LastIndexOf('.');
          if (lastPointIDX > 0)
          {
            stringBuilder[lastPointIDX] = separator[0];
            s = stringBuilder.ToString().Replace(".", "");
          }

          return s;
        }

        public override string ToString()
        {
          return base.Name;
        }

        /// <summary>
        /// The clone shares the same result function, so it reads the same `Objekt` state as the
        /// original. It also copies the types, the `SpecialChars` flag, `Schrift` and any active
        /// parameter override.
        /// </summary>
        public virtual ObjektSymbol Clone(string name)
        {
          return new ObjektSymbol(name, f, ParameterTypen, SpecialChars) { Schrift = Schrift, parameter = parameter};
        }
      }

      /// <summary>
      /// Only a boxed decimal is formatted, as currency in the current culture; double, int and
      /// null all yield "".
      /// </summary>
      public static string MoneyFormat(object o)
      {
        if (o is decimal)
          return ((decimal)o).ToString("C");
        else
          return "";
      }

    /// <summary>
    /// `tabellenName` is prepended to "#auftrag" with nothing in between, so it has to carry any
    /// qualifier text itself, or be empty.
    /// </summary>
    protected static void AddAuftragWhere(SqlKata.Query query, string tabellenName, int[] ids)
    {
      query.OrWhereIn(tabellenName + "#auftrag", ids);
    }

    /// <summary>
    /// Splits the CSV with empty entries removed, so an empty result gives an empty array; a
    /// non-numeric entry makes `int.Parse` throw FormatException.
    /// </summary>
    protected static int[] GetAuftragUndAbschnitteIds(int id)
    {
      return GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(id).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(s => int.Parse(s)).ToArray();
    }

    /// <summary>
    /// if auftragId is a Nebenauftrag, the main job will be added, too
    /// </summary>
    protected static void AddHaupAuftragWhere(SqlKata.Query query, int auftragId, string tabellenName, string spaltenName = "#Auftrag")
    {

      // This subquery yields the main job of `auftragId`; if that value is NULL, the IN test
      // matches no rows through this branch.
      var haupAuftragQuery = new Query()
        .Select("#Auftrag#Hauptauftrag")
        .From("GBAuftrag")
        .Where("ID", auftragId);

      query.OrWhereIn(tabellenName + spaltenName, haupAuftragQuery);
    }

    protected static OleDbCommand CreateCommand(string sql, int ID, string[] paras, string kurzname, string order)
    {
      return CreateCommand(sql, ID, paras, kurzname, order, false, false, "");
    }

    protected static OleDbCommand CreateCommand(string sql, int ID, string[] paras, string kurzname, string order, bool adressBezogen, bool inklHauptauftrag)
    {
      return CreateCommand(sql, ID, paras, kurzname, order, adressBezogen, inklHauptauftrag, "");
    }

    /// <summary>
    /// The where clause for `ID` is added first, then the parameter filters (each starting with "
    /// and "), then the order clause. `paras[0]` is never read by these helpers. Example: sql
    /// "select * from GBVorgang", ID 5, address mode and "geschlossen" at index 5 gives "... where
    /// (#adresse=5) and case ... = 'geschlossen' ".
    /// </summary>
    protected static OleDbCommand CreateCommand(string sql, int ID, string[] paras, string kurzname, string order, bool adressBezogen, bool inklHauptauftrag, string tabellenName)
    {
      StringBuilder s = new StringBuilder(sql);
      AddWhere(sql, ID, adressBezogen, inklHauptauftrag, tabellenName, s);
      AddWhereByPara(paras, kurzname, s);
      AddOrder(order, s);
      return GBDB.Instance.CreateCommand(s.ToString());
    }

    /// <summary>
    /// Both null and empty order text leave the query unsorted.
    /// </summary>
    protected static void AddOrder(Query query, string order)
    {
      if (string.IsNullOrEmpty(order))
      {
        return;
      }

      query.OrderBy(order);
    }

    /// <summary>
    /// In this overload only null skips the clause.
    /// </summary>
    protected static void AddOrder(string order, StringBuilder s)
    {
      if (order != null)
      {
        s.Append(" order by ");
        s.Append(order);
      }
    }

    /// <summary>
    /// Applies the positional filters in the same order as the string-building overload; `kurzname`
    /// is the column that the type list filters on.
    /// </summary>
    private static void AddWhereByPara(Query query, string[] paras, string kurzname)
    {
      AddWhereDatumVon(query, paras);
      AddWhereDatumBis(query, paras);
      AddWhereAdrTypen(query, paras, kurzname);
      AddWhereVorgangStatus(query, paras);
      AddWhereAdresse(query, paras);
    }

    private static void AddWhereByPara(string[] paras, string kurzname, StringBuilder s)
    {
      AddWhereDatumVon(paras, s);
      AddWhereDatumBis(paras, s);
      AddWhereAdrTypen(paras, kurzname, s);
      AddWhereVorgangStatus(paras, s);
      AddWhereAdresse(paras, s);
    }

    /// <summary>
    /// Index 4 of `paras` is matched for equality against #Adresse and bound as a value; the method
    /// returns the value or null.
    /// </summary>
    protected static string AddWhereAdresse(Query query, string[] paras)
    {
      var v = Objekt.getPara(paras, 4);
      if (v != null)
      {
        query.Where("#Adresse",
          v);
      }
      return v;
    }

    /// <summary>
    /// Single quotes are doubled so the value stays inside the SQL string literal.
    /// </summary>
    private static string AddWhereAdresse(string[] paras, StringBuilder s)
    {
      var v = Objekt.getPara(paras, 4);
      if (v != null)
      { 
        s.Append(" AND #Adresse = '" + v.Replace("'", "''") + "'");
      }
      return v;
    }


    /// <summary>
    /// Index 5 is lowercased and "ue" is turned into "ü", so "Ueberschritten" matches
    /// 'überschritten'. The CASE derives a status in this order: ende and datum set gives
    /// geschlossen; frist later than the current Central European time with datum set gives wartet;
    /// frist earlier gives überschritten; datum null gives geplant; otherwise, for example with
    /// frist null, einfach.
    /// </summary>
    protected static string AddWhereVorgangStatus(Query query, string[] paras)
    {
      var v = Objekt.getPara(paras, 5);
      if (v != null)
      {
        v = v.ToLower().Replace("ue", "ü");
        query.WhereRaw("case when GBVorgang.ende is not null and GBVorgang.datum is not null then 'geschlossen' " +
            "when GBVorgang.frist>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and GBVorgang.datum is not null then 'wartet' " +
            "when GBVorgang.frist<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and GBVorgang.datum is not null then 'überschritten' " +
            "when GBVorgang.datum is null then 'geplant' " +
            "else 'einfach' end " +
            "= ? ", v);
      }
        return v;
    }

    /// <summary>
    /// Uses the same CASE as the Query overload, but the status is appended as a quote-escaped
    /// literal instead of a bound value.
    /// </summary>
    protected static string AddWhereVorgangStatus(string[] paras, StringBuilder s)
    {
      var v = Objekt.getPara(paras, 5);
      if (v != null)
      {
        v = v.ToLower().Replace("ue", "ü");
        s.Append(" and case when GBVorgang.ende is not null and GBVorgang.datum is not null then 'geschlossen' " +
            "when GBVorgang.frist>CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and GBVorgang.datum is not null then 'wartet' " +
            "when GBVorgang.frist<CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time') and GBVorgang.datum is not null then 'überschritten' " +
            "when GBVorgang.datum is null then 'geplant' " +
            "else 'einfach' end " +
            "= '" + v.Replace("'", "''") + "' ");
      }

      return v;
    }

    /// <summary>
    /// Reads index 2 as the upper date bound on the unqualified column "datum".
    /// </summary>
    protected static string AddWhereDatumBis(Query query, string[] paras)
    {
      var v = Objekt.getPara(paras, 2);
      if (v != null)
      {
        // The text is parsed with the current culture and sent as a yyyyMMdd date string, which
        // the database reads the same whatever its date format, so the bound carries no time of day. Both date bounds are inclusive, and unparseable text
        // throws FormatException.
        string da = Convert.ToDateTime(v).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
          query.Where("datum", "<=", da);
      }

      return v;
    }

    /// <returns>string oder null</returns>
    protected static string AddWhereDatumBis(string[] paras, StringBuilder s)
    {
      var v = Objekt.getPara(paras, 2);
      if (v != null)
      {
        // The yyyyMMdd text is quoted as a string literal, matching the Query overload.
        s.Append(" and datum<='");
        s.Append(Convert.ToDateTime(v).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
        s.Append('\'');
      }

      return v;
    }

    /// <summary>
    /// Reads index 1 as the lower date bound, formatted like the upper bound in `AddWhereDatumBis`.
    /// </summary>
    protected static string AddWhereDatumVon(Query query, string[] paras)
    {
      var v = Objekt.getPara(paras, 1);
      if (v != null)
      {
        string da = Convert.ToDateTime(v).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
          query.Where("datum", ">=", da);
      }
      return v;
    }

    /// <returns>string oder null</returns>
    private static string AddWhereDatumVon(string[] paras, StringBuilder s)
    {
      // Unparseable date text throws FormatException here as well.
      var v = Objekt.getPara(paras, 1);
      if (v != null)
      {
        s.Append(" and datum>='");
        s.Append(Convert.ToDateTime(v).ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture));
        s.Append('\'');
      }
      return v;
    }

    /// <summary>
    /// The ID filter is added only when `sql` contains no lowercase "where"; otherwise nothing is
    /// appended and only the parameter filters narrow the result, because the check is
    /// case-sensitive. Job mode gives " where (#auftrag IN (&lt;ids&gt;))" with an optional OR on
    /// the main job, for example ID 12 with ids "12,13" gives " where (#auftrag IN (12,13))".
    /// Address mode gives " where (#adresse=12)" and ignores `inklHauptauftrag`.
    /// </summary>
    private static void AddWhere(string sql, int ID, bool adressBezogen, bool inklHauptauftrag, string tabellenName, StringBuilder s)
    {

        if (sql.IndexOf("where") < 0)
        {
          if (!adressBezogen)
          {
            s.Append(" where (" + tabellenName + "#auftrag IN (");
            s.Append(GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(ID));
            s.Append(")");

            if (inklHauptauftrag)
            {
              s.Append(" OR " + tabellenName + "#Auftrag in( SELECT #Auftrag#Hauptauftrag FROM Gbauftrag WHERE ID=");
              s.Append(ID);
              s.Append(")");
            }

            s.Append(")");
          }
          else
          {
            s.Append(" where (#adresse=");
            s.Append(ID.ToString() + ")");
          }
        }
    }

    /// <summary>
    /// Index 3 holds the type list; an empty or missing entry adds no filter.
    /// </summary>
    private static void AddWhereAdrTypen(Query query, string[] paras, string kurzname)
    {
      var aArt = Objekt.getPara(paras, 3);
      if (aArt == null)
        return;

      AddWhereByArten(query, kurzname, aArt);
    }

    /// <summary>
    /// The list is split on spaces and commas. Plain entries become `kurzname` IN, entries starting
    /// with "~" become NOT IN without the tilde, and "*" is ignored. For example, "A,B ~C *"
    /// filters IN (A,B) and NOT IN (C), while "*" alone adds no filter.
    /// </summary>
    protected static void AddWhereByArten(Query query, string kurzname, string para)
    {

      var artenParas = GetParaArten(para);

      var InArtListe = CreateArtenListWhereIn(artenParas);

      AddArtenWhereInToQuery(query, kurzname, InArtListe);

      var notInArtListe = CreateArtenListWhereNotIn(artenParas);

      AddArtenWhereNotInQuery(query, kurzname, notInArtListe);
    }

    private static void AddArtenWhereNotInQuery(Query query, string kurzname, List<string> notInArtListe)
    {
      if (notInArtListe.Count > 0)
      {
        query.WhereNotIn(kurzname, notInArtListe);
      }
    }

    /// <summary>
    /// A lone "~" adds an empty string to the exclusion list.
    /// </summary>
    private static List<string> CreateArtenListWhereNotIn(string[] arten)
    {
      var notInArtListe = new List<string>();
      foreach (string s in arten)
      {
        if (s != "")
        {
          if (s[0] == '~')
          {
            var art = s.Substring(1);
            notInArtListe.Add(art);
          }
        }
      }

      return notInArtListe;
    }

    protected static void AddArtenWhereInToQuery(Query query, string kurzname, List<string> artInListe)
    {
      if (artInListe.Count > 0)
      {
        query.WhereIn(kurzname, artInListe);
      }
    }

    /// <summary>
    /// Entries from `GetParaArten` are never empty because of `RemoveEmptyEntries`, so reading
    /// `s[0]` cannot go out of range.
    /// </summary>
    private static List<string> CreateArtenListWhereIn(string[] arten)
    {
      var artInListe = new List<string>();
      foreach (string s in arten)
      {
        if (s != "*")
        {
          if (s[0] != '~')
          {
            artInListe.Add(s);
          }
        }
      }

      return artInListe;
    }

    private static string[] GetParaArten(string para)
    {
      return (para).Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// Same rules as `AddWhereByArten`, written as quote-escaped literals, for example " and k in
    /// ('A','B') and k not in ('C')".
    /// </summary>
    private static void AddWhereAdrTypen(string[] paras, string kurzname, StringBuilder s)
    {
        var aArt = Objekt.getPara(paras, 3);
        if (aArt != null)
        {
          var arten = (aArt).Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
          StringBuilder b = new StringBuilder();
          foreach (string a in arten)
          {
            if (a != "*" && (a[0] != '~'))
            {
              if (b.Length != 0)
                b.Append(',');
              b.Append('\'');
              b.Append(a.Replace("'", "''"));
              b.Append('\'');
            }
          }

          if (b.Length > 0)
          {
            s.Append(" and " + kurzname + " in (");
            s.Append(b);
            s.Append(')');
          }

          // Resets the builder so the exclusion list starts empty while the builder is reused.
          b.Length = 0;
          foreach (string a in arten)
          {
            if (a != "" && (a[0] == '~'))
            {
              if (b.Length != 0)
                b.Append(',');
              b.Append('\'');
              b.Append(a.Substring(1).Replace("'", "''"));
              b.Append('\'');
            }
          }
          if (b.Length > 0)
          {
            s.Append(" and " + kurzname + " not in (");
            s.Append(b);
            s.Append(')');
          }
        }
    }

    /// <summary>
    /// A null array, an index past the end and an empty entry all return null, so callers treat
    /// absent and blank parameters alike.
    /// </summary>
    private static string getPara(string[] s, int i)
    {
      if (s == null) return null;
      if (i >= s.Length) return null;
      if (s[i] == string.Empty) return null;
      return s[i];
    }

    #region enTranslations

    /// <summary>
    /// Keys are lowercase German symbol names, matching the `ToLower` lookup; each value becomes
    /// the name of a registered clone. Some entries map a name to itself, such as "if", which adds
    /// a second symbol with the same name. "betrag" and "gesamtsum" both map to "total". Because
    /// the dictionary is public and static, changing it affects every later `InitSymbole` call.
    /// </summary>
    public static Dictionary<string, string> enTranslation = new Dictionary<string, string> {
      {"__koformat", "__tariffformat"},
      {"_datum", "_date"},
      {"_getmahngeb", "_getinvoiceremindercharge"},
      {"_getzinsen", "_getinterests"},
      {"_kodatum", "_tariffdate"},
      {"_rechdat", "_invoicedate"},
      {"aadatum", "jobcdate"},
      {"abmdatum", "fsdate"},
      {"abmort", "fslocation"},
      {"abmzeit", "fstime"},
      {"abschlagsnummer", "ppno"},
      {"abschnittsname", "segmentname"},
      {"abschnittsnummer", "segmentno"},
      {"adr_zwischen", "addressintermediate"},
      {"adressauswahl", "addressselect"},
      {"adressdaten", "addressdata"},
      {"adresse", "address"},
      {"adresseinliste", "addressinlist"},
      {"adressfirma", "addresscompany"},
      {"adressid", "addressid"},
      {"adressuche", "addresssearch"},
      {"adrinfo", "addressinfo"},
      {"adrtyp", "addresstype"},
      {"angebotsnummer", "quotationno"},
      {"anlagen", "appendix"},
      {"anrede", "salutation"},
      {"ansatz", "accountingapproach"},
      {"anschrift", "mailingaddress"},
      {"aufart", "jobtype"},
      {"aufgeber", "client"},
      {"auftrag", "jobno"},
      {"auftragsdaten", "customjobdata"},
      {"auftragsid", "jobid"},
      {"ausgabe", "output"},
      {"ausgabedatei", "outputfile"},
      {"auswahl", "switch"},
      {"bauherr", "builder"},
      {"baulastnr", "publiceasementno"},
      {"bauwert", "valuebuilding"},
      {"bearbeiter", "agent"},
      {"bemerkausgabe", "remarkoutput"},
      {"bemerkung", "remark"},
      {"benutzer", "user"},
      {"betrag", "total"},
      {"betreff", "subject"},
      {"brutto", "gross"},
      {"buchfläche", "retainedarea"},
      {"buchungsblattkennzeichen", "sheetidentifier"},
      {"buchzeichen", "bookingreference"},
      {"c", "c"},
      {"computer", "computer"},
      {"dateiname", "filename"},
      {"datenverzeichnis", "datadirectory"},
      {"datum", "date"},
      {"datumauswahl", "dateselect"},
      {"defined", "defined"},
      {"diktatz", "dictreference"},
      {"druckart", "printtype"},
      {"druckedokument", "printdocument"},
      {"editor", "editor"},
      {"eigentue", "owner"},
      {"eingabe", "input"},
      {"else", "else"},
      {"endif", "endif"},
      {"enthalten", "contains"},
      {"erloese", "revenues"},
      {"erwerber", "acquirer"},
      {"fax", "fax"},
      {"feld", "field"},
      {"feldgröße", "sqlcountresults"},
      {"festpreis", "fixedprice"},
      {"firma", "company"},
      {"flur", "cadastralsection"},
      {"flurstück", "parcel"},
      {"flurstücksadresse", "parceladdress"},
      {"folgejob", "nextjob"},
      {"format", "format"},
      {"frage", "question"},
      {"frist", "deadline"},
      {"funktion", "function"},
      {"gemarkschlüssel", "subdistrictkey"},
      {"gemarkung", "subdistrict"},
      {"gemeinde", "township"},
      {"gesamtausp", "totalvatexpenses"},
      {"gesamtbrutto", "totalgross"},
      {"gesamterl", "totalrevenue"},
      {"gesamtnetto", "totalnet"},
      {"gesamtsum", "total"},
      {"gesamtust", "totalvat"},
      {"gesamtustfrei", "totalvatfree"},
      {"goto", "goto"},
      {"grafik", "graphic"},
      {"grundwert", "landvalue"},
      {"gutnr", "creditvoucherno"},
      {"hinweis", "info"},
      {"hochwert", "longitude"},
      {"idauswahl", "selectid"},
      {"if", "if"},
      {"include", "include"},
      {"installation", "instllation"},
      {"jobstatus", "jobstatus"},
      {"katadr", "cadastralofficeaddress"},
      {"katamt", "cadastraloffice"},
      {"kodatum", "tariffdate"},
      {"kogdatum", "tariffcdate_cie"},
      {"korrnr", "correspondenceno"},
      {"kostenstelle", "costunit"},
      {"kostentr", "invoicerecipient"},
      {"label", "label"},
      {"lagerort", "storagelocation"},
      {"land", "province"},
      {"left", "left"},
      {"len", "len"},
      {"lower", "lower"},
      {"maabteilung", "empdepartment"},
      {"maadresse", "empaddress"},
      {"maemail", "empmail"},
      {"mafax", "empfax"},
      {"mahaupttätigkeit", "empmaintask"},
      {"mahndatum", "invoicereminderdate"},
      {"mahnfrist", "invoicereminderdeadline"},
      {"mahngeb", "invoiceremindercharge"},
      {"mahngeb_nb", "invoicereminder_na"},
      {"mahnsum", "invoiceremindertotal"},
      {"mahnzins", "invoicereminderinterest"},
      {"mamobil", "empmobile"},
      {"maniederlassung", "empestablishment"},
      {"maraum", "emproom"},
      {"matelefon", "emptelephone"},
      {"mauswahl", "mswitch"},
      {"meingabe", "minput"},
      {"mid", "mid"},
      {"nebenkosten", "incidentalcosts"},
      {"nekopreis", "estimation_ic"},
      {"netto", "net"},
      {"notar", "notary"},
      {"notizen", "notes"},
      {"objekt", "object"},
      {"örf", "plc"},
      {"personx", "personx"},
      {"projekt", "project"},
      {"rechart", "invoicetype"},
      {"rechbrutto", "invoicegross"},
      {"rechdatum", "invoicedate"},
      {"rechfrist", "invoicedeadline"},
      {"rechfrist_lim", "invoicedeadline_lim"},
      {"rechne", "calc"},
      {"rechnetto", "invoicenet"},
      {"rechnr", "invoiceno"},
      {"rechnungstabelle", "invoicetable"},
      {"rechnungsvariable", "invoicevar"},
      {"rechsum", "invoicetotal"},
      {"rechtswert", "latitude"},
      {"rechust", "invoicevat"},
      {"rechustfrei", "invoicevatfree"},
      {"region", "region"},
      {"rest", "invoiceoutstanding"},
      {"right", "right"},
      {"sauswahl", "selection"},
      {"shell", "shell"},
      {"sif", "sif"},
      {"spalte", "column"},
      {"sql", "sql"},
      {"sreplace", "sreplace"},
      {"strasse", "street"},
      {"svtyp", "correspondencetype"},
      {"system", "system"},
      {"technikpfad", "techdirectory"},
      {"tempdir", "tempdir"},
      {"titel", "title"},
      {"tostring", "tostring"},
      {"uebernahmegeb", "feeforassumption"},
      {"uebernahmeinfo", "feeforassumptioninfo"},
      {"umgebung", "env"},
      {"undefine", "undefined"},
      {"unterschrift", "signature"},
      {"upper", "upper"},
      {"urbetrag", "initialamount"},
      {"urrest", "initialoutstanding"},
      {"ust", "vat"},
      {"ustfrei", "vatfree"},
      {"ustfreiauslagen", "vatfreeexpenses"},
      {"ustfreierloese", "vatfreerevenues"},
      {"ustproz", "vatpercent"},
      {"ustsatz", "vatrate"},
      {"verantwortlich", "responsible"},
      {"voransicht", "preview"},
      {"vorgang", "activity"},
      {"vorgangschließen", "closeactivity"},
      {"vorgangsdaten", "activitydata"},
      {"vorgangsfrist", "activitydeadline"},
      {"vorlage", "template"},
      {"vormwst", "advancementvat"},
      {"vorschuss", "advancement"},
      {"vorschussb", "advancementb"},
      {"vorsumme", "advancementtotal"},
      {"votöbvi", "fschiefsurveyor"},
      {"vza_brutto", "creditedgross"},
      {"vza_netto", "creditednet"},
      {"vza_sum", "creditedtotal"},
      {"vza_ust", "creditedvat"},
      {"vza_ustfrei", "creditedvatfree"},
      {"wahl", "case"},
      {"wahlende", "end"},
      {"zinssatz", "interestrate"},
      {"zinssatz_m", "interestratemonth"},
      {"zuschlag", "additionalcharge"},
      {"zwischenempfänger", "intermediatecustomer"},
      {"nutzungsart", "usagetype"},
      {"rechtswertflst", "latitudeparcel"},
      {"hochwertflst", "longitudeparcel"},
      {"flurstückslage", "parcellocation"},
    };

    #endregion
  }
}
