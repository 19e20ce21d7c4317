/*
 * Keeps the Kanban groups of a DevExpress TileView in step with a list of task groups. The
 * constructor subscribes to PropertyChanged on the given object, and when the configured property
 * name is reported, every group is removed and rebuilt from the list that the delegate returns.
 * Each item supplies the group caption and name (Name), the GroupValue that tiles are matched
 * against (ID), and a background colour (Farbe), which is applied through TileViewColor.
 * RebuildGruppen is public so that callers can also build the board the first time.
 */
using DevExpress.XtraGrid.Views.Tile;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.KanbanBoard
{
    public class BindAufgabeGruppenToKanbanBoard
    {
        #region Private Fields

        private readonly TileView tileView;
        /// <summary>
        /// The list is fetched through the delegate on every rebuild, so the current list is used
        /// rather than one captured at construction.
        /// </summary>
        private readonly Func<BindingList<IAufgabenGruppeItem>> aufgabenGruppen;
        private readonly string gruppenPropertyName;

        #endregion Private Fields

        #region Public Constructors

        public BindAufgabeGruppenToKanbanBoard(INotifyPropertyChanged notify, TileView tileView, Func<BindingList<IAufgabenGruppeItem>> aufgabenGruppen,
                                               string gruppenPropertyName)
        {
            this.gruppenPropertyName = gruppenPropertyName;
            this.aufgabenGruppen = aufgabenGruppen;
            this.tileView = tileView;
            notify.PropertyChanged += Notify_PropertyChanged;
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Changes to any other property are ignored.
        /// </summary>
        private void Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == gruppenPropertyName)
            {
                RebuildGruppen();
            }
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// The Begin calls suspend redrawing and data refresh while the groups change. The finally
        /// block always ends both, even if the delegate throws, so the view is never left locked.
        /// Clearing first keeps the groups from being duplicated.
        /// </summary>
        public void RebuildGruppen()
        {
            try
            {
                tileView.BeginUpdate();
                tileView.BeginDataUpdate();
                ClearGruppen();
                var gruppen = aufgabenGruppen();
                AddGruppen(gruppen);
            }
            finally
            {
                tileView.EndDataUpdate();
                tileView.EndUpdate();
            }
        }

        private void ClearGruppen()
        {
            tileView.OptionsKanban.Groups.Clear();
        }

        /// <summary>
        /// A null list leaves the board with no groups, because the old groups have already been
        /// cleared.
        /// </summary>
        private void AddGruppen(BindingList<IAufgabenGruppeItem> gruppen)
        {
            if (gruppen == null)
            {
                return;
            }

            foreach (var gruppe in gruppen)
            {
                var group = CreateKanbanGroup(gruppe);
                SetBackColorForGroup(gruppe, group);
            }
        }

        /// <summary>
        /// The view places a tile in the group whose GroupValue equals the tile's value in the
        /// grouping column, so ID must match that column's values.
        /// </summary>
        private KanbanGroup CreateKanbanGroup(IAufgabenGruppeItem gruppe)
        {
            var group = new KanbanGroup
            {
                Caption = gruppe.Name,
                GroupValue = gruppe.ID,
                Name = gruppe.Name
            };
            tileView.OptionsKanban.Groups.Add(group);
            return group;
        }

        /// <summary>
        /// If Farbe is null, the group keeps its default appearance.
        /// </summary>
        private void SetBackColorForGroup(IAufgabenGruppeItem gruppe, KanbanGroup group)
        {
            TileViewColor.SetBackColor(group.Appearance, gruppe.Farbe);
        }

        #endregion Public Methods
    }
}
