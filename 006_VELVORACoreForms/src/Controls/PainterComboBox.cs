/*
 * Lets a derived combo box draw into a margin of its edit text through a pluggable painter.
 * initPainterCombobox installs or removes the painter and the item type. The margin is attached at
 * once if the window handle already exists, otherwise in OnHandleCreated. It is released on
 * re-initialisation or dispose.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    public abstract class PainterComboBox : GEObüroComboBox
    {
        TextBoxMarginCustomise textBoxMargin;
        protected ITextBoxMarginCustomisePainter painter;

        public ITextBoxMarginCustomisePainter Painter
        {
            get { return painter; }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
                freeTextMargin();
        }
        
        /// <summary>
        /// Works before or after the handle exists, since OnHandleCreated attaches the margin later
        /// when a painter is set.
        /// </summary>
        protected void initPainterCombobox(bool enable, ITextBoxMarginCustomisePainter painter, Type itemType)
        {
            // The earlier margin is released first, so repeated calls don't leave an old margin
            // attached.
            freeTextMargin();
            if (enable)
            {
                createTextBoxMargin();
                this.painter = painter;
                // Item text is offset by the margin width the painter reports.
                drawStringOffsetX = painter.GetMarginWidth();
                if (this.IsHandleCreated)
                    setTextBoxMargin();
                comboItemClass = itemType;
            }
            else
            {
                this.painter = null;
                // Disabling reverts items to plain SQLComboItem rows.
                comboItemClass = typeof(SQLComboItem);
            }
        }
       
        protected void createTextBoxMargin()
        {
            if (textBoxMargin != null)
                freeTextMargin();
            textBoxMargin = new TextBoxMarginCustomise();
        }

        protected void setTextBoxMargin()
        {
            // A margin is created on demand if none exists, so Attach never runs on null.
            if (textBoxMargin == null)
            {
                createTextBoxMargin();
            }
            textBoxMargin.Attach(this);
            textBoxMargin.CustomPainter = painter;
        }

        protected void freeTextMargin()
        {
            if (textBoxMargin != null)
            {
                textBoxMargin.ReleaseHandle();
                textBoxMargin = null;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (painter != null)
                setTextBoxMargin();
        }
    }
}
