/*
 * Receives image providers keyed by string and is attached to or detached from individual grid
 * views.
 */
using VELVORA.Core.Forms.Editors;

using System.Collections.Generic;

using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms
{
    public interface IGroupRowImageHelper
    {
        void Init(Dictionary<string,IImageProvider> columnImageProviders);
        void RegisterOn(GridView view);
        void UnregisterOn(GridView view);
    }
}
