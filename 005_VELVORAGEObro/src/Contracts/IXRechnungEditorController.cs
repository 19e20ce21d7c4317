/*
 * LoadDokumentFromAblage returns a string for a document id. LoadXRechnungDataFrom and
 * LoadFileDefinitionFrom read a ZUGFeRD InvoiceDescriptor and a file definition from a file path.
 * Save and SaveAndExport take both back, together with the attached files and the document id, and
 * return a bool.
 */
using System.Collections.Generic;
using VELVORA.Core.Collections;
using s2industries.ZUGFeRD;
using VELVORA.GEObüro.IO.ERechnungen;
using VELVORA.GEObüro.Contracts.Data.ERechnung;

namespace VELVORA.GEObüro.Contracts
{
    public interface IXRechnungEditorController
    {
		string LoadDokumentFromAblage(int docId);
		bool Save(IEnumerable<IXRechnungFile> begleitendeDokumente,
			int docId, InvoiceDescriptor invoiceDescriptor, ERechnungFileDefinition eRechnungFileDefinition);
		bool SaveAndExport(IEnumerable<IXRechnungFile> begleitendeDokumente,
			int docId, InvoiceDescriptor invoiceDescriptor, ERechnungFileDefinition eRechnungFileDefinition);
	    int GetAuftragIdFrom(int dokumentId);
	    InvoiceDescriptor LoadXRechnungDataFrom(string filePath);
	    ERechnungFileDefinition LoadFileDefinitionFrom(string filePath);
    }
}
