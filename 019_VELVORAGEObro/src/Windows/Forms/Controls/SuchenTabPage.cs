/*
 * Provides a tab page for search forms that puts a single search button in a panel docked along
 * its bottom edge, and makes that button the form's default button once the user types. SuchButton
 * creates the button lazily, so callers can get and configure it before the page is created.
 * OnCreateControl then lays it out once, and ProcessKeyPreview uses the same instance.
 */
#region Namespaces
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms;

using VELVORA.GEObüro.ML;
#endregion
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public class SuchenTabPage : GBTabPage, VELVORA.Core.HelpInfo
	{
		/// <summary>
		/// Button zum Suchen
		/// </summary>
		private VELVORA.Core.Forms.Controls.GBButton suchen;

      /// <summary>
      /// Null means no help name was set, and HelpName then falls back to the page's Text.
      /// </summary>
      private string helpName = null;
      public string HelpName { get { return helpName == null ? this.Text : helpName; } set { helpName = value; } }

      #region Properties

      #region SuchButton
      /// <summary>
      /// Liefert den einzigen Button des <see cref="SuchenTabPage">TabPage</see>. Ist dieser noch nicht angelegt, so wird er erzeugt.
      /// </summary>
      /// <value>Der <see cref="VELVORA.Core.Forms.Controls.GBButton">Button</see> zum starten der Suche.</value>
      public VELVORA.Core.Forms.Controls.GBButton SuchButton
      {
         // Creates the button on first access and returns the same instance afterwards, so
         // OnCreateControl and ProcessKeyPreview share one button.
         get
         {
            if ( this.suchen == null )
            {
               this.suchen = new VELVORA.Core.Forms.Controls.GBButton();
            }
            return suchen;
         }
      }
      #endregion
      #endregion

      #region OnCreateControl
      /// <summary>
      /// Set on the first real creation so the button panel is added only once, even if
      /// OnCreateControl runs again.
      /// </summary>
      protected bool isCreateControl = false;
      protected override void OnCreateControl()
      {
         base.OnCreateControl();
         // Nothing is built while the Designer reports design mode, so the designer shows no
         // generated button panel.
         bool DesignMode = System.Windows.Forms.Designer.DesignMode;
         if ( DesignMode )
         {
            return;
         }
         if ( isCreateControl )
         {
            return;
         }
         isCreateControl = true;
         if ( this.suchen == null )
         {
            this.suchen = this.SuchButton;
         }
         // Layout stays suspended while the button is configured and is resumed without forcing a
         // layout pass.
         GBPanel panelButton = new GBPanel();
         panelButton.SuspendLayout();
         this.Controls.Add( panelButton );

      this.suchen.Anchor = ( ( System.Windows.Forms.AnchorStyles ) ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right ) ) );
         this.suchen.AutoShortCut = false;
         this.suchen.Dock = System.Windows.Forms.DockStyle.Right;
      this.suchen.Name = "suchen";
      this.suchen.Size = new System.Drawing.Size( 112, 24 );
      this.suchen.TabIndex = 1;
      this.suchen.Text = ml.ml_string( 1702, "S&uchen" );
      panelButton.Controls.Add( this.suchen );

      panelButton.Dock = System.Windows.Forms.DockStyle.Bottom;
      panelButton.Location = new System.Drawing.Point( 0, 474 );
      panelButton.Name = "panelSuchen";
      // The height fits the button plus the panel's top and bottom dock padding, and the button is
      // docked right inside it.
      panelButton.Size = new System.Drawing.Size( 772, this.suchen.Height + panelButton.DockPadding.Bottom + panelButton.DockPadding.Top );
      panelButton.TabIndex = 9;

         panelButton.ResumeLayout( false );

         if ( ! this.DesignMode )
         {
            this.suchen.Image = VELVORA.Ressource.Icons16.Search_16x16;
         }
      }
		#endregion

      #region ProcessKeyPreview
      private const int WM_KEYDOWN = 0x0100;
		protected override bool ProcessKeyPreview(ref Message m)
		{
			// Typing a letter or digit makes the search button the form's AcceptButton, so
			// pressing Enter afterwards starts the search. All messages, these included, are still
			// passed on to the base class.
			if( m.Msg == WM_KEYDOWN && char.IsLetterOrDigit((char)m.WParam) )
			{
				Form f = this.FindForm();
				if( f != null )
				{
					f.AcceptButton = this.SuchButton;
				}
			}
			return base.ProcessKeyPreview (ref m);
		}
      #endregion

   }
}
