/*
 * Declares the handler signature for events that carry EPCollectionEventArgs.
 */
namespace VELVORA.GEObüro.Collections
{
    public delegate void ExternProgrammHandler(object sender, EPCollectionEventArgs args);
}
