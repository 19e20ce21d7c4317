/*
 * Provides image combo boxes with fixed lists, where each item carries its own bitmap. Each
 * subclass constructor adds items with a translated label, a value and a 16x16 icon, then calls
 * MergeDisplayTable. That method gathers the items into a SortedList keyed by value and hands it
 * to the base, optionally keeping only values of one type.
 */
using System;
using System.Collections;
using System.Drawing;

using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.ML;
using VELVORA.Ressource;

namespace VELVORA.GEObüro.Windows.Forms.Controls;
public class PredefinedImageComboBox : ComboBoxImage
{
	public class PredefinedImageComboBoxItem : ComboBoxImageItem
	{
		private readonly Bitmap image;
		public PredefinedImageComboBoxItem(string name, object wert, Bitmap image)
			: base(name, wert)
		{
			// Setting 96 DPI lets the bitmap be drawn at its pixel size whatever resolution the
			// source carries.
			if(image is not null)
				image?.SetResolution(96f, 96f);
			this.image = image;
		}

		public override Image Img
		{
			get
			{
				return this.image;
			}
		}
	}

	public override void MergeDisplayTable(SortedList list)
	{
		MergeDisplayTable(list, null);
	}

	protected void  MergeDisplayTable()
	{
		MergeDisplayTable(null, null);
	}

	protected void MergeDisplayTable(Type type)
	{
		MergeDisplayTable(null, type);
	}

	/// <summary>
	/// An existing list is cleared and reused. Every entry in Items must be a
	/// PredefinedImageComboBoxItem, or the foreach cast throws. Keys must be unique and comparable,
	/// since SortedList.Add throws on duplicates.
	/// </summary>
	protected void MergeDisplayTable(SortedList list, Type type)
	{
		if(list != null)
			list.Clear();
		else
			list = new SortedList();

		foreach(PredefinedImageComboBoxItem dci in Items)
		{
			if(type == null || dci.Wert.GetType() == type)
				list.Add(dci.Wert, dci);
		}

		base.MergeDisplayTable(list);
	}
}

public class GBComboBoxImageDruckliste : PredefinedImageComboBox
{
	public GBComboBoxImageDruckliste()
	{
		if(DesignMode)
			return;

		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(2806, "zurückgestellt"), DBNull.Value, Icons16.status_red_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1718, "bereit"), true, Icons16.status_yellow_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1719, "erledigt"), false, Icons16.Tick_16x16));
		// Filtering on bool keeps the DBNull item out of the table, where it could not be compared
		// with the true and false keys.
		MergeDisplayTable(typeof(bool));
	}
}
public class GBComboBoxKalenderImage : PredefinedImageComboBox
{
	public GBComboBoxKalenderImage()
	{
		if(DesignMode)
			return;

		// Value 0 has no image; with ShowText off, only the Outlook icon for value 1 is visible.
		Items.Add(new PredefinedImageComboBoxItem(string.Empty, 0, null));
		Items.Add(new PredefinedImageComboBoxItem(string.Empty, 1, Icons16.MIME_Outlook_16x16));
		MergeDisplayTable();
		ShowText = false;
	}
}
public class GBComboBoxImageVorgang : PredefinedImageComboBox
{
	public GBComboBoxImageVorgang()
	{
		if(DesignMode)
			return;

		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1720, "wartet"), 0, Icons16.Warning_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(2807, "geschlossen"), 1, Icons16.Tick_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(2808, "überschritten"), 2, Icons16.Information_red_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1722, "einfach"), 3, Icons16.status_einfach_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1723, "geplant"), 4, Icons16.Task_Schedule_16x16));
		MergeDisplayTable();
		isReferenz = false;
	}
}
public class GBComboBoxImageGrenztermin : PredefinedImageComboBox
{
	public GBComboBoxImageGrenztermin()
	{
		if(DesignMode)
			return;

		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1723, "geplant"), 0, Icons16.Task_Schedule_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1724, "geladen"), 1, Icons16.status_yellow_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1725, "heute"), 2, Icons16.status_einfach_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(1720, "wartet"), 3, Icons16.Warning_16x16));
		Items.Add(new PredefinedImageComboBoxItem(ml.ml_string(2809, "abgeschlossen"), 4, Icons16.Tick_16x16));
		MergeDisplayTable();
	}
}
