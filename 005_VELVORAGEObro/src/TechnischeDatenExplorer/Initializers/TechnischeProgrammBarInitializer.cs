/*
 * Fills a DevExpress toolbar and an image combo box with the technical programs configured in
 * GEObüroMain.GBEinstellungen.Programm, all from the constructor. For the program at index i, its
 * file-type icon goes to position i of one shared ImageList, and both the combo item and the bar
 * check item use image index i. Clicking a bar item sets the view's SelectedTechnischesProgramm.
 * Changing the combo value checks the matching bar item. At the end the first program is selected.
 */
namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using VELVORA.Core.Forms.Win32API;
    using VELVORA.GEObüro.Collections;
    using VELVORA.GEObüro.Views;
    using VELVORA.GEObüro.Windows.Forms;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    internal class TechnischeProgrammBarInitializer
    {
        private readonly BarManager barManager;
        private readonly Bar barTechnischeProgramme;
        private readonly TechnDatenExplorerViewModel view;
        private readonly BarEditItem barEditItemTechnischeProgramme;
        private readonly RepositoryItemImageComboBox repositoryItemImageComboBoxTechnischeProgramme;

        public TechnischeProgrammBarInitializer(BarManager barManager,
                                                Bar barTechnischeProgramme,
                                                TechnDatenExplorerViewModel view,
                                                BarEditItem barEditItemTechnischeProgramme,
                                                RepositoryItemImageComboBox repositoryItemImageComboBoxTechnischeProgramme)
        {
            this.barManager = barManager;
            this.barTechnischeProgramme = barTechnischeProgramme;
            this.view = view;
            this.barEditItemTechnischeProgramme = barEditItemTechnischeProgramme;
            this.repositoryItemImageComboBoxTechnischeProgramme = repositoryItemImageComboBoxTechnischeProgramme;
            // All setup runs here, so every field must already be assigned at this point.
            FillTechnischeProgrammeComboBox();
        }

        private void FillTechnischeProgrammeComboBox()
        {
            RemoveBarItemsExceptImageComboBox();
            AddTechnischeProgrammeToBar();
            SelectFirstTechnischesProgramm();
        }

        private void RemoveBarItemsExceptImageComboBox()
        {
            // Removes entries at index 1 until two are left, which keeps the first and the last
            // entry: [A,B,C,D,E] becomes [A,C,D,E], then [A,D,E], then [A,E].
            while (barTechnischeProgramme.Manager.Items.Count > 2)
            {
                barTechnischeProgramme.Manager.Items.RemoveAt(1);
            }
        }

        private void AddTechnischeProgrammeToBar()
        {
            var programms = GEObüroMain.GBEinstellungen.Programm;
            // A new ImageList goes to both the manager and the combo box, so index i points to the
            // same icon in both.
            var imageList = new ImageList();
            barManager.Images = imageList;
            repositoryItemImageComboBoxTechnischeProgramme.SmallImages = imageList;
            var barItemDictionary = new Dictionary<TechnischesProgramm, BarCheckItem>();

            for (int i = 0; i < programms.Count; i++)
            {
                var programm = programms[i];
                // The icon is added before the items that use index i, which keeps list positions
                // and program indices in step.
                AddSystemIconToImageList(imageList, programm);
                AddProgrammToRepositoryItem(programm, i);
                var barItem = CreateBarCheckItem(programm, i);
                barTechnischeProgramme.AddItem(barItem);
                // Add throws if an equal program is already a key, so each configured program must
                // be distinct.
                barItemDictionary.Add(programm, barItem);
            }

            // The handler is attached before the first program is selected, so that first
            // selection already checks its bar item.
            barEditItemTechnischeProgramme.EditValueChanged += (_, __) => SetBarItemCheckFor(barItemDictionary);
            SetBarItemGroups();
        }

        private void SetBarItemCheckFor(Dictionary<TechnischesProgramm, BarCheckItem> barItemDictionary)
        {
            var value = barEditItemTechnischeProgramme.EditValue as TechnischesProgramm;
            if (value != null)
            {
                // All items share GroupIndex 1, so checking this one clears the others; a value
                // that is not in the dictionary makes the indexer throw.
                barItemDictionary[value].Checked = true;
            }
        }

        private BarCheckItem CreateBarCheckItem(TechnischesProgramm programm, int imageIndex)
        {
            var barItemNeuesTechnischesProgramm = new BarCheckItem(barManager)
            {
                Caption = programm.Bezeichnung,
                ImageIndex = imageIndex,
                PaintStyle = BarItemPaintStyle.CaptionGlyph
            };
            // Each lambda captures its own programm parameter, so every item sets its own program.
            barItemNeuesTechnischesProgramm.ItemClick += (object sender, ItemClickEventArgs args) => (this.view.SelectedTechnischesProgramm) = programm;
            barItemNeuesTechnischesProgramm.GroupIndex = 1;
            return barItemNeuesTechnischesProgramm;
        }

        private void AddSystemIconToImageList(ImageList imageList, TechnischesProgramm programm)
        {
            Image image = IconReader.GetFileTypeImage(programm.Dateityp, false);
            imageList.Images.Add(image);
        }

        private void AddProgrammToRepositoryItem(TechnischesProgramm programm, int imageIndex)
        {
            ImageComboBoxItem item = new ImageComboBoxItem(programm.Bezeichnung, programm, imageIndex);
            repositoryItemImageComboBoxTechnischeProgramme.Items.Add(item);
        }

        private void SetBarItemGroups()
        {
            foreach (BarItemLink link in barTechnischeProgramme.ItemLinks)
            {
                // The first two links get no separator and every later link begins a group: links
                // 0 and 1 stay plain, links 2, 3 and onward are separated.
                link.BeginGroup = barTechnischeProgramme.ItemLinks.IndexOf(link) > 1;
            }
        }

        private void SelectFirstTechnischesProgramm()
        {
            if (repositoryItemImageComboBoxTechnischeProgramme.Items.Count > 0)
            {
                // Programm[0] is the same object as the first combo item, because the items were
                // built from this list in order.
                barEditItemTechnischeProgramme.EditValue = GEObüroMain.GBEinstellungen.Programm[0];
            }
        }
    }
}
