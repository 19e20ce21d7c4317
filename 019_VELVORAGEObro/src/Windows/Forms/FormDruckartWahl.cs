/*
 * A modal dialog with three radio buttons for picking a print type. Pressing the Auswahl button
 * stores the type for the first checked option and closes the dialog. The caller then reads the
 * stored type through DruckartTyp. If the dialog is closed some other way, or no option is
 * checked, the value stays at Keine, which the constructor sets.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;
using static VELVORA.GEObüro.ML.ml;


namespace VELVORA.GEObüro.Windows.Forms
{
      public class FormDruckartWahl : VELVORA.Core.Forms.ModalForm
      {
            #region Designer Erstelltes Datenfeld
            private VELVORA.Core.Forms.Controls.GBButton Auswahl;
            /// <summary>
            /// Holds the chosen type. It starts at Keine and only Auswahl_Click changes it.
            /// </summary>
            private GBDruckart.DruckartTypen _typ;
            private VELVORA.Core.Forms.Controls.GBRadioButton radioBasis;
            private VELVORA.Core.Forms.Controls.GBRadioButton radioComputer;
            private VELVORA.Core.Forms.Controls.GBRadioButton radioBenutzer;
            /// <summary>
            /// Erforderliche Designervariable.
            /// </summary>
            private Container components = null;
            #endregion

            public FormDruckartWahl()
            {
                  InitializeComponent();
                  // Starting at Keine lets a caller tell "nothing chosen" apart from a real
                  // choice, even if the dialog is closed without pressing Auswahl.
                  _typ = GBDruckart.DruckartTypen.Keine;
            }

            #region Vom Windows Form Designer generierter Code


            /// <summary>
            /// Die bei der Verwendung der Klasse benötigten Ressourcen freigeben.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                  if (disposing)
                  {
                        if (components != null)
                        {
                              components.Dispose();
                        }
                  }
                  base.Dispose(disposing);
            }

            /// <summary>
            /// Erforderliche Methode für die Designerunterstützung.
            /// Der Inhalt der Methode darf nicht mit den Mitteln des Codeeditors
            /// geändert werden.
            /// </summary>
            private void InitializeComponent()
            {
                  System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDruckartWahl));
                  radioBasis = new VELVORA.Core.Forms.Controls.GBRadioButton();
                  radioComputer = new VELVORA.Core.Forms.Controls.GBRadioButton();
                  radioBenutzer = new VELVORA.Core.Forms.Controls.GBRadioButton();
                  Auswahl = new VELVORA.Core.Forms.Controls.GBButton();
                  ((System.ComponentModel.ISupportInitialize)(radioBasis.Properties)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(radioComputer.Properties)).BeginInit();
                  ((System.ComponentModel.ISupportInitialize)(radioBenutzer.Properties)).BeginInit();
                  SuspendLayout();
                  // 
                  // radioBasis
                  // 
                  resources.ApplyResources(radioBasis, "radioBasis");
                  radioBasis.Name = "radioBasis";
                  radioBasis.Properties.Caption = resources.GetString("radioBasis.Properties.Caption");
                  // 
                  // radioComputer
                  // 
                  resources.ApplyResources(radioComputer, "radioComputer");
                  radioComputer.Name = "radioComputer";
                  radioComputer.Properties.Caption = resources.GetString("radioComputer.Properties.Caption");
                  // 
                  // radioBenutzer
                  // 
                  resources.ApplyResources(radioBenutzer, "radioBenutzer");
                  radioBenutzer.Name = "radioBenutzer";
                  radioBenutzer.Properties.Caption = resources.GetString("radioBenutzer.Properties.Caption");
                  // 
                  // Auswahl
                  // 
                  resources.ApplyResources(Auswahl, "Auswahl");
                  Auswahl.Name = "Auswahl";
                  Auswahl.UseVisualStyleBackColor = false;
                  Auswahl.Click += new System.EventHandler(Auswahl_Click);
                  // 
                  // FormDruckartWahl
                  // 
                  resources.ApplyResources(this, "$this");
                  Controls.Add(Auswahl);
                  Controls.Add(radioBenutzer);
                  Controls.Add(radioComputer);
                  Controls.Add(radioBasis);
                  FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                  Name = "FormDruckartWahl";
                  ((System.ComponentModel.ISupportInitialize)(radioBasis.Properties)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(radioComputer.Properties)).EndInit();
                  ((System.ComponentModel.ISupportInitialize)(radioBenutzer.Properties)).EndInit();
                  ResumeLayout(false);
                  PerformLayout();
            }
            #endregion

            #region Eigenschaften
            /// <summary>
            /// This property is read-only and is only meaningful after the dialog has closed, once
            /// Auswahl_Click has had a chance to run.
            /// </summary>
            public GBDruckart.DruckartTypen DruckartTyp
            {
                  get { return _typ; }
            }
            #endregion
            /// <summary>
            /// The radio buttons are checked in the order Basis, Computer, Benutzer, and the first
            /// one checked decides the value. If none is checked, _typ keeps its previous value.
            /// </summary>
            private void Auswahl_Click(object sender, System.EventArgs e)
            {
                  // je nach gewählter Druckart das Feld setzen, sodass der Aufrufer die gewünschte Druckart abfragen kann
                  if (radioBasis.Checked)
                        _typ = GBDruckart.DruckartTypen.Basis;
                  else if (radioComputer.Checked)
                        _typ = GBDruckart.DruckartTypen.Computer;
                  else if (radioBenutzer.Checked)
                        _typ = GBDruckart.DruckartTypen.Benutzer;
                  
                  // The dialog closes even when no option was checked. In that case the caller
                  // gets the unchanged value, normally Keine.
                  Close();
            }
      }
}
