using System;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Hilfsklasse zum Austauschen s von Feldern von <see cref="DevExpress.XtraGrid.GridControl"/>.
    /// </summary>
    [Serializable]
    public class CellObject
    {

        public CellObject(string fieldName, object cellValue)
        {
            ColumnEditName = fieldName;
            CellValue = cellValue;
        }

        public string ColumnEditName { get;  }

        public Object CellValue { get;  }

    }
}
