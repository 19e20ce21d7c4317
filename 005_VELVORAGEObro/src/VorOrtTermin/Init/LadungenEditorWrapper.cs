/*
 * Attaches the same repository item adapter and executor to the AuftragControl, VorgangsArtControl
 * and GrenzterminVorlageControl editors, once, at construction.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.VorOrtTermin;
using VELVORA.GEObüro.VorOrtTermin.Forms;

namespace VELVORA.GEObüro.VorOrtTermin.Init
{
    public class LadungenEditorWrapper
    {
        public LadungenEditorWrapper(LadungenControl control, IRepositoryItemAdapter repositoryItemAdapter, IExecutor executor)
        {
            control.AuftragControl.Attach(repositoryItemAdapter, executor);
            control.VorgangsArtControl.Attach(repositoryItemAdapter, executor);
            control.GrenzterminVorlageControl.Attach(repositoryItemAdapter, executor);
        }
    }
}
