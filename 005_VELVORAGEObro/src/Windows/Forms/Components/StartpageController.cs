/*
 * Decides whether the start page should be shown. It loads the page HTML asynchronously and reads
 * the "guid" and "modules" meta tags from it. The open callback runs only when the guid differs
 * from the stored one and at least one listed module is licensed. A changed guid is saved even
 * when no module matches, so that page version never triggers an open later.
 * GetLicenseExclusionCSSToHTML separately builds CSS that hides page elements by module class.
 */
using DevExpress.XtraBars;
using VELVORA.GEObüro;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Lizenzen;
using VELVORA.GEObüro.Lizenzen.Dal;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace VELVORA.GEObüro.Windows.Forms.Components
{
    public class StartpageController
    {
        private readonly ILizenzModulRepository lizenzModulRepository;
        private readonly IStartPageRepository startPageRepository;
        private readonly Action openStartPage;

        public StartpageController(ILizenzModulRepository lizenzModulRepository, IStartPageRepository startPageRepository, Action openStartPage = null)
        {
            this.lizenzModulRepository = lizenzModulRepository;
            this.startPageRepository = startPageRepository;
            this.openStartPage = openStartPage;
        }

        private T GetMetaContentFromHtml<T>(string html, string metaName, Func<string, T> converter)
        {
            // The pattern matches only tags written exactly as <meta name="x" content="y">, with
            // double quotes, no other attributes and no closing slash. The first tag whose name
            // equals metaName is converted; if none matches, default(T) is returned, which is null
            // for the types used here.
            var rg = new Regex(@"<meta name=""(.+?)"" content=""(.+?)"">");
            foreach (Match match in rg.Matches(html))
            {
                var group1 = match.Groups[1].Value;
                if (group1 == metaName)
                {
                    var group2 = match.Groups[2].Value;
                    return converter(group2);
                }
            }
            return default(T);
        }

        public string GetLicenseExclusionCSSToHTML()
        {
            StringBuilder exclusionCSS = new StringBuilder();
            foreach (var module in lizenzModulRepository.GetModule(false))
            {
                // Each name from GetModule(false) becomes a class rule; for example, "ABC" gives
                // ".ABC{display:none;}", so elements carrying that class are hidden.
                exclusionCSS.Append("." + module + "{display:none;}");
            }
            return exclusionCSS.ToString();
        }

        private List<string> GetModule(string html)
        {
            var converter = SplitModulTextIntoList();
            return GetMetaContentFromHtml(html, "modules", converter);
        }

        private Func<string, List<string>> SplitModulTextIntoList() => (string moduleListe) =>
        {
            // The content "A,B" gives ["A","B"]; entries are not trimmed, so "A, B" yields " B",
            // which would not match a licensed name.
            return moduleListe.Split(',').ToList();
        };

        private Guid? GetGuidFromHTML(string html)
        {
            // Malformed content makes new Guid throw a FormatException, which faults the task
            // returned by ShouldOpenStartpage.
            Func<string, Guid?> converter = s => new Guid(s);
            return GetMetaContentFromHtml(html, "guid", converter);
        }

        private bool CompareModuleData(List<string> htmlModules, List<string> lizenzierteModule)
        {
            // The result is true if any module listed in the HTML is among the licensed ones; a
            // missing "modules" tag gives null and so false.
            var result = false;
            if (htmlModules != null)
                foreach (var htmlModul in htmlModules)
                {
                    if (lizenzierteModule.Contains(htmlModul))
                        result = true;
                }
            return result;
        }

        private bool CheckIsAnyMetaModuleLicensed(string html)
        {
            var htmlModules = GetModule(html);
            var lizenzierteModules = lizenzModulRepository.GetModule(true);
            return CompareModuleData(htmlModules, lizenzierteModules);
        }

        private bool HasGuidChanged(string html)
        {
            Guid? htmlGuid = GetGuidFromHTML(html);
            
            // A page without a guid meta tag is never opened.
            if (!htmlGuid.HasValue)
                return false;

            Guid? startpage_guid = startPageRepository.GetGuid();

            // A null stored guid compares unequal, so a guid seen for the first time counts as
            // changed and is saved.
            var result = htmlGuid != startpage_guid;
            if (result)
                startPageRepository.SetGuid(htmlGuid.Value);
            return result;
        }

        private async Task<bool> ShouldOpenStartpage()
        {
            var html = await startPageRepository.GetHtmlAsync();
            if (string.IsNullOrEmpty(html))
                return false;

            // Both checks run before they are combined, so the new guid is stored even when the
            // licence check then returns false.
            var guidHasChanged = HasGuidChanged(html);
            var shouldOpenStartpage = CheckIsAnyMetaModuleLicensed(html);
            return guidHasChanged && shouldOpenStartpage;
        }

        public void OpenStartPage()
        {
            if (openStartPage == null)
                return;

            // The continuation is not marshalled back to the caller, so openStartPage may run on a
            // thread-pool thread; a faulted task makes task.Result throw inside the continuation.
            ShouldOpenStartpage().ContinueWith(task =>
            {
                if (task.Result)
                    openStartPage();
            });
        }
    }
}
