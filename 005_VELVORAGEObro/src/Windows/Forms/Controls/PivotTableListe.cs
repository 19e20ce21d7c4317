/*
 * Builds a pivot table from the table that owns the given row-key column and shows it in the
 * inherited grid. createPivotTable walks every source row and finds or inserts the output row for
 * its row-key value through addPivotRow. It creates one output column per distinct pivot-column
 * value, using that value's string form as the column name. It adds the value columns into a
 * per-row, per-column Zelle, whose running total is written into the cell. Row and column totals
 * are then summed from the cached Zellen, and optional group separator rows come from the
 * overridable createGroupRow.
 */
using System;
using System.Collections;
using System.Data;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

	public class PivotTableListe : GBBasisListe {

		public PivotTableListe() {
		}

		public override object Settings {
			set {
				// Requires an object[] with at least two entries; the first two are cleared before
				// the base class stores the array.
				object[] settings = value as object[];
				settings[0] = null;
				settings[1] = null;
				base.Settings = settings;
			}
		}

		public override void setDataSource(DataTable t) {
			base.setDataSource(t);
			// The totals row leaves the first column DBNull, so summenNullText labels it; the
			// guard covers a grid that has no table style or column yet.
			if (Grid.TableStyles.Count > 0 && Grid.TableStyles[0].GridColumnStyles.Count > 0) {
				Grid.TableStyles[0].GridColumnStyles[0].NullText = summenNullText;
			}
			Grid.AutoSizeColumns();
		}

		#region Erzeugen der Pivot-Tabelle

		protected virtual Zelle createZelle() {
			return new Zelle();
		}

		/// <summary>
		/// Liefert den Typ für die Wertspalten in der pivot-table. 
		/// Wenn Wertspalten vorhanden sind, handelt es sich um den Typ der ersten Column,
		/// andernfalls ist der Typ string
		/// </summary>
		/// <param name="columns">Wertspalten in der Ausgangstabelle</param>
		protected virtual Type getValueColumnType(DataColumn[] columns) {
			// All output value columns share this one type, even when the value columns differ;
			// for example, a decimal first column gives decimal cells.
			if (columns.Length > 0) {
				return columns[0].DataType;
			} else {
				return typeof(string);
			}
		}

		/// <summary>
		/// Fügt der Pivot-Tabelle eine neue Zeile hinzu falls sie noch nicht vorhanden ist.
		/// </summary>
		/// <param name="pivotTable">Pivot-Tabelle</param>
		/// <param name="pivotRowColumn">Spalte für die Datenzeile in der Ausgangstabelle</param>
		/// <param name="srcRow">Ausgangsdatenzeile</param>
		protected virtual DataRow addPivotRow(DataTable pivotTable, DataColumn pivotRowColumn, DataRow srcRow, DataColumn groupColumn) {
			DataRow pivotRow = null;
			// Linear search for an existing output row; Equals on the boxed values means two
			// DBNull keys match the same row.
			for (int i = 0; i < pivotTable.Rows.Count; i++) {
				if (pivotTable.Rows[i][pivotRowColumn.ColumnName].Equals(srcRow[pivotRowColumn])) {
					pivotRow = pivotTable.Rows[i];
					break;
				}
			}
			if (pivotRow == null) {
				pivotRow = pivotTable.NewRow();
				if (groupColumn != null) {
					pivotRow[groupColumn.ColumnName] = srcRow[groupColumn.ColumnName];
				}
				int pivotRowIndex = pivotTable.Columns.IndexOf(pivotRowColumn.ColumnName);
				pivotRow[pivotRowIndex] = srcRow[pivotRowColumn];
				string newRowValue = srcRow[pivotRowColumn].ToString();
				int i = 0;
				// Finds the first row whose key string sorts at or after the new one; for example,
				// with existing keys "A" and "C", the key "B" stops at i = 1 and is inserted
				// between them.
				if (sortingPivotColumn) {
					i = 0;
					for (; i < pivotTable.Rows.Count; i++) {
						if (newRowValue.CompareTo(pivotTable.Rows[i][pivotRowIndex].ToString()) <= 0) {
							break;
						}
					}
				}
				// Append when unsorted or when the new key sorts after every existing row.
				if (!sortingPivotColumn || i == pivotTable.Rows.Count) {
					pivotTable.Rows.Add(pivotRow);
				} else {
					pivotTable.Rows.InsertAt(pivotRow, i);
				}
			}
			return pivotRow;
		}


		protected DataTable createPivotTable(
				string name,
				DataColumn pivotRow,
				DataColumn pivotColumn,
				DataColumn[] valueColumns,
				bool withRowSumme,
				bool withColSumme,
				bool fillWithZero) {
			return createPivotTable(name, pivotRow, pivotColumn, valueColumns, withRowSumme, withColSumme, fillWithZero, null);
		}

		/// <summary>
		/// Hook for subclasses; returning null inserts no separator row.
		/// </summary>
		protected virtual DataRow createGroupRow(object currentGroupObject, object newGroupObject, DataTable pivotTable) {
			return null;
		}

		protected bool sortingPivotColumn = true;

		protected DataTable createPivotTable(
				string name,
				DataColumn pivotRow,
				DataColumn pivotColumn,
				DataColumn[] valueColumns,
				bool withRowSumme,
				bool withColSumme,
				bool fillWithZero,
				DataColumn groupColumn) {

			Type valueColumnType = getValueColumnType(valueColumns);

			// Maps each output column to the distinct Zellen in it, which feed the totals row.
			Hashtable rowSummeHashCols = new Hashtable();

			// Maps each output row to its distinct Zellen, which feed the Summe column.
			Hashtable colSummeHashRows = new Hashtable();

			DataTable pivotTable = new DataTable(name);

			if (groupColumn != null) {
				pivotTable.Columns.Add(groupColumn.ColumnName, groupColumn.DataType);
				// Summenspalte einfügen wenn mindestens eine Datenzeile vorhanden ist
				if (pivotRow.Table.Rows.Count > 0) createSummenColumn(pivotTable);
			}
			pivotTable.Columns.Add(pivotRow.ColumnName, pivotRow.DataType);

			DataRow lastPivotRow = null;
			Hashtable lastPivotColumns = null;
			// For each output row, a Hashtable from output column to its Zelle; lastPivotRow skips
			// this lookup while consecutive source rows hit the same output row.
			Hashtable pivotRowCaches = new Hashtable();
			DataColumn pivotDataColumn;

			// Durchlauf alle Zeilen ...
			foreach (DataRow srcRow in pivotRow.Table.Rows) {
				DataRow pivotDataRow = addPivotRow(pivotTable, pivotRow, srcRow, groupColumn);
				string pivotColumnValue = srcRow[pivotColumn].ToString();
				pivotDataColumn = pivotTable.Columns[pivotColumnValue];
				if (pivotDataColumn == null) {
					pivotDataColumn = new DataColumn(pivotColumnValue, valueColumnType);
					// The zero default applies only to value types, since Convert.ChangeType(0,
					// ...) is skipped for types such as string.
					if (fillWithZero) {
						if (valueColumnType.IsValueType) {
							pivotDataColumn.DefaultValue = Convert.ChangeType(0, valueColumnType);
						}
					}
					pivotTable.Columns.Add(pivotDataColumn);
				}

				if (lastPivotRow != pivotDataRow) {
					lastPivotColumns = pivotRowCaches[pivotDataRow] as Hashtable;
					if (lastPivotColumns == null) {
						lastPivotColumns = new Hashtable();
						pivotRowCaches.Add(pivotDataRow, lastPivotColumns);
					}
					lastPivotRow = pivotDataRow;
				}

				Zelle zelle = lastPivotColumns[pivotDataColumn] as Zelle;
				if (zelle == null) {
					zelle = createZelle();
					lastPivotColumns.Add(pivotDataColumn, zelle);
				}

				// Every non-null value column adds into the same Zelle; for example, source rows
				// (X, 2020, 5) and (X, 2020, 7) leave 12 in row X, column 2020.
				foreach (DataColumn dc in valueColumns) {
					object val = srcRow[dc];
					if (val != System.DBNull.Value) {
						pivotDataRow[pivotDataColumn] = zelle.AddObject(dc, val);
					}
				}

				if (withColSumme) {
					// Contains keeps each Zelle in the list once, so a cell hit by many source
					// rows is counted once in the totals.
					if (!colSummeHashRows.Contains(pivotDataRow)) {
						ArrayList zellenListe = new ArrayList();
						zellenListe.Add(zelle);
						colSummeHashRows.Add(pivotDataRow, zellenListe);
					} else {
						ArrayList zellenListe = (ArrayList)colSummeHashRows[pivotDataRow];
						if (!zellenListe.Contains(zelle)) {
							zellenListe.Add(zelle);
						}
					}
				}
				if (withRowSumme) {
					if (!rowSummeHashCols.Contains(pivotDataColumn)) {
						ArrayList zellenListe = new ArrayList();
						zellenListe.Add(zelle);
						rowSummeHashCols.Add(pivotDataColumn, zellenListe);
					} else {
						ArrayList zellenListe = (ArrayList)rowSummeHashCols[pivotDataColumn];
						if (!zellenListe.Contains(zelle)) {
							zellenListe.Add(zelle);
						}
					}
				}
			}

			DataColumn dataColumnSumme = null;
			// Cleared on every build so the list holds only this table's Summe column.
			summenSpaltenList.Clear();
			if (withColSumme) {
				// neue Spalte für die summen einfügen 
				dataColumnSumme = pivotTable.Columns.Add("Summe", valueColumnType);
				foreach (DataRow key in colSummeHashRows.Keys) {
					Zelle summe = createZelle();
					foreach (Zelle z in (ArrayList)colSummeHashRows[key]) {
						summe.Add(z);
					}
					// Each row's Summe is the total of its cells; for example, cells 12 and 3 give
					// 15.
					key[dataColumnSumme] = summe.Value;
				}
				summenSpaltenList.Add(dataColumnSumme);
			}
			// neue Zeile für die summen einfügen 
			if (withRowSumme) {
				// alle columns auf AllowDBNull setzen
				foreach (DataColumn dc in pivotTable.Columns) {
					dc.AllowDBNull = true;
				}
				createSummenColumn(pivotTable);
				DataRow rowSumme = pivotTable.NewRow();
				rowSumme[SummenSpaltenName] = true; // kennzeichnet die Summenzeile
				Zelle summe = createZelle();
				// Each column total is written to the totals row and also added into summe, which
				// becomes the grand total.
				foreach (DataColumn key in rowSummeHashCols.Keys) {
					Zelle zelle2 = createZelle();
					foreach (Zelle z in (ArrayList)rowSummeHashCols[key]) {
						zelle2.Add(z);
					}
					summe.Add(zelle2);
					rowSumme[key] = zelle2.Value;
				}
				// zelle zuletzt in die Summenspalte einfügen
				// Summe kann null sein, wenn die zugrunde liegende Tabelle keine Daten hat
				if (withColSumme && dataColumnSumme != null) {
					if (summe.Value != null) {
						rowSumme[dataColumnSumme] = summe.Value;
					} else {
						rowSumme[dataColumnSumme] = 0;
					}
				}
				pivotTable.Rows.Add(rowSumme);
			}

			if (groupColumn != null) {
				object lastGroupValue = null;
				// Inserting at i moves the current row to i + 1, so the loop sees it again with
				// lastGroupValue already updated and inserts no second separator.
				for (int i = 0; i < pivotTable.Rows.Count; i++) {
					DataRow dr = pivotTable.Rows[i];
					// wenn die erste Zeile abgearbeitet wird gleich den ersten Gruppenwert
					// setzen
					if (lastGroupValue == null) {
						lastGroupValue = dr[groupColumn.ColumnName];
					}
					// wenn der Gruppenwert in der Spalte für griuppieren sich geändert hat eine neue Zeile einfügen
					if (groupColumn != null && lastGroupValue != null && !lastGroupValue.Equals(dr[groupColumn.ColumnName]) && dr[groupColumn.ColumnName] != null) {
						DataRow newGroupRow = createGroupRow(lastGroupValue, dr[groupColumn.ColumnName], pivotTable);
						if (newGroupRow != null) {
							pivotTable.Rows.InsertAt(newGroupRow, i);
						}
						lastGroupValue = dr[groupColumn.ColumnName];
					}
				}
			}
			// Leaves every row Unchanged, so the built rows do not show up as pending additions.
			pivotTable.AcceptChanges();
			return pivotTable;
		}

		#endregion

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).BeginInit();
			this.GBControlConvertedLayout.SuspendLayout();
			this.SuspendLayout();
			// 
			// GBControlConvertedLayout
			// 
			this.GBControlConvertedLayout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(995, 29, 371, 924);
			this.GBControlConvertedLayout.OptionsFocus.AllowFocusGroups = false;
			this.GBControlConvertedLayout.OptionsFocus.EnableAutoTabOrder = false;
			this.GBControlConvertedLayout.OptionsSerialization.DiscardOldItems = true;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
			this.GBControlConvertedLayout.OptionsSerialization.RestoreLayoutItemText = false;
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.ansicht, 0);
			this.GBControlConvertedLayout.Controls.SetChildIndex(this.Grid, 0);
			// 
			// PivotTableListe
			// 
			this.Name = "PivotTableListe";
			((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.GBControlConvertedLayout)).EndInit();
			this.GBControlConvertedLayout.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Accumulator for one cell; Value stays null until the first non-null value arrives.
		/// </summary>
		protected class Zelle {
			private object zellenWert;

			public Zelle() {
			}

			public virtual object Value {
				get {
					return this.zellenWert;
				}
			}

			/// <summary>
			/// Merges another cell using the runtime type of its value; empty cells are ignored.
			/// </summary>
			public virtual void Add(Zelle zelle) {
				object val = zelle.Value;
				if (val == null) return;
				this.addObject(val.GetType(), val);
			}

			/// <summary>
			/// Returns the running total, so the caller can write it straight into the pivot cell.
			/// </summary>
			public virtual object AddObject(DataColumn valueColumn, object val) {
				if (val != System.DBNull.Value && val != null) {
					Type type = valueColumn.DataType;
					this.addObject(type, val);
				}
				return zellenWert;
			}

			private void addObject(Type type, object val) {
				zellenWert = addObject(type, val, zellenWert);
			}

			/// <summary>
			/// Zwei Zellenwerte miteinander addieren.
			/// </summary>
			protected object addObject(Type type, object val1, object val2) {
				// The first value is stored as it is; later values are summed only for decimal,
				// int, float and double, and for any other type the first value is kept. For
				// example, int 3 then 4 gives 7. The unboxing casts require both values to be
				// boxed as exactly that type.
				if (val2 == null) {
					val2 = val1;
				} else if (val1 != null) {
					if (type == typeof(decimal)) {
						val2 = ((decimal)(val2)) + ((decimal)(val1));
					} else if (type == typeof(int)) {
						val2 = ((int)(val2)) + ((int)(val1));
					} else if (type == typeof(float)) {
						val2 = ((float)(val2)) + ((float)(val1));
					} else if (type == typeof(double)) {
						val2 = ((double)(val2)) + ((double)(val1));
					}
				}
				return val2;
			}
		}
	}
}
