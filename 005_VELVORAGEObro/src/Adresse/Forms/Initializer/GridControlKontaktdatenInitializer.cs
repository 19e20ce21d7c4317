/*
 * Sets up the contact-data grid of an address. The constructor adds five image buttons to the
 * grid's repository items and registers a column policy and an executor with the column
 * initializer. It also hooks mouse handlers, per-cell editor selection, drag and drop and deletion
 * by key, and pins the layout version. A "Typ" cell shows the button whose repository index equals
 * the row's Typ value. Right-clicking that cell opens the popup menu, and left-clicking it runs
 * the view model's StartKommunikationCommand for the row.
 */
using Autofac;
using DevExpress.Utils;
using DevExpress.Utils.DragDrop;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Adresse.Kontaktdaten;
using VELVORA.GEObüro.Behaviors;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Forms.Initializer
{
   public class GridControlKontaktdatenInitializer
   {
      private const string typFieldName = "Typ";
      private const int defaultImageIndex = -1;
      /// <summary>
      /// Layouts saved under any other version are refused when loaded, so changing this value
      /// makes previously saved layouts of this grid be ignored.
      /// </summary>
      private const string layoutVersion = "2";
      private readonly GridControl gridControl;
      private readonly GridView gridView;
      private readonly PopupMenu popupMenu;
      private readonly KontaktdatenViewModel viewModel;

      public GridControlKontaktdatenInitializer(GridView gridView, GridControl gridControl, PopupMenu popupMenu, DragDropEvents dragDropEvents, KontaktdatenViewModel viewModel, AutoGridColumnInitializer columnInitializer)
      {
         this.gridControl = gridControl;
         this.gridView = gridView;
         this.popupMenu = popupMenu;
         this.viewModel = viewModel;

         // The buttons are added first, so their repository indexes exist before any editor or
         // click handler reads them.
         SetTypButtonsForGrid();
         SetPolicyToGrid(columnInitializer);
         SetExecutorForKontaktdaten(columnInitializer);
         SetShowPopUpMenuOnRightClick();
         SetRepositoryItemForTypButtonsInPopUpMenu();
         SetStartKommunikationOnTypButtonClick();
         new GridControlDragDropBehavior(dragDropEvents, gridView, gridControl);
         InitDeleteByKey();
         InitLayoutVersion();
      }

      private void InitLayoutVersion()
      {
         gridView.OptionsLayout.LayoutVersion = layoutVersion;
         gridView.BeforeLoadLayout += GridView_BeforeLoadLayout_AllowCurrentVersionOnly;
      }

      private void GridView_BeforeLoadLayout_AllowCurrentVersionOnly(object sender, LayoutAllowEventArgs e)
      {
         // A saved layout is applied only if it was stored with the current version; otherwise
         // loading is skipped.
         e.Allow = e.PreviousVersion == layoutVersion;
      }

      private void SetShowPopUpMenuOnRightClick()
      {
         // Removing the handler before adding it keeps a single subscription even if this method
         // runs more than once.
         gridControl.MouseDown -= new MouseEventHandler(GridControl_MouseDown_ShowPopUpMenu);
         gridControl.MouseDown += new MouseEventHandler(GridControl_MouseDown_ShowPopUpMenu);
      }

      private void SetStartKommunikationOnTypButtonClick()
      {
         gridControl.MouseDown -= new MouseEventHandler(GridControl_MouseDown_StartKommunikation);
         gridControl.MouseDown += new MouseEventHandler(GridControl_MouseDown_StartKommunikation);
      }

      private void SetRepositoryItemForTypButtonsInPopUpMenu()
      {
         // Raised for each cell as the grid needs its editor, so the Typ button follows each row's
         // current value.
         gridView.CustomRowCellEdit += new CustomRowCellEditEventHandler(GridView_CustomRowCellEdit_SetTypButton);
      }

      private void InitDeleteByKey()
      {
         new GridControlDeleteRowsByKeyInitializer(gridControl, gridView, null);
      }

      private void GridView_CustomRowCellEdit_SetTypButton(object sender, CustomRowCellEditEventArgs e)
      {
         // Only cells of the "Typ" column get a per-row editor; other columns keep the editor the
         // grid assigns them.
         if (e.Column.FieldName != typFieldName)
         {
            return;
         }
         ChangeTypRepositoryItem(sender, e);
      }

      private bool ChangeTypRepositoryItem(object sender, CustomRowCellEditEventArgs e)
      {
         GridView view = sender as GridView;
         var rowValue = view.GetRowCellValue(e.RowHandle, typFieldName);
         var typ = GetImageIndexByTyp(rowValue);
         if (typ != defaultImageIndex)
         {
            SetRepositoryItem(e, typ);
         }
         return true;
      }

      private int GetImageIndexByTyp(object typObj)
      {
         // Any value that is not a boxed int, such as DBNull, maps to -1, which leaves the cell's
         // default editor in place.
         return (typObj as int?) ?? defaultImageIndex;
      }

      private void SetRepositoryItem(CustomRowCellEditEventArgs e, int typ)
      {
         // The Typ value is used directly as an index into RepositoryItems, so the result depends
         // on the order set in SetTypButtonsForGrid.
         e.RepositoryItem = gridControl.RepositoryItems[typ];
      }

      private void SetTypButtonsForGrid()
      {
         var kommunikationsArtBaseTelefon = CreateTelefonButton();
         var kommunikationsArtBaseHandy = CreateHandyButton();
         var kommunikationsArtBaseFax = CreateFaxButton();
         var kommunikationsArtBaseEmail = CreateEmailButton();
         var kommunikationsArtBaseWeb = GetWebButton();
         // This order fixes which Typ value selects which button: Telefon, Handy, Fax, Email and
         // Web follow one another, so a Typ one higher than Telefon's shows the Handy button.
         gridControl.RepositoryItems.AddRange(new RepositoryItem[]
         {
            kommunikationsArtBaseTelefon.repositoryItemButtonEdit,
            kommunikationsArtBaseHandy.repositoryItemButtonEdit,
            kommunikationsArtBaseFax.repositoryItemButtonEdit,
            kommunikationsArtBaseEmail.repositoryItemButtonEdit,
            kommunikationsArtBaseWeb.repositoryItemButtonEdit
         });
      }

      private KontaktdatenEditBase GetWebButton()
      {
         return CreateEditButton("repositoryItemButtonEditWeb", Ressource.Icons16.Internet_Link_16x16);
      }

      private KontaktdatenEditBase CreateEmailButton()
      {
         return CreateEditButton("repositoryItemButtonEditEmail", Ressource.Icons16.e_mail_16x16);
      }

      private KontaktdatenEditBase CreateFaxButton()
      {
         return CreateEditButton("repositoryItemButtonEditFax", Ressource.Icons16.Fax_blue_16x16);
      }

      private KontaktdatenEditBase CreateHandyButton()
      {
         return CreateEditButton("repositoryItemButtonEditHandy", Ressource.Icons16.Mobile_Phone_16x16);
      }

      private KontaktdatenEditBase CreateTelefonButton()
      {
         return CreateEditButton("repositoryItemButtonEditTelefon", Ressource.Icons16.Telephone_blue_16x16);
      }

      private KontaktdatenEditBase CreateEditButton(string name, Image image)
      {
         KontaktdatenEditBase repositoryItemButtonEditTelefon = new KontaktdatenEditBase(name);
         repositoryItemButtonEditTelefon.SetImage(image);
         return repositoryItemButtonEditTelefon;
      }

      private void SetExecutorForKontaktdaten(AutoGridColumnInitializer columnInitializer)
      {
         // Registers KontaktdatenExecutor as the IExecutor in the column manager's Autofac
         // container builder.
         columnInitializer.AutoGridColumnManager.ContainerBuilder.RegisterType<KontaktdatenExecutor>().As<Core.Contracts.IExecutor>();
      }

      private void SetPolicyToGrid(AutoGridColumnInitializer columnInitializer)
      {
         var policy = new KontaktdatenPolicy();
         columnInitializer.AutoGridColumnManager.SetPolicy(gridView, policy);
      }

      private void GridControl_MouseDown_ShowPopUpMenu(object sender, MouseEventArgs e)
      {
         if (e.Button != MouseButtons.Right)
         {
            return;
         }
         var hitInfo = GetHitInfofromMouseLocation(e);
         // InRowCell is tested first, so Column is only read for hits on a cell.
         if (hitInfo.InRowCell && hitInfo.Column.FieldName == typFieldName)
         {
            ShowPopupMenu(e.Location);
         }
      }

      private void GridControl_MouseDown_StartKommunikation(object sender, MouseEventArgs e)
      {
         if (e.Button != MouseButtons.Left)
         {
            return;
         }
         var hitInfo = GetHitInfofromMouseLocation(e);
         if (hitInfo.InRowCell && hitInfo.Column.FieldName == typFieldName)
         {
            StartKommunikation(hitInfo.RowHandle);
         }
      }

      private GridHitInfo GetHitInfofromMouseLocation(MouseEventArgs e)
      {
         return gridView.CalcHitInfo(e.Location);
      }

      private void ShowPopupMenu(Point point)
      {
         // The mouse position is relative to the grid, so it is converted to screen coordinates
         // for the popup.
         var pointOnScreen = gridControl.PointToScreen(point);
         Action action = () =>
         {
            popupMenu.ShowPopup(pointOnScreen);
         };
         // BeginInvoke shows the menu after the current MouseDown handling has finished, rather
         // than inside it.
         gridControl.BeginInvoke(action);
      }

      private void StartKommunikation(int rowHandle)
      {
         var row = gridView.GetDataRow(rowHandle);
         // Clicks on rows with no DataRow behind them do nothing.
         if (row == null)
         {
            return;
         }
         Command.Execute(viewModel.StartKommunikationCommand, row);
      }
   }
}
