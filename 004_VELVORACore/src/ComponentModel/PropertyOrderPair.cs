using System;

namespace VELVORA.Core.ComponentModel
{
    /// <summary>
    /// A property name with its order, sorted by the order.
    /// </summary>
    public class PropertyOrderPair : IComparable
    {
        public PropertyOrderPair(string name, int order)
        {
            Name = name;
            Order = order;
        }

        public string Name { get; }

        public int Order { get; }

        public int CompareTo(object obj)
        {
            return Order.CompareTo(((PropertyOrderPair)obj).Order);
        }
    }
}
