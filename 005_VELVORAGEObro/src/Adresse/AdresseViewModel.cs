/*
 * Holds the selected address ids for queries and reports how they are to be applied. With
 * IsZusammenfassungsAnsichtActive set the selection is recursive, otherwise it is single. The
 * foreign-key column is always #Adresse.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;
using PropertyChanged;
using System;

namespace VELVORA.GEObüro.Adresse
{
    [AddINotifyPropertyChangedInterface]
    public class AdresseViewModel : IIdSelections
    {
        public bool IsZusammenfassungsAnsichtActive { get; set; }

        public SelectionType SelectionMode
        {
            get { return GetSelectionType(); }
        }

        /// <summary>
        /// This is recomputed on every read, so toggling the flag changes SelectionMode at once.
        /// </summary>
        private SelectionType GetSelectionType()
        {
            if (IsZusammenfassungsAnsichtActive)
                return SelectionType.Recursive;

            return SelectionType.Single;
        }

        public int[] Ids { get; set; }
        public string FkColumnName => "#Adresse";
    }
}
