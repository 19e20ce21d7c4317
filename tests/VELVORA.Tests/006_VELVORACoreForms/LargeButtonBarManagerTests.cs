using System.ComponentModel;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Customization.Helpers;
using VELVORA.Core.Forms;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// The design menu of a large button item turns the caption on the bar on with its text-on
    /// entry and off with its text-off entry.
    /// </summary>
    public class LargeButtonBarManagerTests
    {
        [Theory]
        [InlineData(BarItemHelper.BarItemType.TextOn, false, true)]
        [InlineData(BarItemHelper.BarItemType.TextOff, true, false)]
        public void TextEntryShowsOrHidesTheCaption(BarItemHelper.BarItemType eintrag, bool vorher, bool nachher)
        {
            var manager = new LargeButtonBarManager();
            var button = new BarLargeButtonItem { Caption = "Drucken", ShowCaptionOnBar = vorher };
            var menü = new Menü(manager, new BarItemLink(button));
            var entry = new BarButtonItem { Tag = eintrag };
            menü.AddItem(entry);

            menü.Öffnen();
            entry.PerformClick();

            Assert.Equal(nachher, button.ShowCaptionOnBar);
        }

        private class Menü : LargeButtonItemDesignMenu
        {
            public Menü(BarManager manager, BarItemLink link) : base(manager, manager, link)
            {
            }

            public void Öffnen() => OnBeforePopup(new CancelEventArgs());
        }
    }
}
