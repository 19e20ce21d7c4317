/*
 * Modal dialog that lets the user pick one of the given .udl files. GetUdlFile binds the list,
 * hides the splash screen while the dialog is open, and returns the chosen entry after storing it
 * through GEObüroRegistry. Closing without OK, or with nothing selected, throws SilentException. A
 * context menu on the list edits, copies or deletes the selected .udl file, opens its folder, or
 * reloads the list from the data directory. A click on the list confirms through the OK button.
 */
namespace VELVORA.GEObüro.Forms;

using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using Core.Exceptions;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.IO;

/// <summary>
/// Zusammenfassung für UdlSelectorForm.
/// </summary>
public class UdlSelectorForm : Form, IUdlFileSelectorView
{
    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private IContainer components;

    private ListBox listBox;
    private readonly Func<ISplashScreen> splashScreen;

    /// <summary>
    /// InitializeComponent runs first, so the size and text set by Init replace the designer
    /// defaults.
    /// </summary>
    public UdlSelectorForm(Func<ISplashScreen> splashScreen)
    {
        //
        // Erforderlich für die Windows Form-Designerunterstützung
        //
        InitializeComponent();
        Init();
        this.splashScreen = splashScreen;
    }

    /// <summary>
    /// Every entry except the separator shares Bearbeiten_Click, which dispatches on the item's
    /// Name, so these names must match the cases there.
    /// </summary>
    private ContextMenu CreateContextMenu()
    {
        MenuItem m1 = new("Bearbeiten", Bearbeiten_Click) { DefaultItem = true, Name = "Bearbeiten" };
        MenuItem m2 = new("Kopieren", Bearbeiten_Click) { Name = "Kopieren" };
        MenuItem m3 = new("Löschen", Bearbeiten_Click) { Name = "Löschen" };
        MenuItem m4 = new("-");
        MenuItem m5 = new("Verzeichnis öffnen", Bearbeiten_Click) { Name = "Verzeichnis öffnen" };
        MenuItem m6 = new("Aktualisieren", Bearbeiten_Click) { Name = "Aktualisieren" };

        return new(new[] { m1, m2, m3, m4, m5, m6 });
    }

    private ListBox CreateListBox()
    {
        // The list starts at the full client area, and Init later shortens it to leave room for
        // the button.
        ListBox l = new()
        {
            Bounds = ClientRectangle,
            Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom,
            IntegralHeight = false,
            ContextMenu = CreateContextMenu(),
        };
        // A click anywhere on the list confirms the dialog. MouseDown selects the item under the
        // pointer so that context-menu commands act on the right-clicked entry.
        l.Click += c_Click;
        l.MouseDown += c_MouseDown;
        // When the binding context changes, the list is set to the file name last stored in the
        // registry, which selects a matching entry through Text.
        l.BindingContextChanged += c_BindingContextChanged;
        return l;
    }

    private Button CreateButton()
    {
        Button button = new()
        {
            Text = "OK",
            DialogResult = DialogResult.OK,
        };
        // Centres the button using the outer Width and places it 10 pixels above the client
        // bottom. For example, with Width 500 and a 75-pixel button, the x position is 212.
        button.Location = new(
            (Width - button.Width) / 2,
            ClientSize.Height - button.Height - 10);
        // Anchored only to the bottom, the button keeps its relative horizontal position when the
        // form is resized.
        button.Anchor = AnchorStyles.Bottom;

        return button;
    }

    private void Init()
    {
        Size = new(500, 300);

        listBox = CreateListBox();
        Controls.Add(listBox);

        Button button = CreateButton();
        // The list ends 10 pixels above the button.
        listBox.Height = button.Top - 10;
        Controls.Add(button);
        AcceptButton = button;

        Text = $"{Application.ProductName} - Bitte Datenbank auswählen";

        // Resizes the form so that the client area ends 10 pixels below the button. The difference
        // between Height and ClientSize.Height adds the border and caption.
        Height = button.Bounds.Bottom + 10 + (Height - ClientSize.Height);
        StartPosition = FormStartPosition.CenterScreen;
    }

    public string GetUdlFile(string[] udlFiles)
    {
        listBox.DataSource = udlFiles;
        BringToFront();
        Activate();
        // ShowDialog blocks until the dialog is closed.
        ShowDialogForChoosingFileName();
        return GetChoosedFileName();
    }

