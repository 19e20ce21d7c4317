/*
 * Turns a lookup editor into a picker for saved dialog configurations kept in the
 * GBAdressKonfiguration table. Leaving the editor loads the XML stored for the selected ID,
 * deserializes it and applies it to the parent dialog. When saving is allowed, a glyph button, a
 * menu entry or typing an unknown name serializes the parent's current state. That state includes
 * the last bound control the user left. Any row with the same name is replaced, the list is
 * reloaded and the new ID is selected. When deleting is allowed, a button and a menu entry remove
 * the row named by the editor text after confirmation.
 */
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Xml;
using MultiLang;
using NLog;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Forms.Initializer
{
    public class AdressVorlageInitializer
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private readonly IUserCommunicator communicator;
        private readonly IDbConnector connector;
        private Action confirmDelete;
        private LookUpEditBase lookUpEditVorlage;
        private readonly IKonfigurierbarerDialog parent;
        private readonly DefaultRepositoryItemAdapter repositoryAdapter;
        private string textVorlagenAuswahl;
        private Control lastControl;

        public AdressVorlageInitializer(IUserCommunicator communicator,
                                        EditorWrapperControl editorWrapperControlVorlage,
                                        IDbConnector connector,
                                        IKonfigurierbarerDialog parent,
                                        DefaultRepositoryItemAdapter repositoryAdapter,
                                        bool speichernErlaubt,
                                        bool löschenErlaubt)
        {
            this.repositoryAdapter = repositoryAdapter;
            this.parent = parent;
            this.connector = connector;
            this.communicator = communicator;
            // Throws if the wrapped editor is not a LookUpEditBase.
            lookUpEditVorlage = (LookUpEditBase)editorWrapperControlVorlage.Edit;
            // Standard style lets the user type a name that is not in the list. Such a name
            // reaches GBAdresse_ProcessNewValue when saving is allowed.
            lookUpEditVorlage.Properties.TextEditStyle = TextEditStyles.Standard;
            lookUpEditVorlage.Leave += cboVorlage_Leave;
            lookUpEditVorlage.VisibleChanged += lookUpEditVorlage_VisibleChanged;
            // The typed text is recorded before autocompletion changes the display; GetText
            // prefers it when the two differ.
            lookUpEditVorlage.KeyUp += (_, __) => { textVorlagenAuswahl = lookUpEditVorlage.Text; };
            var contextMenuLookupEdit = new ContextMenu();
            lookUpEditVorlage.ContextMenu = contextMenuLookupEdit;

            if (speichernErlaubt)
            {
                CreateVorlagenButtonSpeichern();
                contextMenuLookupEdit.MenuItems.Add(ml.ml_string(4438, "Konfiguration speichern"), (_, __) => { SaveSelectedVorlage(); });
                lookUpEditVorlage.ProcessNewValue += GBAdresse_ProcessNewValue;
            }

            // A single confirmation, defaulting to yes, is shared by the delete button and the
            // menu entry.
            confirmDelete = () =>
            {
                if (communicator.Question(ml.ml_string(4439, "Konfiguration löschen"), ml.ml_string(12310, "Wirklich löschen ?"), defaultYes: true))
                {
                    DeleteSelectedVorlage();
                }
            };

            if (löschenErlaubt)
            {
                CreateVorlagenButtonsLöschen();
                contextMenuLookupEdit.MenuItems.Add(ml.ml_string(4439, "Konfiguration löschen"), (_, __) => { confirmDelete(); });
            }
        }

        private void lookUpEditVorlage_VisibleChanged(object sender, EventArgs e)
        {
            // Runs once, on the first visibility change. It hooks Leave on every control bound
            // through the parent's binding manager at that moment, so lastControl names the last
            // bound control left. Bindings added later are not tracked.
            lookUpEditVorlage.VisibleChanged -= lookUpEditVorlage_VisibleChanged;
            foreach (Binding binding in parent.Bm.Bindings)
                binding.Control.Leave += Control_Leave;
        }

        private void Control_Leave(object sender, EventArgs e)
        {
            lastControl = sender as Control;
        }

        private void CreateVorlagenButtonSpeichern()
        {
            var saveButton = new EditorButton(ButtonPredefines.Glyph);
            saveButton.ToolTip = ml.ml_string(4440, "Speichern der Konfiguration");
            int saveButtonIndex = lookUpEditVorlage.Properties.Buttons.Add(saveButton);
            new RepositoryItemButtonActionInitializer(lookUpEditVorlage.Properties, saveButtonIndex, edit => { SaveSelectedVorlage(); });
        }

        private void CreateVorlagenButtonsLöschen()
        {
            var deleteButton = new EditorButton(ButtonPredefines.Delete);
            deleteButton.ToolTip = ml.ml_string(4441, "Löschen der ausgewählten Konfiguration");
            // The index returned by Add ties the delete action to this button.
            int deleteButtonIndex = lookUpEditVorlage.Properties.Buttons.Add(deleteButton);
            new RepositoryItemButtonActionInitializer(lookUpEditVorlage.Properties, deleteButtonIndex, edit => { confirmDelete(); });
        }

        private void cboVorlage_Leave(object sender, EventArgs e)
        {
            ConfigureDialog();
        }

        private void ConfigureDialog()
        {
            // Only a boxed int selects a configuration; null or any other type leaves the dialog
            // unchanged.
            var value = lookUpEditVorlage.EditValue as int?;
            if (value.HasValue)
            {
                string sql = "SELECT konfiguration FROM GBAdressKonfiguration WHERE ID=" + value.Value;
                string xml = connector.ExecuteScalar<string>(sql);
                // A missing or empty stored configuration leaves the dialog as it is.
                if (!string.IsNullOrEmpty(xml))
                {
                    var serializer = Serializer.CreateXmlSerializer<DialogKonfiguration>();
                    var reader = new System.Xml.XmlTextReader(xml, System.Xml.XmlNodeType.Document, null);
                    // DTDs are rejected and no external resources are resolved while reading the
                    // stored XML.
                    reader.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    var konfiguration = (DialogKonfiguration)serializer.Deserialize(reader);
                    konfiguration.ApplySettingsTo(parent);
                }
            }
        }

        private void GBAdresse_ProcessNewValue(object sender, ProcessNewValueEventArgs e)
        {
            string text = lookUpEditVorlage.Text;
            // The text is captured now, and the save runs after the editor finishes handling this
            // event. Marking the event handled keeps the editor from processing the value itself.
            lookUpEditVorlage.BeginInvoke(new Action(() => { SaveNewVorlage(text); }));
            e.Handled = true;
        }

        private void SaveNewVorlage(string text)
        {
            if (!string.IsNullOrEmpty(text) && communicator.Question(ml.ml_string(4442, "Vorlage speichern"),
                string.Format(ml.ml_string(4443, "Soll die Vorlage '{0}' gespeichert werden?"), text), defaultYes: true))
            {
                SaveVorlage(text);
            }
        }

        private bool IsNewText()
        {
            // Example: the user types "Mus" and the editor shows "Muster". The display starts with
            // the typed text, so "Muster" is used. If "Neu" was typed while "Muster" is shown,
            // "Neu" is used instead.
            return !string.IsNullOrEmpty(textVorlagenAuswahl) && !lookUpEditVorlage.Text.StartsWith(textVorlagenAuswahl);
        }

        private string GetText()
        {
            if (IsNewText())
            {
                return textVorlagenAuswahl;
            }
            return lookUpEditVorlage.Text;
        }

        private void ResetText()
        {
            textVorlagenAuswahl = null;
        }

        private void SaveSelectedVorlage()
        {
            string text = GetText();
            if (!string.IsNullOrEmpty(text))
            {
                SaveVorlage(text);
            }
        }

        private void SaveVorlage(string text)
        {
            if (lookUpEditVorlage.IsPopupOpen)
            {
                lookUpEditVorlage.ClosePopup();
            }

            var konfiguration = new DialogKonfiguration(parent, lastControl);
            var ms = new MemoryStream();
            var serializer = Serializer.CreateXmlSerializer<DialogKonfiguration>();
            serializer.Serialize(ms, konfiguration);
            // The stream is rewound so the StreamReader below reads the XML that was just written.
            ms.Position = 0;
            string deleteScript = "delete GBAdresskonfiguration where name=?;";
            string insertScript = "insert into GBAdresskonfiguration (Name, Konfiguration) values (?,?); select coalesce(Scope_Identity(),@@IDENTITY);";
            var cmd = connector.CreateCommand(deleteScript + insertScript);
            cmd.Parameters.Add(connector.CreateParameter(text));
            cmd.Parameters.Add(connector.CreateParameter(text));
            cmd.Parameters.Add(connector.CreateParameter(new StreamReader(ms).ReadToEnd()));
            int index = Convert.ToInt32(cmd.ExecuteScalar());
            ReloadVorlagen();
            lookUpEditVorlage.EditValue = index;
            ResetText();
        }

        private void ReloadVorlagen()
        {
            repositoryAdapter.ReloadEditor(lookUpEditVorlage.Properties);
        }

        private void DeleteSelectedVorlage()
        {
            // Deletion is keyed by the displayed name, not by EditValue. Empty text deletes
            // nothing, and afterwards the selection is cleared.
            lookUpEditVorlage.ClosePopup();

            string text = lookUpEditVorlage.Text;
            if (!string.IsNullOrEmpty(text))
            {
                var cmd = connector.CreateCommand("delete GBAdresskonfiguration where name=?");
                cmd.Parameters.Add(connector.CreateParameter(text));
                cmd.ExecuteNonQuery();
                ReloadVorlagen();
                ResetText();
                lookUpEditVorlage.EditValue = null;
            }
        }
    }
}
