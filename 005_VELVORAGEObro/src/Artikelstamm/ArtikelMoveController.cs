/*
 * Reassigns a set of articles to the tree item they are dropped on. An ArtikelgruppeItem target
 * sets each article's ErlöskontoId to that group's Id. Any other target is treated as an
 * IRechnungsmodul, and its id, name and class name are copied into each article. Callers set
 * Artikel, SourceItem and TargetItem, may read Movable, and then call MoveArtikel. MoveArtikel
 * raises the cancelable ItemMoving before changing anything and ItemMoved afterwards. MoveArtikel
 * does not consult Movable itself.
 */
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Artikelstamm.Models;
using System;
using System.ComponentModel;

namespace VELVORA.GEObüro.Artikelstamm
{
    public class ArtikelMoveController
    {
        #region Public Properties

        /// <summary>
        /// Every element gets the same change; an empty array changes nothing, but both events are
        /// still raised.
        /// </summary>
        public IArtikel[] Artikel { get; set; }

        /// <summary>
        /// Its exact runtime type picks the kind of move, and its Tag must implement the interface
        /// that choice casts to.
        /// </summary>
        public ITreeItem TargetItem { get; set; }

        public ITreeItem SourceItem { get; set; }

        #endregion Public Properties

        #region Public Events

        public event EventHandler<CancelEventArgs> ItemMoving;

        public event EventHandler ItemMoved;


        #endregion Public Events

        #region Public Properties

        /// <summary>
        /// True when either rule allows the drop; a caller that needs this check reads it before
        /// MoveArtikel.
        /// </summary>
        public bool Movable
        {
            get { return AllowModify || AllowMove; }
        }

        #endregion Public Properties

        #region Public Methods

        public void MoveArtikel()
        {
            // The target's Tag is cast and its values captured here, before ItemMoving is raised,
            // so a Tag of the wrong type throws before any handler runs.
            Action<IArtikel> moveTo = (TargetIs(typeof(ArtikelgruppeItem))) ? GetMoveToArtikelgruppe() : GetMoveToRechnungsmodul();
            var args = new CancelEventArgs();
            OnItemMoving(args);
            // A handler that sets Cancel stops the move before any article is touched, and
            // ItemMoved is then not raised.
            if (args.Cancel) return;

            Move(moveTo);

            OnItemMoved();
        }
        #endregion Public Methods

        #region Protected Methods

        protected virtual void OnItemMoved()
        {
            ItemMoved?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnItemMoving(CancelEventArgs args)
        {
            ItemMoving?.Invoke(this, args);
        }
        #endregion Protected Methods

        #region Private Properties

        private bool AllowMove
        {
            get
            {
                // && binds tighter than ||, so this reads as: same Tag type with no ModulItem on
                // either side, or a MainArtikelgruppenItem dropped on an ArtikelgruppeItem, or a
                // MainLeistungsverzeichnisItem dropped on a LeistungsverzeichnisItem.
                return UnterpunkteSourceTypeIsTargetType()
                    && !RechnungsmodulAffected()
                    || (SourceIs(typeof(MainArtikelgruppenItem)) && TargetIs(typeof(ArtikelgruppeItem)))
                    || (SourceIs(typeof(MainLeistungsverzeichnisItem)) && TargetIs(typeof(LeistungsverzeichnisItem)));
            }
        }

        private bool AllowModify
        {
            // Any source except an ArtikelgruppeItem or a MainArtikelgruppenItem may be assigned
            // to an ArtikelgruppeItem target.
            get { return TargetIs(typeof(ArtikelgruppeItem)) && !SourceIs(typeof(ArtikelgruppeItem)) && !SourceIs(typeof(MainArtikelgruppenItem)); }
        }
        #endregion Private Properties

        #region Private Methods

        private bool UnterpunkteSourceTypeIsTargetType()
        {
            // Compares the exact runtime types of both Tags; false when TargetItem or either Tag
            // is null.
            return TargetItem != null && SourceItem.Tag != null && TargetItem.Tag != null
               && SourceItem.Tag.GetType().Equals(TargetItem.Tag.GetType());
        }

        private bool SourceIs(Type t)
        {
            // Exact type equality, so a subclass of t does not match, unlike the is test in
            // IsRechnungsmodul.
            return SourceItem != null && SourceItem.GetType().Equals(t);
        }
        private bool TargetIs(Type t)
        {
            return TargetItem != null && TargetItem.GetType().Equals(t);
        }

        private bool RechnungsmodulAffected()
        {
            return IsRechnungsmodul(TargetItem) || IsRechnungsmodul(SourceItem);
        }

        private bool IsRechnungsmodul(object item)
        {
            return item is ModulItem;
        }

        private Action<IArtikel> GetMoveToArtikelgruppe()
        {
            // The Id is copied into a local so the returned action keeps the group chosen now,
            // even if TargetItem is reassigned later.
            var targetGroup = (IArtikelgruppe)TargetItem.Tag;
            var id = targetGroup.Id;
            return (artikel) => MoveToArtikelgruppe(artikel, id);
        }

        private Action<IArtikel> GetMoveToRechnungsmodul()
        {
            // Same capture pattern: the module's id, name and class name are read once and written
            // into every article.
            var modul = (IRechnungsmodul)TargetItem.Tag;
            var modulId = modul.Id;
            var name = modul.Name;
            var klassenname = modul.KlassenName;
            return (artikel) => MoveToRechnungsmodul(artikel, modulId, name, klassenname);
        }

        private void Move(Action<IArtikel> moveTo)
        {
            foreach (var artikel in Artikel)
            {
                moveTo(artikel);
            }
        }

        private void MoveToRechnungsmodul(IArtikel artikel, int modulId, string name, string klassenName)
        {
            artikel.RechnungsmodulId = modulId;
            artikel.ModulName = name;
            artikel.ModulKlassenname = klassenName;
        }

        private void MoveToArtikelgruppe(IArtikel artikel, Guid guid)
        {
            artikel.ErlöskontoId = guid;
        }
        #endregion Private Methods
    }
}
