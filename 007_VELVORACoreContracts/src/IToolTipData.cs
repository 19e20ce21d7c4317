/*
 * Declares tooltip text and size lookups at a given Point.
 */
using System.Drawing;

namespace VELVORA.Core.Contracts
{
    public interface IToolTipData
    {
        string GetToolTipText(Point pt);
        Size GetSize(Point pt);
    }
}
