// Stand-in for DevExpress (DevExpress.Data.DataSourceHelper): plain Windows Forms, no look and feel of its own.
using System.Collections;
using System.Data;

namespace DevExpress.Data;

internal static class DataSourceHelper {
    public static IList GetList(object dataSource, string dataMember) {
        switch (dataSource) {
            case null: return new object[0];
            case DataSet set: return string.IsNullOrEmpty(dataMember) ? (IList)((IListSource)set).GetList() : set.Tables[dataMember]?.DefaultView ?? (IList)new object[0];
            case IListSource source: return source.GetList();
            case IList list: return list;
            case IEnumerable items: return items.Cast<object>().ToList();
            default: return new[] { dataSource };
        }
    }
    public static PropertyDescriptorCollection GetItemProperties(IList list) {
        if (list is ITypedList typed) return typed.GetItemProperties(null);
        var itemType = list.GetType().GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>)).Select(i => i.GetGenericArguments()[0]).FirstOrDefault(t => t != typeof(object));
        if (itemType != null) return TypeDescriptor.GetProperties(itemType);
        return list.Count > 0 ? TypeDescriptor.GetProperties(list[0]) : new PropertyDescriptorCollection(new PropertyDescriptor[0]);
    }
}
