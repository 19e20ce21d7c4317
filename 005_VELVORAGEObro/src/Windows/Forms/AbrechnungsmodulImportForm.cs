/*
 * Lets the user gather billing module XML files in a list box, opening the file dialog as soon as
 * the form is shown and again from the add button, then passes the paths to the manager's Import
 * on OK. Init must supply the manager and the user communicator before OK is pressed, since the OK
 * handler uses both.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
  using System;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using VELVORA.Core.Contracts;
  using VELVORA.Core.Forms;
  using VELVORA.GEObüro.Abrechnungsmodule.Base;

  /// <summary>
  /// Collects the exported billing module files (XML) to import and hands them to the
  /// AbrechnungsmodulManager when the import is confirmed.
  /// </summary>
  internal class AbrechnungsmodulImportForm : OkCancelFormOld
  {
    private readonly ListBox listBoxDateien;
    private readonly Button buttonHinzufügen;
    private AbrechnungsmodulManager manager;
    private Lazy<IUserCommunicator> userCommunicator;

    public AbrechnungsmodulImportForm()
    {
      Text = "Abrechnungsmodul importieren";
      StartPosition = FormStartPosition.CenterParent;
      ClientSize = new Size(520, 300);
      buttonOk.Text = "Importieren";

      buttonHinzufügen = new Button
      {
        Text = "Hinzufügen...",
        Width = 110,
        Location = new Point(8, buttonOk.Top),
        Anchor = AnchorStyles.Bottom | AnchorStyles.Left
      };
      buttonHinzufügen.Click += (sender, e) => DateienHinzufügen();
      Controls.Add(buttonHinzufügen);

      // Fills the client area from the top down to 8 pixels above the OK button, here 504 pixels
      // wide, and grows with the form through its four anchors.
      listBoxDateien = new ListBox
      {
        Location = new Point(8, 8),
        Size = new Size(ClientSize.Width - 16, buttonOk.Top - 16),
        Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
        IntegralHeight = false,
        HorizontalScrollbar = true
      };
      Controls.Add(listBoxDateien);

      buttonOk.Click += ButtonOk_Click;
      Shown += (sender, e) => DateienHinzufügen();
    }

    public void Init(AbrechnungsmodulManager manager, Lazy<IUserCommunicator> userCommunicator)
    {
      this.manager = manager;
      this.userCommunicator = userCommunicator;
    }

    private void DateienHinzufügen()
    {
      using (var dialog = new OpenFileDialog { Filter = "Abrechnungsmodule (*.xml)|*.xml|Alle Dateien (*.*)|*.*", Multiselect = true })
      {
        if (dialog.ShowDialog(this) != DialogResult.OK)
          return;

        // Paths already listed are skipped by exact string comparison, so choosing the same file
        // twice adds it once. A cancelled dialog adds nothing.
        foreach (var datei in dialog.FileNames.Where(d => !listBoxDateien.Items.Contains(d)))
          listBoxDateien.Items.Add(datei);
      }
    }

    /// <summary>
    /// Without a chosen file the dialog stays open.
    /// </summary>
    private void ButtonOk_Click(object sender, EventArgs e)
    {
      if (listBoxDateien.Items.Count == 0)
      {
        userCommunicator.Value.Info(Text, "Bitte wählen Sie mindestens eine Datei aus.");
        DialogResult = DialogResult.None;
        return;
      }

      // Every item is a string path added above, so the cast holds; ToList copies the paths into a
      // new list before the import.
      manager.Import(listBoxDateien.Items.Cast<string>().ToList());
    }
  }
}
