// Stands in for the Windows Runtime (Windows.Foundation.TypedEventHandler): plain; a handler with a typed sender.
namespace Windows.Foundation
{
    public delegate void TypedEventHandler<TSender, TResult>(TSender sender, TResult args);
}
