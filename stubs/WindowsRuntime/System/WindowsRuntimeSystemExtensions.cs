// Stands in for the Windows Runtime interop (System.WindowsRuntimeSystemExtensions): plain; waits for an operation as a task.
using System.Threading.Tasks;
using Windows.Foundation;

namespace System
{
    public static class WindowsRuntimeSystemExtensions
    {
        public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source) => source.Task;
    }
}