    /// <remarks>
    /// SplashScreen.Geöffnet kann man noch nicht anwenden, da im Konstruktor von
    /// mindestens einem Form SplashScreen.Open aufgerufen wird
    /// </remarks>
    private void ShowDialogForChoosingFileName()
    {
        // The splash screen is hidden only while the dialog is shown and is restored afterwards.
        // Both the factory and its result may be null.
        ISplashScreen? s = splashScreen?.Invoke();
        s?.Hide();
        ShowDialog();
        s?.Show();
    }

    private string GetChoosedFileName()
    {
        // Any result other than OK, such as closing the window, aborts through SilentException.
        if (DialogResult != DialogResult.OK)
        {
            throw new SilentException();
        }

        if (listBox.SelectedItem == null)
        {
            throw new SilentException();
        }

        var r = listBox.SelectedItem.ToString()!;
        // The chosen name is stored in the registry, and c_BindingContextChanged reads it to
        // preselect that entry next time.
        GEObüroRegistry.SetGEObüroUdlFileName(r);

        return r;
    }

    private void c_MouseDown(object? sender, MouseEventArgs e)
    {
        var l = sender as ListBox;
        Debug.Assert(l != null);
        // Below the last item IndexFromPoint returns no match, which clears the selection. The
        // menu commands then do nothing because SelectedItem is null.
        l.SelectedIndex = l.IndexFromPoint(e.X, e.Y);
    }

    private void c_BindingContextChanged(object? sender, EventArgs e)
    {
        var l = sender as ListBox;
        Debug.Assert(l != null);
        l.Text = GEObüroRegistry.GetGEObüroUdlFileName();
    }

    private void RefreshListe(ListBox l)
    {
        // Refreshing lists .udl files from the data directory, not the array originally passed in.
        // Setting DataSource to null first forces the list to rebind.
        var fileNames = Directory.GetFiles(DataDirectory.GetDataPath(), "*.udl");
        l.DataSource = null;
        l.DataSource = fileNames;
    }

    private void c_Click(object? sender, EventArgs e)
    {
        var l = (Control?)sender;
        Debug.Assert(l != null);
        var f = l.FindForm()!;
        // Confirms through AcceptButton even when no item is selected. In that case
        // GetChoosedFileName throws SilentException.
        f.AcceptButton.PerformClick();
    }

    private void Bearbeiten_Click(object? o, EventArgs e)
    {
        var d = o as MenuItem;
        if (d != null)
        {
            // The ListBox is reached through the menu's SourceControl, meaning the control the
            // menu was opened on.
            var l = (ListBox)((ContextMenu)d.Parent).SourceControl;
            var i = l.SelectedItem;
            if (i != null && (i.ToString()?.Length ?? 0) > 0)
            {
                // dr starts as Cancel, so only "Bearbeiten" and a confirmed copy reach the
                // Process.Start below.
                var dr = DialogResult.Cancel;
                var n = i.ToString()!;
                switch (d.Name)
                {
                    case "Aktualisieren":
                        RefreshListe(l);
                        break;
                    case "Verzeichnis öffnen":
                        // Opens the folder by removing the file name from the full path.
                        Process.Start(n.Replace(Path.GetFileName(n), ""));
                        break;
                    case "Löschen":
                        // The file is deleted right away, then the list is reloaded.
                        File.Delete(n);
                        RefreshListe(l);
                        break;
                    case "Kopieren": // kopieren
                        var f = new InputForm { Text = "Neuer Name" };
                        dr = f.ShowDialog(this);
                        if (dr != DialogResult.OK)
                        {
                            break;
                        }

                        // The copy always goes to the data directory, and ".udl" is added unless
                        // the name already ends with it, ignoring case. For example, "Test"
                        // becomes Test.udl in the data directory.
                        n = Path.Combine(DataDirectory.GetDataPath(), f.InputText);
                        if (!n.ToLower().EndsWith(".udl"))
                        {
                            n += ".udl";
                        }

                        // File.Copy without overwrite throws if the target file already exists.
                        File.Copy(i.ToString()!, n);
                        RefreshListe(l);
                        // i now holds the new path, so the copy is the one selected and started
                        // below.
                        i = n;
                        break;
                    case "Bearbeiten":
                        dr = DialogResult.OK;
                        break;
                }

                if (dr == DialogResult.OK)
                {
                    l.SelectedItem = i;
                    // Starts the selected file path through Process.Start.
                    Process.Start(i.ToString()!);
                }
            }
        }
    }

    /// <summary>
    /// Die verwendeten Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        // Disposes the designer container before the base form releases its own resources.
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Vom Windows Form-Designer generierter Code
    /// <summary>
    /// Erforderliche Methode für die Designerunterstützung.
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Text = "UdlSelectorForm";
    }
    #endregion
}
