/*
 * Wraps another IRepositoryItemConfigurator and adds images that depend on the value to grid
 * lookup editors. Filter, caption, ID-visibility and hidden-field settings are forwarded to the
 * wrapped instance. Configure first lets the wrapped configurator set the item up. It then either
 * hooks the glyph item's GetImageByValue event or appends a GlyphButton whose image follows the
 * edit value. On each EditValueChanged, SetAppearanceByValue runs the wrapped appearance logic
 * and, for non-glyph items, redraws the button image from ImageProvider.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Editors {
    public class ImageGridLookUpEditConfigurator : IRepositoryItemConfigurator {
        public IRepositoryItemConfigurator Configurator { get; }
        public List<string> HiddenFields => Configurator.HiddenFields;
        public IImageProvider ImageProvider { get; private set; }
        
        public IFindFilter FindFilter {
            get => Configurator.FindFilter; 
            set => Configurator.FindFilter = value; 
        }
        
        public bool IdVisible { 
            get => Configurator.IdVisible; 
            set => Configurator.IdVisible = value;
        }

        public IColumnCaption ColumnCaption { 
            get => Configurator.ColumnCaption; 
            set => Configurator.ColumnCaption = value; 
        }
        
        /// <summary>
        /// Applied in Configure only when true, so this class never makes an already read-only item
        /// editable.
        /// </summary>
        private readonly bool readOnly;
        private readonly bool withComboButton;

        public ImageGridLookUpEditConfigurator(IRepositoryItemConfigurator configurator, IImageProvider imageProvider, bool withComboButton = true, bool readOnly = false) {
            this.readOnly = readOnly;
            this.withComboButton = withComboButton;
            ImageProvider = imageProvider;
            Configurator = configurator;
        }

        public void SetAppearanceByValue(RepositoryItem item, AppearanceObject appearance, object value) {
            Configurator.SetAppearanceByValue(item, appearance, value);
            
            // Glyph items draw their image through GetImageByValue instead, so only the button
            // variant needs the image pushed here.
            if (!(item is RepositoryItemSearchLookUpEditWithGlyph)) {
                SetButtonImage(item, value);
            }
        }

        /// <summary>
        /// Configure must have run first so the GlyphButton sits at index 1, after the editor's
        /// first button at index 0. A null image from the provider clears the button image.
        /// </summary>
        private void SetButtonImage(RepositoryItem item, object value) {
            var image = GetImage(item, value);
            var buttonFromRepositoryItem = GetButtonFrom(item);
            buttonFromRepositoryItem.Image = Resize(image);
        }

        private EditorButton GetButtonFrom(RepositoryItem item) {
            return ((RepositoryItemGridLookUpEditBase)item).Buttons[1];
        }

        /// <summary>
        /// Scales any image to a new 15x15 bitmap so it fits the 20-pixel button; null passes
        /// through unchanged.
        /// </summary>
        private Image Resize(Image image) {
            if (image == null) return image;

            return new Bitmap(image, new Size(15, 15));
        }

        public Image GetImage(RepositoryItem item, object value) {
            return ImageProvider.GetImage(item, value);
        }

        /// <summary>
        /// Virtual; as written it only detaches itself from the editor's QueryPopUp.
        /// </summary>
        protected virtual void repositoryLookUp_Popup(object sender, System.EventArgs e) {
            var gridLookup = (sender as DevExpress.XtraEditors.GridLookUpEditBase);
            gridLookup.QueryPopUp -= repositoryLookUp_Popup;
        }
            
        public void Configure(RepositoryItem repositoryItem) {
            Configurator.Configure(repositoryItem);
            var repositoryLookUp = (RepositoryItemGridLookUpEditBase)repositoryItem;
            var glyphedRepository = repositoryItem as RepositoryItemSearchLookUpEditWithGlyph;
            if (glyphedRepository != null) {
                // Removing before adding stops repeated Configure calls on the same item from
                // stacking duplicate handlers; the same pattern guards QueryPopUp and
                // EditValueChanged below.
                glyphedRepository.GetImageByValue -= GlyphItem_GetImageByValue;
                glyphedRepository.GetImageByValue += GlyphItem_GetImageByValue;
            } else {
                var button = new GlyphButton();
                // The button is added only if the item has no GlyphButton yet, so reconfiguring
                // never adds a second one.
                if (!repositoryLookUp.Buttons.OfType<GlyphButton>().Any()) {
                    repositoryLookUp.Buttons.Add(button);
                }
                // With withComboButton false the first button is hidden, leaving the glyph button
                // as the visible one.
                if (!withComboButton) {
                    repositoryLookUp.Buttons[0].Visible = false;
                }
            }
            
            repositoryLookUp.QueryPopUp -= repositoryLookUp_Popup;
            repositoryLookUp.QueryPopUp += repositoryLookUp_Popup;
            repositoryLookUp.EditValueChanged -= item_EditValueChanged_Ändere_Button_Icon;
            repositoryLookUp.EditValueChanged += item_EditValueChanged_Ändere_Button_Icon;

            if(readOnly) {
                repositoryItem.ReadOnly = readOnly;
            }
        }

        /// <summary>
        /// The glyph item asks for the image of a value here and gets it from the same provider the
        /// button variant uses.
        /// </summary>
        private void GlyphItem_GetImageByValue(object sender, ImageByValueEventArgs e) {
            var item = (RepositoryItem)sender;
            e.Image = ImageProvider.GetImage(item, e.Value);
        }

        /// <summary>
        /// Sender is the editor, so its Properties and EditValue supply the item and the current
        /// value for the appearance and image refresh.
        /// </summary>
        private void item_EditValueChanged_Ändere_Button_Icon(object sender, System.EventArgs e) {
            var repositoryLookup = (DevExpress.XtraEditors.BaseEdit)sender;
            SetAppearanceByValue(repositoryLookup.Properties, repositoryLookup.Properties.Appearance, repositoryLookup.EditValue);
        }

        public void ConfigureFilter() {
            Configurator.ConfigureFilter();
        }
        public void ConfigureForEditorWrapperControl() {
        }
    }
}
