/*
 * Shows the current user's bookmarks in a tool window beside the executor's form, and opens a
 * bookmarked record through that executor. The constructor builds a repository filtered by the
 * user id from the parameters, wraps it in a controller and lays out one docked list box. The list
 * is filled when the form loads, or again whenever Reload is called. Double click and Enter both
 * go to OpenSelected, which passes the selected bookmark's original table name and row id to
 * IExecutor.Execute.
 */
using System.Drawing;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Schnellzugriffe;
using VELVORA.GEObüro.Schnellzugriffe.Models;

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// The quick access as a window of its own beside the main window: the bookmarks of the
    /// current user, highest priority first; a double click or Enter opens the bookmarked record.
    /// </summary>
    public class SchnellzugriffForm : Form
    {
        private readonly SchnellzugriffController controller;
        private readonly IExecutor executor;
        private readonly ListBox listBoxSchnellzugriffe;

        public SchnellzugriffForm(IDbConnector connector, IUserCommunicator userCommunicator, IGEObüroParameter parameter, IExecutor executor)
        {
            this.executor = executor;
            controller = new SchnellzugriffController(
                new SchnellzugriffRepository(connector, new BookmarkQuery(parameter.UserID)),
                userCommunicator);

            Text = "Schnellzugriff";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(250, 400);
            // Owner is set only when the executor is itself a Form; otherwise it stays null and,
            // with StartPosition Manual, the window keeps its default Location.
            Owner = executor as Form;
            if (Owner != null)
            {
                // This puts the window 20 pixels inside the owner's right edge and 120 below its
                // top. For an owner with Right 1200 and Top 100, the 250-wide window lands at
                // (930, 220).
                Location = new Point(Owner.Right - Width - 20, Owner.Top + 120);
            }

            // Each item shows the bookmark's Name property. With IntegralHeight off, the docked
            // list fills the window exactly instead of snapping to whole rows.
            listBoxSchnellzugriffe = new ListBox
            {
                Name = "listBoxSchnellzugriffe",
                Dock = DockStyle.Fill,
                IntegralHeight = false,
                DisplayMember = nameof(ISchnellzugriff.Name)
            };
            listBoxSchnellzugriffe.DoubleClick += (sender, e) => OpenSelected();
            listBoxSchnellzugriffe.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    OpenSelected();
                }
            };
            Controls.Add(listBoxSchnellzugriffe);

            Load += (sender, e) => Reload();
        }

        /// <summary>
        /// Reads the bookmarks again.
        /// </summary>
        public void Reload()
        {
            controller.Load();
            // Assigning DataSource after controller.Load rebinds the list to the collection the
            // controller now holds.
            listBoxSchnellzugriffe.DataSource = controller.Schnellzugriffe;
        }

        private void OpenSelected()
        {
            // Nothing happens when no item is selected or the item is not an ISchnellzugriff.
            if (listBoxSchnellzugriffe.SelectedItem is ISchnellzugriff schnellzugriff)
            {
                executor.Execute(schnellzugriff.TableNameOriginal, schnellzugriff.TableId);
            }
        }
    }
}
