// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorClassInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls;

public class EditorClassInfo {
    public EditorClassInfo(string name, Type editorType, Type propertiesType) { Name = name; EditorType = editorType; PropertiesType = propertiesType; }
    public string Name { get; }
    public Type EditorType { get; }
    public Type PropertiesType { get; }
    internal RepositoryItem CreateRepositoryItem() => (RepositoryItem)Activator.CreateInstance(PropertiesType);
}
