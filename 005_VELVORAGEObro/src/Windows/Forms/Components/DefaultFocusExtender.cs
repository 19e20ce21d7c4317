/*
 * Marks which text box or combo box a surrounding GBSuche should focus by default, on tab pages
 * flagged through the designer-provided DefaultFocusTab property. Setting the flag at run time
 * hooks the tab's HandleCreated once, and that handler walks the tab's control tree to hook Enter
 * on every TextBox and ComboBox. Entering such a control places a small round DefaultFocusButton
 * beside it. Clicking that button stores the control as the GBSuche's DefaultFocusObject. The
 * fields activeControl and knopf hold the control and marker currently in play, so one marker
 * replaces the previous one.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    [ProvideProperty("DefaultFocusTab", typeof(TabPage))]
    public class DefaultFocusExtender : Component, IExtenderProvider
    {
        /// <summary>
        /// Per-tab flag; a tab that was never set reads as false in GetDefaultFocusTab.
        /// </summary>
        private Dictionary<TabPage, bool> dict = new Dictionary<TabPage, bool>();
        private Control activeControl;
        private DefaultFocusButton knopf;
        private IContainer components;

        public DefaultFocusExtender()
        {
            InitializeComponent();
        }

        public DefaultFocusExtender(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        public bool CanExtend(object extendee)
        {
            return extendee is TabPage;
        }

        [DefaultValue(false)]
        public void SetDefaultFocusTab(TabPage tb, bool defaultFocus)
        {
            dict[tb] = defaultFocus;

            // Hooks only outside design mode and only for true. Removing before adding keeps
            // repeated calls from attaching the handler twice. Setting false later does not
            // unhook.
            if (!DesignMode && defaultFocus)
            {
                tb.HandleCreated -= tb_HandleCreated;
                tb.HandleCreated += tb_HandleCreated;
            }
        }

        void tb_HandleCreated(object sender, EventArgs e)
        {
            Control cont = (Control)sender;
            // Unsubscribes first, so the tree walk runs once per tab even if the handle is
            // recreated.
            cont.HandleCreated -= new EventHandler(tb_HandleCreated);
            this.getDefaultFocus(cont);
        }

        [DefaultValue(false)]
        public bool GetDefaultFocusTab(TabPage tb)
        {
            return dict.ContainsKey(tb) && dict[tb];
        }

        /// <summary>
        /// Recurses depth-first through all nested children, so controls inside panels or group
        /// boxes are hooked too. Only controls present when the handle is created are reached.
        /// </summary>
        private void getDefaultFocus(Control control)
        {
            if (control is TextBox || control is ComboBox)
            {
                control.Enter -= this.OnControlEnter;
                control.Enter += this.OnControlEnter;
                control.Leave -= this.OnControlLeave;
                control.Leave += this.OnControlLeave;
            }

            foreach (Control myControl in control.Controls)
            {
                getDefaultFocus(myControl);
            }
        }

        private void OnControlEnter(object sender, EventArgs e)
        {
            Control focusCtrl = ((Control)sender).Parent;

            // Drops the marker of the previously entered control before a new one is made.
            if (knopf != null)
            {
                focusCtrl.Controls.Remove(knopf);
                focusCtrl.Invalidate();
                knopf.Dispose();
            }

            GBSuche gb = this.getGBSucheExtendee(sender);
            string defFocusCtrl = string.Empty;
            if (gb.DefaultFocusObject != null)
                defFocusCtrl = gb.DefaultFocusObject.Name;

            activeControl = (Control)sender;
            knopf = new DefaultFocusButton();
            int x = activeControl.Location.X;
            int y = activeControl.Location.Y + 5;
            // Example: a control at X=120 with Width 200 gets the marker at x=325, to its right.
            // One at X=450 gets it at x=435, overlapping its left edge. y is always 5 below the
            // control's top.
            bool end = x > 400;
            if (end)
                x -= 15;
            else
                x += activeControl.Width + 5;
            knopf.Location = new Point(x, y);

            knopf.Click -= this.knopf_Click;
            knopf.Click += this.knopf_Click;

            knopf.Tag = sender;

            // Names are compared, not references, so the marker starts in the highlight colour
            // when the entered control is already the default.
            if (defFocusCtrl == ((Control)sender).Name)
                knopf.backgroundColor = Color.FromArgb(0, 165, 145);

            focusCtrl.Controls.Add(knopf);
        }

        private void OnControlLeave(object sender, EventArgs e)
        {

        }

        private void knopf_Click(object sender, EventArgs e)
        {
            // The sender here is the marker itself, while activeControl is the control whose Enter
            // created this marker.
            Control focusCtrl = getGBSucheExtendee(sender);

            (focusCtrl as GBSuche).DefaultFocusObject = activeControl;

            knopf.backgroundColor = Color.FromArgb(0, 165, 145);
            knopf.Invalidate();
        }

        private GBSuche getGBSucheExtendee(object sender)
        {
            // Precondition: the control must lie inside a GBSuche, otherwise the walk reaches a
            // null Parent and throws.
            while (!(sender is GBSuche))
                sender = ((Control)sender).Parent;

            return (GBSuche)sender;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }

        private class DefaultFocusButton : UserControl
        {
            public Color backgroundColor = Color.Red;

            /// <summary>
            /// Forces the size to 10x10 on each paint and draws a filled circle with a black 1-px
            /// outline. With gap 1, gap / 2 is 0 in integer arithmetic, so the outline spans 0..9
            /// and stays inside the control.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e)
            {
                Graphics graphic = e.Graphics;
                Width = 10;
                Height = 10;

                int gap = 1;

                Pen pen = new Pen(Color.Black, 1.0f);
                SolidBrush brush = new SolidBrush(backgroundColor);

                graphic.FillEllipse(brush, 0, 0, Width, Height);
                graphic.DrawEllipse(pen, gap / 2, gap / 2, Width - gap, Height - gap);
            }
        }

    }
}
