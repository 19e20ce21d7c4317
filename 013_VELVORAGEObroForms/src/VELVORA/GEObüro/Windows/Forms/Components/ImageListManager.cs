/*
 * Gives the application one shared image list, held by the ImageListRepository singleton, and
 * extends the Windows Forms designer with image properties. The static members load bitmap strips
 * from embedded resources, look up global image indices and return images. Strips are placed one
 * after another in the shared list, and each strip name is recorded with its starting offset. The
 * instance members are designer properties: they connect a BarManager to the shared lists and turn
 * a BarItem's global ImageIndex back into a strip name and a position within that strip.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraBars;

using VELVORA.Core.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Components;

/// <summary>
/// Designer extender that lets BarManagers use the shared image list and shows which strip file
/// each BarItem's image index belongs to.
/// </summary>
[ProvideProperty("AutoImageList", typeof(BarManager))]
[ProvideProperty("ImageStripName", typeof(BarItem))]
[ProvideProperty("ImageStripIndex", typeof(BarItem))]
[ProvideProperty("ImageStripNames", typeof(BarItem))]
public class ImageListManager : Component, IExtenderProvider
{
    /// <summary>
    /// Holds the AutoImageList flag for each BarManager on this extender instance, keyed by the
    /// manager object.
    /// </summary>
    private Hashtable barManagerHash = new Hashtable();

    public static ImageList ImageList => ImageListRepository.Instance.ImageList;

    public static ImageList LargeImageList => ImageListRepository.Instance.LargeImageList;

    public static int GetImageIndex(string name, int index) => ImageListRepository.Instance.GetImageIndex(name, index);
    public static int GetImageIndex(string name) => GetImageIndex(name, 0);

    public static Image GetImage(string name, int index) => ImageList.Images[GetImageIndex(name, index)];

    public static void Reset() => ImageListRepository.Instance.Reset();

    public static void AddStripFromFile(string path) => ImageListRepository.Instance.AddStripFromFile(path);

    /// <summary>
    /// GetCallingAssembly resolves to the assembly that called this overload, so the resource is
    /// looked up in the caller's assembly and not in this one.
    /// </summary>
    public static void AddStrip(string name) => AddStrip(name, Assembly.GetCallingAssembly());

    public static void AddStrip(string name, Type type) => AddStrip(name, Assembly.GetAssembly(type));

    /// <summary>
    /// A strip is loaded only once: if index 0 of the name already exists, it is skipped. A missing
    /// resource is ignored silently.
    /// </summary>
    public static void AddStrip(string name, Assembly assembly)
    {
        if (ImageListRepository.Instance.GetImageIndex(name, 0) == -1)
        {
            // For example, name "Toolbar" looks up the manifest resource
            // "VELVORA.GEObüro.Toolbar.bmp".
            string resourceName = "VELVORA.GEObüro." + name + ".bmp";
            Stream stream = assembly.GetManifestResourceStream(resourceName);
            if (stream != null)
            {
                Bitmap bm = new Bitmap(stream);
                ImageListRepository.Instance.AddBitmap(bm, name);
            }
        }
    }


    public static void AddBitmap(Image bm, string name) => ImageListRepository.Instance.AddBitmap(bm, name);

    public static void AddBitmap(Icon ico, string name) => ImageListRepository.Instance.AddBitmap(ico, name);

    [DefaultValue(false)]
    [Category("GEObüro")]
    public bool GetAutoImageList(BarManager manager)
    {
        // Comparing with true.Equals treats managers not yet in the hashtable as false.
        return true.Equals(barManagerHash[manager]);
    }

    [Category("GEObüro")]
    [DisplayName("AutoImageList")]
    public void SetAutoImageList(BarManager manager, bool active)
    {
        barManagerHash[manager] = active;

        // Setting false only records the flag; lists already assigned to the manager are left in
        // place.
        if (!active) return;

        manager.Images = ImageList;
        manager.LargeImages = LargeImageList;
    }

    [Category("GEObüro")]
    [DisplayName("ImageStripName")]
    [Description("Name der Strip-Datei")]
    [DefaultValue(null)]
    public string GetImageStripName(BarItem item)
    {
        int indexToCompare = item.ImageIndex;
        string stripName = null;
        string[] stripNames = ImageListRepository.Instance.GetStripNames();
        // The loop stops at the first strip whose offset is greater than the index, so it depends
        // on GetStripNames returning strips in ascending offset order.
        foreach (string stripNameToCompare in stripNames)
        {
            object offsetToCompare = ImageListRepository.Instance.GetOffset(stripNameToCompare);
            if (indexToCompare < (int)offsetToCompare) break;
            stripName = stripNameToCompare;
        }
        // An index below the first offset, such as -1 for an item with no image, leaves stripName
        // null, so the first strip name is returned.
        if (stripName == null)
        {
            stripName = stripNames[0];
        }
        return stripName;
    }

    [Category("GEObüro")]
    [DisplayName("ImageStripIndex")]
    [Description("Index des Icons innerhalb der Strip-Datei")]
    [DefaultValue(-1)]
    public int GetImageStripIndex(BarItem item)
    {
        int indexToCompare = item.ImageIndex;
        int offset = 0;
        string[] stripNames = ImageListRepository.Instance.GetStripNames();
        foreach (string stripNameToCompare in stripNames)
        {
            int offsetToCompare = ImageListRepository.Instance.GetOffset(stripNameToCompare);

            // With offsets A=0 and B=16, ImageIndex 20 passes both strips and gives 20-16=4;
            // ImageIndex -1 stops at A and gives -1.
            if (indexToCompare < offsetToCompare) break;

            offset = offsetToCompare;
        }
        return indexToCompare - offset;
    }

    [Category("GEObüro")]
    [DisplayName("ImageStripNames")]
    [Description("Index des Icons innerhalb der Strip-Datei")]
    public string[] GetImageStripNames(BarItem item)
    {
        // The array size comes from GetOffsetCount, and each entry reads "name; offset", e.g.
        // "Toolbar; 16".
        string[] stripNames = new string[ImageListRepository.Instance.GetOffsetCount()];
        int i = 0;
        foreach (string stripName in ImageListRepository.Instance.GetStripNames())
        {
            object value = ImageListRepository.Instance.GetOffset(stripName);
            stripNames[i] = stripName + "; " + value.ToString();
            i++;
        }
        return stripNames;
    }

    /// <summary>
    /// Only BarManager and BarItem receive the properties declared in the ProvideProperty
    /// attributes.
    /// </summary>
    public bool CanExtend(object extendee)
    {
        if (extendee is BarManager || extendee is BarItem) return true;

        return false;
    }
}
