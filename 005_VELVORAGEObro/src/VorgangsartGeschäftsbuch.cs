/*
 * One column definition for the Geschäftsbuch: a process type short name, which value of the
 * process to show, how to pick among several values, and a heading. When set, the short name is
 * upper-cased and checked against GBVorgangsart. ToString gives "Kurzname:Wert" for lists such as
 * VorgangsartCollection.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing.Design;
using System.Windows.Forms;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro
{
    [Serializable]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [RefreshProperties(RefreshProperties.All)]
    public class VorgangsartGeschäftsbuch
    {
        protected string kurzname;

        [Editor(typeof(VELVORA.GEObüro.Windows.Forms.Design.UIVorgangsartTypeEditor2), typeof(UITypeEditor))]
        [ml_DisplayName(626, "Kurzname")]
        public string Kurzname
        {
            get
            {
                // A name that was never set reads as empty, and this read also makes later
                // assignments go through the database check.
                if (kurzname == null)
                {
                    kurzname = string.Empty;
                }
                return kurzname;
            }
            set
            {
                // The value is upper-cased first, so "ab" is looked up and stored as "AB".
                value = value.ToUpper();
                // The lookup runs only for a non-empty value once kurzname is non-null, so the
                // first assignment on a new object is stored without a check.
                if (value.Length > 0 && kurzname != null)
                {
                    using (OleDbCommand command = GBDB.Instance.CreateCommand("select Kurzname from GBVorgangsart where Kurzname=?"))
                    {
                        command.Parameters.AddWithValue("Kurzname", value);
                        kurzname = command.ExecuteScalar() as string;
                    }
                    // An unknown name shows an error box and leaves the name empty; a found name
                    // is stored as the upper-cased input.
                    if (kurzname == null)
                    {
                        MessageBox.Show(GEObüroMain.gbform, "Die Vorgangsart existiert nicht.", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        value = string.Empty;
                    }
                }
                kurzname = value;
            }
        }

        [ml_Description(5455, "definiert, welcher Wert eines Vorgangs ausgegeben werden soll")]
        [RefreshProperties(RefreshProperties.All)]
        [DefaultValue(WertEnum.Datum)]
        [ml_DisplayName(244, "Wert")]
        public WertEnum Wert { get; set; }

        [DisplayName("Zu verwendender Wert")]
        [Description("Wählen Sie hier aus, welcher Wert der entsprechenden Spalte verwendet werden soll (ausgeschlossen 'Kurzname').\r\nStandard = GEObüro entscheidet über Min und Max\r\nMin = das älteste Datum\r\nMax = das jüngste Datum")]
        [DefaultValue(WertWahl.Standard)]
        public WertWahl WertAuswahl { get; set; }

        /// <summary>
        /// For example, Kurzname "AB" with Wert Datum gives "AB:Datum".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}:{1}", Kurzname, Wert);
        }

        [ml_Description(5455, "definiert, welcher Wert eines Vorgangs ausgegeben werden soll")]
        [ml_DisplayName(8790, "Überschrift")]
        public string Überschrift { get; set; } = string.Empty;

        public VorgangsartGeschäftsbuch()
        {
        }

        [TypeConverter(typeof(GenericEnumConverter))]
        public enum WertEnum
        {
            [ml_Description(1532, "Datum")]
            Datum = 0,
            [ml_Description(1546, "Ende")]
            Ende = 1,
            [ml_Description(626, "Kurzname")]
            Kurzname = 2,
            [ml_Description(1480, "Bemerkung")]
            Bemerkung = 3,
            [Description("Frist")]
            Frist = 4,
        }

        public enum WertWahl
        {
            Standard = 0,
            Min = 1,
            Max = 2,
        }
    }
}
