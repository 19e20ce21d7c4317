/*
 * Prepares an RTF template for editing and hands it to the process service to open. Edit returns
 * without doing anything for a null or empty path or a file that is not writable. Otherwise it
 * runs the dot replacer over the file and only then starts it, so the opened document already
 * holds the replaced content.
 */
using System;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.IO;

namespace VELVORA.GEObüro.IO
{
    public class EditRtfTemplate
    {
        private readonly IProcessService processService;
        /// <summary>
        /// Factory invoked on every Edit call rather than once at construction.
        /// </summary>
        private readonly Func<RtfGEObüroDotReplacer> dotReplacer;

        public EditRtfTemplate(IProcessService processService, Func<RtfGEObüroDotReplacer> dotReplacer)
        {
            this.dotReplacer = dotReplacer;
            this.processService = processService;
        }

        public void Edit(string filePath)
        {
            if (!IsTemplateValid(filePath))
                return;

            ReplacePath(filePath);

            OpenFile(filePath);
        }

        private void OpenFile(string filePath)
        {
            processService.Start(filePath);
        }

        private void ReplacePath(string filePath)
        {
            dotReplacer().ReplaceGEObüroDotIn(filePath);
        }

        private bool IsTemplateValid(string template)
        {
            return !string.IsNullOrEmpty(template) && FileEx.IsFileWritable(template);
        }
    }
}
