/*
 * Describes a long action for progress display: its name, step count, begin, step and end events,
 * and an abort command.
 */
using VELVORA.Core.Commands;
using System;

namespace VELVORA.Core.Forms
{
    public interface IProgressInfo
    {
        string ActionName { get; }

        int ProgressStepCount { get; }

        event EventHandler BeginProgress;

        event EventHandler EndProgress;

        event EventHandler Progressing;

        DefaultCommand AbortCommand { get;}
    }
}
