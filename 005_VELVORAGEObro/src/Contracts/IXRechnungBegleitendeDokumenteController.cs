/*
 * Manages the documents attached to an XRechnung invoice. The list is loaded from invoice data of
 * type T and an order id. Each later edit works on that same BindingList, which the caller passes
 * back in.
 */
using System.ComponentModel;
using VELVORA.Core.Collections;
using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.Contracts
{
    public interface IXRechnungBegleitendeDokumenteController<T>
    {
		BindingList<IXRechnungFile> LoadBegleitendeDokumenteFrom(T xRechnungData, int auftragId);
	    void RenameFile(IXRechnungFile file, BindingList<IXRechnungFile> begleitendeDokumente);
	    void SelectBegleitendeDokumenteFromVorgänge(BindingList<IXRechnungFile> begleitendeDokumente);
	    /// <summary>
	    /// UserAddFileFromDisk takes no paths, while AddFileFromDisk takes explicit paths.
	    /// </summary>
	    void UserAddFileFromDisk(BindingList<IXRechnungFile> begleitendeDokumente);
	    void RemoveFile(IXRechnungFile file, BindingList<IXRechnungFile> begleitendeDokumente);
	    void OpenFile(IXRechnungFile file);
	    void AddFileFromDisk(string[] filePaths, BindingList<IXRechnungFile> begleitendeDokumente);
    }
}
