/*
 * Configures CefSharp with a new cache directory under the temp folder for each SetDefault call
 * and with GPU features switched off. It also cleans up caches across runs: MarkShutdown leaves a
 * ".DEL" marker beside the current cache directory, and RemoveOldCacheDirectoriesAsync later
 * deletes each marked directory and its marker on a background task. CachePath is set only in
 * SetDefault, so MarkShutdown relies on SetDefault having run first.
 */
using CefSharp;
using System;
using System.IO;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.Forms
{
    public class CefConfig
    {
        public static string CachePath { get; private set; }

        public static void SetDefault(CefSettingsBase settings)
        {
            // A new GUID for each call keeps separate instances from sharing one cache directory.
            settings.CachePath = Path.Combine(CacheRootPath(), Guid.NewGuid().ToString());
            CachePath = settings.CachePath;
            settings.IgnoreCertificateErrors = false;
            settings.CefCommandLineArgs.Add("disable-gpu", "1");
            settings.CefCommandLineArgs.Add("disable-gpu-compositing", "1");
            settings.CefCommandLineArgs.Add("enable-begin-frame-scheduling", "1");
            settings.CefCommandLineArgs.Add("disable-gpu-vsync", "1");
            settings.CefCommandLineArgs.Add("disable-gpu-shader-disk-cache", "1");
            settings.LogSeverity = LogSeverity.Disable;
            settings.CefCommandLineArgs.Add("disable-direct-write", "1");
            settings.DisableGpuAcceleration();
        }

        public static Task RemoveOldCacheDirectoriesAsync()
        {
            return Task.Run(delegate
            {
                foreach (string item in Directory.GetFiles(CacheRootPath(), "*.DEL"))
                {
                    // A failure on one marker skips only that entry; the loop continues with the
                    // rest.
                    try
                    {
                        // The marker's name without its extension is the directory name, e.g.
                        // "<guid>.DEL" names the directory "<guid>".
                        string fileName = Path.GetFileNameWithoutExtension(item);
                        File.Delete(item);
                        Directory.Delete(Path.Combine(CacheRootPath(), fileName), true);
                    }
                    catch
                    {
                    }
                }
            });
        }

        private static string CacheRootPath()
        {
            return Path.Combine(Path.GetTempPath(), "GB_CEF_Cache");
        }

        public static void MarkShutdown()
        {
            try
            {
                File.Create(CachePath + ".DEL");
            }
            catch
            {
            }
        }
    }
}
