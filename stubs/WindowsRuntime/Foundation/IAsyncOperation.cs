// Stands in for the Windows Runtime (Windows.Foundation.IAsyncOperation): plain; an operation that yields a result.
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public interface IAsyncOperation<TResult>
    {
        Task<TResult> Task { get; }
    }
}
