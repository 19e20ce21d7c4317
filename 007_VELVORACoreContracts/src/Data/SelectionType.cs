namespace VELVORA.Core.Contracts.Data
{
    public enum SelectionType
    {
        /// <summary>
        /// These decide how the ids are used when selecting.
        /// </summary>
        All,
        Recursive,
        Single,
        // the view modes of a multi-object view (GEObüro BL MultiObjektViewModel, IdSelectionsPolicy)
        Detail,
        Projekt,
        Zusammenfassung,
        UserSelectable,
        // modes the order and address parts ask for (GEObüro AuftragAdresseSynchronizer,
        // MasterAuftragAdresseFilteredByAuftragQuery, VorgangsQueryBuilder); nothing sets them yet
        Multi,
        AuftragInklHauptauftrag,
        Ids,
        SelectionToLoad,
        // modes that the program's grids ask for (MultiObjektView shows the Abschnitt column for a
        // WhereClause selection, ZusammenfassungsGridControlViewManager hides the object column for
        // Current); nothing sets them yet
        WhereClause,
        Current
    }
}
