/*
 * Builds a search form over the columns of a data table. Each column's row holds a
 * comparison-operator combo box, one or two input controls and, for address and order combos, a
 * checkbox to include sub-objects. fillControls adds an extended-search toggle and a header row,
 * then calls the base fillControls. Afterwards it sizes the header to the widest operator combo
 * recorded in controlBreite. Whenever an input loses focus, vorbelegen picks an operator from what
 * was entered, and the extended-search toggle pushes its state into the row panels.
 */
#region Using Directives

using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;

using VELVORA.GEObüro.ML;

#endregion

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
   public class Universalsuche : GBUniversal
   {
      /// <summary>
      /// Checkbox supplied by the caller. EinfacheSuche reads its Checked state, and each row panel
      /// built here receives it.
      /// </summary>
      private GBCheckBox einfacheSucheCheckbox;
      /// <summary>
      /// Widest operator combo width seen while building rows. It is reset in fillControls and used
      /// to size the header columns.
      /// </summary>
      private int controlBreite = 0;
      public bool EinfacheSuche
      {
         get
         {
            return true.Equals( einfacheSucheCheckbox.Checked );
         }
      }

      /// <summary>
      /// Header row holding the three column titles. It gets no simple-search checkbox.
      /// </summary>
      private GBPanel ueberschriftPanel = new SuchPanel( null );

      #region Custruction & Destruction

      public Universalsuche(string typ, bool selectable, GBCheckBox einfacheSucheCheckbox)
         : base( typ, selectable )
      {
         this.einfacheSucheCheckbox = einfacheSucheCheckbox;

         GBLabel label = new GBLabel();

         label.TextAlign = ContentAlignment.MiddleCenter;
         label.Text = ml.ml_string( 1699, "Kriterium" );
         ueberschriftPanel.Controls.Add( label );
         // Labels are placed left to right with 10 pixel gaps. These widths are provisional, and
         // fillControls replaces them once the rows are built.
         int controlRight = label.Right + 10;

         label = new GBLabel();
         label.TextAlign = ContentAlignment.MiddleCenter;
         label.Text = ml.ml_string( 994, "von" );
         label.Left = controlRight;
         controlRight = label.Right + 10;
         ueberschriftPanel.Controls.Add( label );

         label = new GBLabel();
         label.TextAlign = ContentAlignment.MiddleCenter;
         label.Text = ml.ml_string( 989, "bis" );
         label.Left = controlRight;
         controlRight = label.Right + 10;
         ueberschriftPanel.Controls.Add( label );
         ueberschriftPanel.Width = controlRight;
         ueberschriftPanel.Height = label.Height;
      }



      #endregion



      #region Methoden

      protected override void fillControls( System.Data.DataTable tab )
      {
         // Starting from 0 means only the combos created during this fill decide the header
         // widths.
         controlBreite = 0;
         GBCheckBox erweiterteSucheCheckbox = new GBCheckBox();
         erweiterteSucheCheckbox.Tag = string.Empty;
         erweiterteSucheCheckbox.Text = ml.ml_string( 2705, "erweiterte Suche" );
         erweiterteSucheCheckbox.Name = "erweitert";
         erweiterteSucheCheckbox.Checked = true;
         erweiterteSucheCheckbox.Width = 200;
         erweiterteSucheCheckbox.CheckedChanged += new EventHandler( erweitert_CheckedChanged );

         panel.Controls.Add( erweiterteSucheCheckbox );
         panel.Controls.Add( ueberschriftPanel );
         base.fillControls( tab );
         // Header titles line up with the row columns. For example, with a widest combo of 100 the
         // titles sit at 0, 110 and 220 and the header is 330 wide.
         ueberschriftPanel.Controls[0].Width = this.controlBreite;
         ueberschriftPanel.Controls[1].Left = this.controlBreite + 10;
         ueberschriftPanel.Controls[1].Width = this.controlBreite;
         ueberschriftPanel.Controls[2].Left = this.controlBreite * 2 + 20;
         ueberschriftPanel.Controls[2].Width = this.controlBreite;
         ueberschriftPanel.Width = this.controlBreite * 3 + 30;
         // The checkbox was checked before the handler was attached, so clearing it here raises
         // erweitert_CheckedChanged once, after the rows exist, and switches the row panels to
         // simple search.
         erweiterteSucheCheckbox.Checked = false;
      }

      protected override System.Windows.Forms.Control[] CreateColumnControl(DataColumn col)
      {
         // Columns whose name starts with #Dokument get no search row.
         if ( col.ColumnName.StartsWith( "#Dokument" ) )
         {
            return null;
         }

         Control[] controls = base.CreateColumnControl( col );

         if ( ( controls != null ) && ( controls.Length > 0 ) )
         {
            // das steht per Definition in den Subklassen fest
            Control firstControl = controls[1];
            // Stays null unless the column supports range comparisons, in which case it holds the
            // upper bound.
            Control secondControl = null;
            SuchPanel tabPanel = new SuchPanel( einfacheSucheCheckbox );
            tabPanel.TabIndex = firstControl.TabIndex;
            tabPanel.Height = firstControl.Height + 1;
            VergleichsOperatorCombobox combo = new VergleichsOperatorCombobox();
            // The order of adding matters: vorbelegen expects the combo at index 0, the input at
            // index 1 and any second input at index 2.
            tabPanel.Controls.Add( combo );
            tabPanel.Controls.Add( firstControl );
            ArrayList operatoren = new ArrayList();

            operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.NONE );
            operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.GLEICH );
            operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.UNGLEICH );
            operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.ISNOTNULL );
            operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.ISNULL );

            // Only non-string text boxes and date pickers get the ordering and range operators.
            // They also get a second input, built by a second base call and named with the suffix
            // BIS.
            if ( ( firstControl is GBTextBox && ( ( firstControl as GBTextBox ).Typ != "System.String" ) ) ||
               ( firstControl is GBDateTimePicker ) )
            {
               operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.KLEINER_ALS );
               operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.KLEINER_GLEICH );
               operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_ALS );
               operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_GLEICH );
               operatoren.Add( VergleichsOperatorCombobox.VergleichsOperator.BETWEEN );
               // zwei Controls anzeigen
               secondControl = base.CreateColumnControl( col )[1];
               secondControl.Name += "BIS";
            }

            combo.SetOperatoren( (VergleichsOperatorCombobox.VergleichsOperator[])
               operatoren.ToArray( typeof( VergleichsOperatorCombobox.VergleichsOperator ) ) );
            combo.EnumType = typeof( VergleichsOperatorCombobox.VergleichsOperator );
            combo.Name = "OP" + firstControl.Name;
            combo.Tag = string.Empty;
            combo.TabIndex = 0;

            // Inputs take the combo's width and sit 10 pixels to the right of the previous
            // control, so a row reads combo, input, then optional second input.
            firstControl.Width = combo.Width;
            firstControl.Left = combo.Right + 10;
            // Both inputs re-run vorbelegen when they lose focus, so the operator follows what was
            // typed.
            firstControl.LostFocus += new EventHandler( control2_LostFocus );
            firstControl.TabIndex = 1;

            if ( secondControl != null )
            {
               tabPanel.Controls.Add( secondControl );
               secondControl.Left = firstControl.Right + 10;
               secondControl.Width = combo.Width;
               secondControl.LostFocus += new EventHandler( control2_LostFocus );
               secondControl.TabIndex = 2;
            }

            if ( combo.Width > this.controlBreite )
            {
               this.controlBreite = combo.Width;
            }

            // The row width ends 10 pixels after the last input.
            tabPanel.Width = ( secondControl != null ? secondControl : firstControl ).Right + 10;

            // Combo inputs get three leading entries at indexes 0 to 2 (empty, none and any),
            // which vorbelegen maps to NONE, ISNULL and ISNOTNULL.
            if ( firstControl is GBComboBox )
            {
               ( firstControl as GBComboBox ).SetStartItems(
                  new BaseComboBox.ComboItem[]
                     {
                        new BaseComboBox.ComboItem( "", -3 ),
                        new BaseComboBox.ComboItem( ml.ml_string( 1701, "<kein>" ), -2 ),
                        new BaseComboBox.ComboItem( ml.ml_string( 2706, "<irgendein>" ), -1 )
                     } );
            }


            GBCheckBox haupt_nebenCheckbox;
            // Address and order combos get a sub-objects checkbox after the inputs, which widens
            // the row. When there is no second input it lands at index 2, and vorbelegen then
            // treats it as a second control of a different type.
            if ( ( firstControl is GBComboBoxAdresse ) || ( firstControl is GBComboBoxAuftrag ) )
            {
               haupt_nebenCheckbox = new GBCheckBox();

               haupt_nebenCheckbox.Text = ml.ml_string( 2707, "mit Unterobjekten" );
               haupt_nebenCheckbox.Name = "Unterobjekt_" + firstControl.Name;
               tabPanel.Name = "Panel_" + firstControl.Name;
               haupt_nebenCheckbox.Tag = string.Empty;
               haupt_nebenCheckbox.ThreeState = false;
               haupt_nebenCheckbox.TabIndex = 3;
               haupt_nebenCheckbox.Left = ( secondControl != null ? secondControl : firstControl ).Right + 10;
               haupt_nebenCheckbox.Width = combo.Width;
               tabPanel.Controls.Add( haupt_nebenCheckbox );
               tabPanel.Width = tabPanel.Width + haupt_nebenCheckbox.Width + 10;
            }

            // The caller gets the base class's first control unchanged and the whole row panel in
            // place of the bare input.
            controls = new Control[] { controls[0], tabPanel };
         }

         return controls;
      }

      /// <summary>
      /// Chooses the row's operator from the values in its inputs. The checks run in order: a
      /// combo's leading entry, a checkbox in simple mode, an empty first input, a missing or
      /// differently typed second control, and finally a pair of same-typed inputs.
      /// </summary>
      private void vorbelegen(Control changedControl)
      {
         SuchPanel tabPanel = changedControl.Parent as SuchPanel;
         Control firstControl = tabPanel.Controls[1];
         Control secondControl = ( tabPanel.Controls.Count == 2 ? null : tabPanel.Controls[2] );

         // Index 1 gives ISNULL, index 2 gives ISNOTNULL, and index 0 or no selection (-1) gives
         // NONE.
         if ( ( firstControl is GBComboBox ) && ( ( firstControl as GBComboBox ).SelectedIndex < 3 ) )
         {
            int selectedIndex = ( firstControl as GBComboBox ).SelectedIndex;
            object op = VergleichsOperatorCombobox.VergleichsOperator.NONE;

            if ( selectedIndex == 1 )
            {
               op = VergleichsOperatorCombobox.VergleichsOperator.ISNULL;
            }

            if ( selectedIndex == 2 )
            {
               op = VergleichsOperatorCombobox.VergleichsOperator.ISNOTNULL;
            }

            tabPanel.Combobox.SelectedValue = op;
         }
         else
            if ( ( firstControl is GBCheckBox ) && ( !tabPanel.ErweiterteSuche ) )
            {
               // In simple mode, a checked or unchecked box compares for equality, while an
               // indeterminate one drops the criterion.
               if ( ( firstControl as GBCheckBox ).CheckState != CheckState.Indeterminate )
               {
                  tabPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.GLEICH;
               }
               else
               {
                  tabPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.NONE;
               }
            }
            else
               if ( ( firstControl.Text == null ) || ( firstControl.Text.Length == 0 && ( ! ( firstControl is ColorButton ) ) ) )
               {
                  // An empty first input drops the criterion unless the second input holds a
                  // value. For example, an empty from field with a to value of 10 becomes
                  // KLEINER_GLEICH, meaning up to 10.
                  tabPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.NONE;

                  if ( secondControl != null && secondControl.Text != null && secondControl.Text.Length > 0 )
                  {
                     tabPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.KLEINER_GLEICH;
                     return;
                  }
               }
               else
                  if ( ( secondControl == null ) || ( firstControl.GetType() != secondControl.GetType() ) )
                  {
                     // es steht kein 2. Datepicker zur Verfügung
                     // es sei denn der operator wurde nicht geändert, dann gilt die wie die Vorbelegung.
                     if ( !VergleichsOperatorCombobox.VergleichsOperator.UNGLEICH.Equals( tabPanel.Combobox.SelectedValue ) )
                     {
                        // An UNGLEICH that is already selected is kept; any other operator becomes
                        // GLEICH.
                        tabPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.GLEICH;
                     }
                  }
                  else
                  {
                     // Two inputs of the same type form a range: a from value of 5 alone gives
                     // GRÖSSER_GLEICH, and 5 with a to value of 10 gives BETWEEN.
                     if ( ( secondControl.Text == null ) || ( secondControl.Text.Length == 0 ) )
                     {
                        tabPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.GRÖSSER_GLEICH;
                     }
                     else
                     {
                        tabPanel.Combobox.SelectedValue = VergleichsOperatorCombobox.VergleichsOperator.BETWEEN;
                     }
                  }
      }

      #endregion

      #region Event Handler

      private void control2_LostFocus(object sender, EventArgs e)
      {
         Control changedControl = sender as Control;

         // Senders that are not controls are ignored.
         if ( changedControl != null )
         {
            vorbelegen( changedControl );
         }
      }

      private void erweitert_CheckedChanged(object sender, EventArgs e)
      {
         GBCheckBox erweitert = sender as GBCheckBox;
         // Only a fully checked state counts as extended search.
         bool erweiterteSuche = erweitert.CheckState == CheckState.Checked;

         // Walks the children of this control's first child and hands the new state to each
         // SuchPanel among them, skipping other controls.
         foreach ( Control control in this.Controls[0].Controls )
         {
            SuchPanel suchControl = control as SuchPanel;
            if ( suchControl != null )
            {
               suchControl.ErweiterteSuche = erweiterteSuche;
            }
         }
      }
      #endregion
   }
}
