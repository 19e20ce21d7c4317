/*
 * Turns the DrucklisteController's MoveToAblage events into an IProgressInfo. Begin stores the
 * step count from the event and raises BeginProgress, each moved document raises Progressing, and
 * End resets the count to zero and raises EndProgress. ProcessingMoveToAblage is true only while
 * the stored count is above zero, so a move announced with zero steps never counts as running.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts.Data;
using System;

namespace VELVORA.GEObüro.Drucken.Initializer
{
    public class MoveToAblageProgressInfo : IProgressInfo
    {
        private readonly DrucklisteController drucklisteController;

        private int stepCount;
        public bool ProcessingMoveToAblage => stepCount > 0;

        public MoveToAblageProgressInfo(DrucklisteController drucklisteController)
        {
            this.drucklisteController = drucklisteController;

            this.drucklisteController.BeginMoveToAblage += (_, args) =>
            {
                stepCount = args.Value;
                BeginProgress?.Invoke(this, EventArgs.Empty);
            };
            
            this.drucklisteController.EndMoveToAblage += (_, __) =>
            {
                stepCount = 0;
                EndProgress?.Invoke(this, EventArgs.Empty);
            };
            
            this.drucklisteController.MovingDokumentToAblage += (_, args) =>
            {
                Progressing?.Invoke(this, EventArgs.Empty);
            };

            // CanExecute always returns false, so the move cannot be aborted through this progress
            // info.
            AbortCommand = new DefaultCommand(o => { }, o => false);
        }
        
        public string ActionName => "Dokumente einlagern";
        public int ProgressStepCount => stepCount;
        public DefaultCommand AbortCommand { get; }
        public event EventHandler BeginProgress;
        public event EventHandler Progressing;
        public event EventHandler EndProgress;
    }
}
