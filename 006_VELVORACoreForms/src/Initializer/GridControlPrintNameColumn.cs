/*
 * Switches the lookup editors in a GridControl's repository to display a "_PrintName" column for
 * as long as this object lives. On construction, each RepositoryItemLookUpEditBase whose data
 * source has that column has its current DisplayMember saved and replaced. Disposing writes the
 * saved values back and clears the saved set.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlPrintNameColumn : IDisposable
	{
		private GridControl gridControl;
		private bool disposedValue;
		/// <summary>
		/// Maps each switched editor to the DisplayMember it had before, which is the value Dispose
		/// restores.
		/// </summary>
		private Dictionary<RepositoryItemLookUpEditBase, string> resetDisplayMemberItems = new Dictionary<RepositoryItemLookUpEditBase, string>();
		
		public GridControlPrintNameColumn(GridControl gridControl)
		{
			this.gridControl = gridControl;
			Register();
		}

		private void Register()
		{
			foreach (var item in gridControl.RepositoryItems)
			{
				RepositoryItemLookUpEditBase lookUpEdit = item as RepositoryItemLookUpEditBase;
				// The ContainsKey check keeps the first saved value, so an editor is never
				// recorded twice or with "_PrintName" as its original.
				if (lookUpEdit != null && DataSourceManager.ExistColumnInDataSource("_PrintName", lookUpEdit.DataSource)
					&& !resetDisplayMemberItems.ContainsKey(lookUpEdit))
				{
					resetDisplayMemberItems.Add(lookUpEdit, lookUpEdit.DisplayMember);
					lookUpEdit.DisplayMember = "_PrintName";
				}
			}
		}

		protected virtual void Dispose(bool disposing)
		{
			// The disposing flag is not checked, so the finalizer path also restores the display
			// members; a null gridControl marks the work as done.
			if (!disposedValue && gridControl != null)
			{
				UnRegisterDisplayName();
				resetDisplayMemberItems.Clear();
				gridControl = null;
				disposedValue = true;
			}
		}

		private void UnRegisterDisplayName()
		{
			foreach (var item in resetDisplayMemberItems.Keys)
			{
				item.DisplayMember = resetDisplayMemberItems[item];
			}
		}

		~GridControlPrintNameColumn()
		{
			Dispose(false);
		}
		
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

	}
}
