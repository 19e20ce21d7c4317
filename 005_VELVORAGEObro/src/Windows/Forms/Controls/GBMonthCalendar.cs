/*
 * Month calendar that, at run time only (DesignMode false), gets the application's green title
 * with white text, hides the today marker, and shows a hand cursor when the pointer is below the
 * title area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBMonthCalendar : MonthCalendar
    {
        private System.ComponentModel.Container components = null;

        public GBMonthCalendar() : base()
        {
            InitializeComponent();

            if (!DesignMode)
            {
                TitleBackColor = GEObüroMain.GBGreenColor;
                TitleForeColor = Color.White;
                ShowToday = false;
                this.MouseMove += new MouseEventHandler(GBMonthCalendar_MouseMove);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nothing in this class assigns components, so this branch runs only if a designer
                // adds to it.
                if (components != null)
                {
                    components.Dispose();
                    components = null;
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.Name = "GBMonthCalendar";
            this.Size = new System.Drawing.Size(200, 160);
            this.ForeColor = System.Drawing.SystemColors.HotTrack;
        }

        private void GBMonthCalendar_MouseMove(object sender, MouseEventArgs e)
        {
            // The threshold is the screen point of Location moved down 20 pixels. If that lands at
            // Y 300, a cursor at Y 325 shows the hand and one at Y 310 the default.
            Point point = PointToScreen(Location);
            point.Y += 20;

            if(Cursor.Position.Y > point.Y)
            {
                Cursor = Cursors.Hand;
            }
            else
            {
                Cursor = Cursors.Default;
            }            
        }
    }
}
