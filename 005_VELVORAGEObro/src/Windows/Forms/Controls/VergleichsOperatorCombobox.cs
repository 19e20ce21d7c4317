/*
 * Combo box of comparison operators, narrowed to those passed to SetOperatoren. The createItem
 * override returns a VergleichsItem only for operators in the stored list and null for the rest.
 * Each item shows its operator as a symbol or a German phrase. RequiredParameters tells how many
 * operand values that operator needs, so callers know how many inputs to offer. For example,
 * BETWEEN needs two values and ISNULL needs none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class VergleichsOperatorCombobox : EnumComboBox
    {
        /// <summary>
        /// The converter can use the Description texts; NONE is 0 and the others follow in order
        /// from 1, and BETWEEN, ISNULL and ISNOTNULL carry no description.
        /// </summary>
        [TypeConverter(typeof(GenericEnumConverter))]
        public enum VergleichsOperator
        { 
            NONE = 0,
            [Description("KLEINER ALS")]
            KLEINER_ALS,
            [Description("KLEINER GLEICH")]
            KLEINER_GLEICH,
            [Description("GRÖSSER ALS")]
            GRÖSSER_ALS,
            [Description("GRÖSSER GLEICH")]
            GRÖSSER_GLEICH,
            [Description("GLEICH")]
            GLEICH,
            [Description("UNGLEICH")]
            UNGLEICH,
            BETWEEN,
            ISNULL,
            ISNOTNULL
        }

        /// <summary>
        /// Starts empty, so createItem yields null for every value until SetOperatoren is called.
        /// </summary>
        private ArrayList operatorenList = new ArrayList();

        /// <summary>
        /// Replaces the whole allowed set rather than adding to it; duplicates in the array are
        /// kept but change nothing.
        /// </summary>
        public void SetOperatoren(VergleichsOperator[] operatoren)
        {
            operatorenList.Clear();
            operatorenList.AddRange(operatoren);
        }

        protected override EnumComboBox.EnumItem createItem(object einheit)
        {
            // ArrayList.Contains compares with Equals, so only a boxed VergleichsOperator of equal
            // value matches; a boxed int of the same number does not.
            if (operatorenList.Contains(einheit))
            {
                return new VergleichsItem(einheit);
            }
            else
            {
                return null;
            }
        }

        public class VergleichsItem : EnumItem 
        {
            public VergleichsItem(object item) : this(item, string.Empty)
            { }

            public VergleichsItem(object item, string name)
                : base(item, name)
            {
                // The given name is replaced by the German display name, so the two-argument
                // constructor's name has no lasting effect.
                this.name = GetOperatorName(true);
            }

            public int RequiredParameters
            {
                get
                {
                    VergleichsOperator op = (VergleichsOperator)(object)Wert;

                    // BETWEEN gives 2, NONE, ISNULL and ISNOTNULL give 0, and any other value
                    // falls through to 1, e.g. GLEICH or KLEINER_ALS need one operand.
                    switch (op)
                    {
                        case VergleichsOperator.BETWEEN:
                            return 2;
                        case VergleichsOperator.NONE:
                        case VergleichsOperator.ISNOTNULL:
                        case VergleichsOperator.ISNULL:
                            return 0;
                    }
                    return 1;
                }
            }

            public string GetOperatorName(bool german)
            {
                VergleichsOperator op = (VergleichsOperator)(object)Wert;
                string opName = null;
                // The six symbol operators give the same text in both modes; only ISNULL,
                // ISNOTNULL and BETWEEN differ, e.g. BETWEEN gives "Zwischen" in German and
                // "BETWEEN" otherwise. NONE gives an empty string, and any number outside the enum
                // leaves opName null.
                switch (op)
                {
                    case VergleichsOperator.KLEINER_ALS:
                        opName = "<";
                        break;
                    case VergleichsOperator.KLEINER_GLEICH:
                        opName = "<=";
                        break;
                    case VergleichsOperator.GRÖSSER_ALS:
                        opName = ">";
                        break;
                    case VergleichsOperator.GRÖSSER_GLEICH:
                        opName = ">=";
                        break;
                    case VergleichsOperator.GLEICH:
                        opName = "=";
                        break;
                    case VergleichsOperator.UNGLEICH:
                        opName = "<>";
                        break;
                    case VergleichsOperator.ISNULL:
                        if (german)
                            opName = "Ist leer";
                        else
                            opName = "IS NULL";
                        break;
                    case VergleichsOperator.ISNOTNULL:
                        if (german)
                            opName = "Ist nicht leer";
                        else
                            opName = "IS NOT NULL"; 
                        break;
                    case VergleichsOperator.BETWEEN:
                        if (german)
                            opName = "Zwischen";
                        else
                            opName = "BETWEEN";
                        break;
                    case VergleichsOperator.NONE:
                        opName = "";
                        break;
                }
                return opName;
            }

            /// <summary>
            /// Shows the German name chosen in the constructor, e.g. "&lt;=" or "Ist leer".
            /// </summary>
            public override string ToString()
            {
                return name;
            }
        }
    }
}
