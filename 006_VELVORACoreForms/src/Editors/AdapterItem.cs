/*
 * Holds a repository item configurator and its loader as one pair.
 */
namespace VELVORA.Core.Forms.Editors;

public class AdapterItem {
    public IRepositoryItemConfigurator Configurator;
    public IRepositoryItemLoader Loader;
}
