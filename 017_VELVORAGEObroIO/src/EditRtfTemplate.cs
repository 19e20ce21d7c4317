/*
 * Prepares and opens an RTF template for editing. A non-empty, writable path is first passed to
 * ReplaceGEObüroDotIn of a freshly created RtfGEObüroDotReplacer and is then started through the
 * process service. Other paths are ignored.
 */
using VELVORA.Core.Constants;
using VELVORA.Core.IO;

namespace VELVORA.GEObüro.IO;

public class EditRtfTemplate(
    VELVORA.Core.Contracts.Services.IProcessService processService,
    Func<RtfGEObüroDotReplacer> dotReplacer)
{

    public void Edit(string filePath)
    {
        if (!IsTemplateValid(filePath))
            return;

        ReplacePath(filePath);

        OpenFile(filePath);
    }

    private void OpenFile(string filePath)
    {
        processService.Start(filePath, null);
    }

    private void ReplacePath(string filePath)
    {
        dotReplacer.Invoke().ReplaceGEObüroDotIn(filePath);
    }

    private bool IsTemplateValid(string? template)
    {
        return !string.IsNullOrEmpty(template) && FileEx.IsFileWritable(template!);
    }
}
