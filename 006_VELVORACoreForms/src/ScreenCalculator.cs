/*
 * Fits a window rectangle onto the working area of the screen it overlaps most: the size is
 * clamped first, then the position is shifted inside.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class ScreenCalculator
    {
        public static Rectangle CalcWorkingArea(Rectangle oldBounds)
        {
            Rectangle workingArea = Screen.GetWorkingArea(oldBounds);
            oldBounds.Width = Math.Min(oldBounds.Width, workingArea.Width);
            oldBounds.Height = Math.Min(oldBounds.Height, workingArea.Height);
            if (oldBounds.X < workingArea.Left)
                oldBounds.X = workingArea.Left;
            if (oldBounds.Y < workingArea.Top)
                oldBounds.Y = workingArea.Top;
            // Because the size was clamped first, these shifts never cross the left or top edge,
            // e.g. area width 1920, X 1800 and width 400 give X 1520.
            if (oldBounds.X + oldBounds.Width > workingArea.Right)
                oldBounds.X = workingArea.Right - oldBounds.Width;
            if (oldBounds.Y + oldBounds.Height > workingArea.Bottom)
                oldBounds.Y = workingArea.Bottom - oldBounds.Height;
            return oldBounds;
        }
    }
}
