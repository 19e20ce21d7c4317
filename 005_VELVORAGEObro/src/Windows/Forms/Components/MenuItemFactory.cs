/*
 * Builds context menu items with an image from the shared image list. Every overload forwards to
 * the five-argument version. When only a name is given, the defaults are image index -1, image
 * file "GEObüroMain" and no type. An item created without a click handler shows a localized
 * not-implemented message titled with the item's text.
 */
using System;
using System.Windows.Forms;
using VELVORA.Core.Forms.Components;
using VELVORA.Core.IO;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class MenuItemFactory
    {
        #region Help methods

        private static void NotImplemented(Object sender, EventArgs e)
        {
            // The sender's text, cast to MenuItem, becomes the message caption.
            MessageBox.Show(ML.ml.ml_string(2379, "noch nicht implementiert"),
                    ((MenuItem)sender).Text);
        }

        #endregion

        public static ContextMenuItem CreateSeparator()
        {
            return new ContextMenuItem("-");
        }

        public static ContextMenuItem CreateContextMenuItem(String name)
        {
            return CreateContextMenuItem(name, -1, "GEObüroMain");
        }

        public static ContextMenuItem CreateContextMenuItem(String name, Int32 imageindex, String imageFile)
        {
            return CreateContextMenuItem(name, null, imageindex, imageFile);
        }

        public static ContextMenuItem CreateContextMenuItem(String name, EventHandler handler, Int32 imageindex, String imageFile)
        {
            return CreateContextMenuItem(name, handler, imageindex, imageFile, null);
        }

        public static ContextMenuItem CreateContextMenuItem(String name, EventHandler handler, Int32 imageindex, String imageFile, object type)
        {
            ContextMenuItem item = new ContextMenuItem(name);
            item.ImageList = ImageListManager.ImageList;
            // The index is resolved by the image list manager from the image file name and the
            // given index.
            item.ImageIndex = ImageListManager.GetImageIndex(imageFile, imageindex);

            if (handler != null)
            {
                item.Click += handler;
            }
            else
            {
                item.Click += new EventHandler(NotImplemented);
            }

            // Type is assigned only when given; otherwise the item keeps its own value.
            if (type != null)
            {
                item.Type = type;
            }

            return item;
        }
    }
}
