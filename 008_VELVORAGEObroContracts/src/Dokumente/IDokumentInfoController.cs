using System;

namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// The version history of one document: Load reads it, Show asks for the dialog.
    /// </summary>
    public interface IDokumentInfoController
    {
        event Action<IDokumentInfoController> ShowDialog;

        void Load(int dokumentId);
        void Show();
    }
}
