using System.Linq;
using VELVORA.Core.Forms.Components;
using Xunit;
using static VELVORA.Core.Forms.Controls.BaseComboBox;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// The recent-entries history that the navigator, the combo boxes and the main window's taskbar read.
    /// </summary>
    public class HistoryManagerTests
    {
        [Fact]
        public void AReopenedEntryMovesToTheNewestEndAndADeletedOneLeaves()
        {
            var history = new HistoryManager(); // keeps the last five
            for (int i = 1; i <= 6; i++)
                history.Add("Auftrag", new ComboItem("A" + i, i));
            history.Add("Auftrag", new ComboItem("A3", 3));
            history.Add("Auftrag", new ComboItem(" ", 7));
            history.Remove("Auftrag", 4);

            Assert.Equal(new object[] { 2, 5, 6, 3 }, history.GetAll("Auftrag").Cast<ComboItem>().Select(c => c.Wert));
            Assert.Equal("A3", ((ComboItem)history.GetLast("Auftrag")).Name);
        }
    }
}
