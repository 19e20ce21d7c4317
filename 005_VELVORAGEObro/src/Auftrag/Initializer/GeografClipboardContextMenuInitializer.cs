/*
 * Adds a paste entry for GEOgraf coordinates to a text editor's context menu while the clipboard
 * holds data in the GEOgraf.ASCII format. Before each menu opens, any entry with the same caption
 * is removed, and a new one is added only if that format is present. The entry therefore appears
 * at most once and is gone when the clipboard no longer holds such data. Choosing it passes the
 * paste to the ObjektController of the editor's form.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Windows.Forms;
using Ressource = VELVORA.Ressource;

namespace VELVORA.GEObüro.Auftrag.Initializer
{
	public class GeografClipboardContextMenuInitializer
	{
		private readonly TextEdit textEdit;
		/// <summary>
		/// The caption is also the key used to find and remove an earlier entry.
		/// </summary>
		private const string geografPasteCaption = "Koordinaten aus GEOgraf einfügen";

		public GeografClipboardContextMenuInitializer(TextEdit textEdit)
		{
			this.textEdit = textEdit;
			textEdit.Properties.BeforeShowMenu += Properties_AdjustGeografContextMenu;
		}

		private void Properties_AdjustGeografContextMenu(object? sender, BeforeShowMenuEventArgs e)
		{
			RemoveExistingGeografMenuItem(e);
			if (IsClipboardGeografDaten())
				AddGeografMenuItem(e);
		}

		private bool IsClipboardGeografDaten() => Clipboard.ContainsData("GEOgraf.ASCII");

		private void AddGeografMenuItem(BeforeShowMenuEventArgs e)
		{
			var item = CreateGeografMenuItem(e);
			AddMenuItem(e, item);
		}

		private DXMenuItem CreateGeografMenuItem(BeforeShowMenuEventArgs e) =>
			new DXMenuItem(geografPasteCaption, new EventHandler(PasteFromClipboard), Ressource.Icons16.GEOgraf_16)
			{
				BeginGroup = e.Menu.Items.Count > 0
			};

		private void AddMenuItem( BeforeShowMenuEventArgs e, DXMenuItem item ) => e.Menu.Items.Add(item);

		private void RemoveExistingGeografMenuItem(BeforeShowMenuEventArgs e)
		{
			var item = e.Menu.Items[geografPasteCaption];
			if (item is null)
				return;
			e.Menu.Items.Remove(item);
		}

		private void PasteFromClipboard(object? sender, EventArgs e) => ((FormDetail)textEdit.FindForm()!).ObjektController.OnEinfuegen();
	}
}
