using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;

namespace VELVORA.GEObüro.Abrechnungsmodule.Forms
{
    /// <summary>
    /// Property grid of the estimate settings. It keeps which categories are open when another
    /// object is selected (SaveExpansionState before, RestoreExpansionStates after) and can close
    /// categories by name.
    /// </summary>
    public class AbrechnungsmodulPropertyGridControl : CustomPropertyGridControl
    {
        private readonly Dictionary<string, bool> expansionStates = new Dictionary<string, bool>();

        private IEnumerable<GridItem> GetCategories()
        {
            GridItem root = SelectedGridItem;
            while (root?.Parent != null)
                root = root.Parent;
            if (root == null)
                return Enumerable.Empty<GridItem>();
            return root.GridItems.Cast<GridItem>().Where(item => item.GridItemType == GridItemType.Category);
        }

        public void SaveExpansionState()
        {
            foreach (GridItem category in GetCategories())
                expansionStates[category.Label] = category.Expanded;
        }

        /// <summary>
        /// Categories that were not seen before keep their state.
        /// </summary>
        public void RestoreExpansionStates()
        {
            foreach (GridItem category in GetCategories())
            {
                if (expansionStates.TryGetValue(category.Label, out bool expanded) && category.Expandable)
                    category.Expanded = expanded;
            }
        }

        public void CollapseGroups(string[] categoryNames)
        {
            foreach (GridItem category in GetCategories().Where(c => categoryNames.Contains(c.Label)))
            {
                if (category.Expandable)
                    category.Expanded = false;
                expansionStates[category.Label] = false;
            }
        }
    }
}
