/*
 * Declares the base view model: a settable DataSource, change and save-right flags, load, save,
 * print, preview, validate and reset commands, an InitAfterBinding step, and an
 * OnCreateDocumentAsPreview callback taking a bool.
 */
using System;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Contracts.Controller;

namespace VELVORA.Core.BL
{
    public interface IViewModel
    {
        object DataSource { get; set; }
        bool HasChanges { get; }
        bool HasSpeichernRecht { get; }
        IDefaultCommand SaveCommand { get; }

        IDefaultCommand LoadCommand { get; }
        Action<bool> OnCreateDocumentAsPreview { get; set; }
        IDefaultCommand PrintCommand { get; }
        IDefaultCommand PreviewCommand { get; }
        void InitAfterBinding();
        IDefaultCommand ValidateCommand { get; }
        IDefaultCommand ResetCommand { get; }

    }
}
