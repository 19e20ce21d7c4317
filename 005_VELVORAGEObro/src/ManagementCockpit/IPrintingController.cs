/*
 * Exposes one command for printing and one for showing a print preview.
 */
using VELVORA.Core.Commands;

namespace VELVORA.GEObüro.ManagementCockpit
{
    public interface IPrintingController
    {
        DefaultCommand PrintCommand { get; }

        DefaultCommand ShowPrintPreviewCommand { get; }
    }
}
