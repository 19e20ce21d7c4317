/*
 * Defines three immutable item types for filter combo boxes. A column item holds a value name, a
 * display name and the full name of its data type. A link item holds an English and a German name.
 * An operator item extends the link item with a count of criteria. All values are set once in the
 * constructors and exposed only through read-only properties.
 */
#region

using System;
using System.ComponentModel;

#endregion

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    #region SpaltenComboItem

    /// <summary>
    /// Item of combo containing every column of result set as item.
    /// </summary>
    public class SpaltenComboItem
    {
        public SpaltenComboItem(string valueName, string displayName, Type datenTyp)
        {
            _valueName = valueName;
            _displayName = displayName;
            // Only the type's full name is kept as a string, not the Type itself, so callers
            // compare data types by name; a null datenTyp throws NullReferenceException here.
            _datenTyp = datenTyp.FullName;
        }

        public string ValueName
        {
            get { return _valueName; }
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        public string Datentyp
        {
            get { return _datenTyp; }
        }

        private string _valueName;
        private string _displayName;
        private string _datenTyp;
    }

    #endregion

    #region OperatorComboItem

    /// <summary>
    /// Item of combo containing ever sql-operator as item.
    /// </summary>
    public class OperatorComboItem : VerknüpfungComboItem
    {
        public OperatorComboItem(String englischName, string deutschName, int anzKriterien)
                : base(englischName, deutschName)
        {
            // The count is stored as passed, with no range check, so zero or negative values reach
            // AnzahlKriterien unchanged.
            _anzKriterien = anzKriterien;
        }

        public int AnzahlKriterien
        {
            get { return _anzKriterien; }
        }

        private int _anzKriterien;
    }

    #endregion

    #region VerknüpfungComboItem

    /// <summary>
    /// Item of combo containing ever sql-Verknüpfung as item.
    /// </summary>
    public class VerknüpfungComboItem
    {
        public VerknüpfungComboItem(String englishName, string germanName)
        {
            _englishName = englishName;
            _germanName = germanName;
        }

        public string Englisch
        {
            get { return _englishName; }
        }

        public string Deutsch
        {
            get { return _germanName; }
        }

        private string _englishName;
        private string _germanName;
    }

    #endregion
}
