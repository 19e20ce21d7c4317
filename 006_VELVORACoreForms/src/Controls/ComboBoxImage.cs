using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// base class which is used to place image objects in an combobox.
    /// </summary>
    public abstract class ComboBoxImage : GEObüroComboBox
    {
        #region members
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(true)]
        /// <summary>
        /// Anzeige der Textfelder
        /// </summary>
        public bool ShowText
        {
            get { return this.showText; }
            set { this.showText = value; }
        }
        /// <summary>
        /// Textanzeige
        /// </summary>
        private bool showText = true;

        #endregion members

        public class ComboBoxImageItem : SQLComboItem
        {
            public ComboBoxImageItem(OleDbDataReader dr) : base(dr) { }
            public ComboBoxImageItem(string name, object wert) : base(name, wert) { }
            public virtual Image Img
            {
                get { return null; }
            }
        }

        #region constructors
        /// <summary>
        /// Initialisiert eine neue Instanz der Basisimage klasse
        /// </summary>
        public ComboBoxImage()
        {
            if (Designer.DesignMode == false)
            {
                //use owner draw
                DrawMode = DrawMode.OwnerDrawFixed;
                DropDownStyle = ComboBoxStyle.DropDownList;
            }
            comboItemClass = typeof(ComboBoxImageItem);
            //no sql
            sqlActive = false;
            //no space for the textfield
            this.Width = 20;
        }

        #endregion constructors

        /// <summary>
        /// Setzt den Suchtext auf das eingegebene Zeichen
        /// </summary>
        /// <param name="nextZeichen" type="System.Char">
        /// 	<para>
        /// 		das vom Benutzer eingegebene Zeichen
        /// 	</para>
        /// </param>
        protected override void setSearchText(char nextZeichen)
        {
            this.search = nextZeichen.ToString();
        }

        /// <summary>
        /// Zeichnet einen Eintrag mit Bild und optional Text
        /// </summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            //draw the control background with the specified Brush
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                ComboItem item = Items[e.Index] as ComboItem;
                Point p = e.Bounds.Location;
                if (item != null)
                {
                    if (item is ComboBoxImageItem)
                    {
                        Image img = ((ComboBoxImageItem)item).Img;
                        if (img != null)
                        {
                            if (((e.State & DrawItemState.Selected) != 0) && item.Name.Length > 0)
                            {
                                //mache einen quadratischen Bildausschnitt links neben dem Element
                                e.Graphics.FillRectangle(SystemBrushes.Window, p.X, p.Y, img.Width, img.Height);
                            }
                            e.Graphics.DrawImage(img, p);
                            p.Offset(img.Width + 1, 0);
                        }
                    }
                    if (ShowText && item.Name.Length > 0)
                    {
                        Brush brush;
                        //schreibe die Zeichenkette 
                        if ((e.State & DrawItemState.Selected) != 0) // selected
                            brush = SystemBrushes.Window;
                        else
                            brush = SystemBrushes.ControlText;
                        e.Graphics.DrawString(item.Name, e.Font, brush, p);
                    }
                }
            }
        }
    }
}
