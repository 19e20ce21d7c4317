// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.BaseDocumentCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars.Docking2010.Views;

/// <summary>The documents of a view at the moment it was asked for.</summary>
public class BaseDocumentCollection : ReadOnlyCollection<BaseDocument> {
    public BaseDocumentCollection(IList<BaseDocument> documents) : base(documents) { }
}
