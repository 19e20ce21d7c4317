/*
 * A base form for the application's windows. Both constructors run the GBForm constructor first
 * and then register the same seven named image strips with ImageListManager, so every instance of
 * this form or a subclass goes through that registration.
 */
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms
{
   /// <summary>
   /// Klasse für Forms, welche ein eigenes Icon haben wollen
   /// </summary>
   public class GEObüroIconForm : GBForm
   {
      #region Konstruktoren
      public GEObüroIconForm()
         : base()
      {
         init();
      }

      public GEObüroIconForm(string name)
         : base(name)
      {
         this.init();
      }
      #endregion Konstruktoren

      #region Methoden
      #region init()
      /// <summary>
      /// Called from both constructors after the base constructor has run, so the strips are
      /// registered once for each form instance that is created.
      /// </summary>
      private void init()
      {
         ImageListManager.AddStrip("GEObüroMain");
         ImageListManager.AddStrip("GBAuftrag");
         ImageListManager.AddStrip("GBAdresse");
         ImageListManager.AddStrip("GBTagebuch");
         ImageListManager.AddStrip("Abrechnungsmodule");
         ImageListManager.AddStrip("GBEingangsrechnung");
         ImageListManager.AddStrip("Terminkalender");
      }

      #endregion init()

      #region InitializeComponent()

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources =
             new System.ComponentModel.ComponentResourceManager(typeof(GEObüroIconForm));
         this.SuspendLayout();
         // 
         // GEObüroIconForm
         // 
         resources.ApplyResources(this, "$this");
         this.Name = "GEObüroIconForm";
         this.ResumeLayout(false);

      }

      #endregion InitializeComponent()
      #endregion Methoden
   }
}
