// Stands in for Z.EntityFramework.Plus (BatchUpdateManager): plain; the settings class of the batch
// update, named by the program's list of the components it ships (About dialog).
namespace Z.EntityFramework.Plus
{
    public static class BatchUpdateManager
    {
    }
}
