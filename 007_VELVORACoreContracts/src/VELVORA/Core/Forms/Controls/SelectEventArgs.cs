using System;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Forms.Controls
{

    [Serializable]
    public class SelectEventArgs : EventArgs, ISelectArgs
    {
        #region Fields 

        /// <summary>
        /// Only the constructors set this, so ElementId cannot change after construction.
        /// </summary>
        protected string elementId;

        #endregion


        #region Properties 

        /// <summary>
        /// Gets or Sets the SqlString
        /// </summary>
        public string SqlString { get; set; }

        /// <summary>
        /// Gets or Sets the Element Typ
        /// </summary>
        public string ElementTyp { get; set; }

        /// <summary>
        /// Gets the Element Id
        /// </summary>
        public string ElementId { get { return elementId; } }

        /// <summary>
        /// Gets the Element Id if Value is convertible.
        /// </summary>
        public int? Id
        {
            get
            {
                int result;
                // Id is null whenever ElementId is null, empty or not a whole number in Int32
                // range, for example "A12" or "99999999999".
                if (int.TryParse(ElementId, out result))
                {
                    return result;
                }
                return null;
            }
        }

        #endregion


        #region Constructors 

        /// <summary>
        /// Initializes a new instance of the SelectEventArgs class.
        /// </summary>
        public SelectEventArgs() { }

        /// <summary>
        /// Initializes a new instance of the SelectEventArgs class.
        /// </summary>
        public SelectEventArgs(SelectEventArgs e, string sql)
        {
            // The element is copied from the given args and only the SQL text is replaced.
            ElementTyp = e.ElementTyp;
            elementId = e.ElementId;
            SqlString = sql;
        }

        /// <summary>
        /// Initializes a new instance of the SelectEventArgs class.
        /// </summary>
        public SelectEventArgs(string Typ, int ID)
        {
            ElementTyp = Typ;
            // The number is kept as its string form, so Id parses it back to the same value.
            elementId = ID.ToString();
        }

        /// <summary>
        /// Initializes a new instance of the SelectEventArgs class.
        /// </summary>
        public SelectEventArgs(string Typ, string ID)
        {
            ElementTyp = Typ;
            elementId = ID;
        }

        /// <summary>
        /// Initializes a new instance of the SelectEventArgs class.
        /// </summary>
        public SelectEventArgs(string sql)
        {
            // Only the SQL is set here, so ElementTyp and ElementId stay null.
            SqlString = sql;
        }

        #endregion

        #region Methods 

        /// <summary>
        /// Returns the Equivalent string rep of the data
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // No separators are put between the parts, so "A", 5 and "x" give "Typ: AID: 5SQL: x".
            return "Typ: " + ElementTyp + "ID: " + ElementId + "SQL: " + SqlString;
        }

        /// <summary>
        /// Casts as SelectEventArgs Object
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            var soa = obj as SelectEventArgs;
            // Equality looks at type and id only, so two args that differ only in SqlString count
            // as equal.
            if (soa != null && Equals(soa.ElementTyp, ElementTyp) && Equals(soa.ElementId, elementId))
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            // This hashes the same two fields Equals compares, so equal args always get the same
            // hash, and a null field counts as 0.
            return (ElementTyp != null ? ElementTyp.GetHashCode() : 0) ^ (elementId != null ? elementId.GetHashCode() : 0);
        }

        #endregion
    }

}
