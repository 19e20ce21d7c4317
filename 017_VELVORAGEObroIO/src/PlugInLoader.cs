/*
 * Loads assemblies from a folder and creates an instance of each public class in them that
 * implements the requested interface. LoadPlugIns filters the file list, loads the files in
 * parallel, adds the loaded assemblies to the static LoadedAssemblies list, and then scans the
 * exported types in parallel. A load or scan failure does not stop the run; it is appended to the
 * static Errors text, which grows across calls just like LoadedAssemblies. Because the loops run
 * in parallel, the order of the returned plugins is not fixed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace VELVORA.GEObüro.IO
{
    public class PlugInLoader
    {
        /// <summary>
        /// Writes are locked because the parallel loops may report errors at the same time, and
        /// StringBuilder is not thread-safe.
        /// </summary>
        private static readonly StringBuilder errors = new StringBuilder();
        private static List<Assembly> loadedAssemblies = new List<Assembly>();
        public static StringBuilder Errors => errors;
        public static List<Assembly> LoadedAssemblies => loadedAssemblies;
        public static IEnumerable<T> LoadPlugIns<T>(string path)
        {
            return LoadPlugIns<T>(path, "*.DLL");
        }

        public static IEnumerable<ILoadable> LoadPlugIns(string path)
        {
            return LoadPlugIns<ILoadable>(path, "*.DLL");
        }

        public static IEnumerable<ILoadable> LoadPlugIns(string path, string pattern, bool reiseLizenziert, bool terminLizenziert)
        {
            return LoadPlugIns<ILoadable>(path, pattern);
        }


        public static IEnumerable<T> LoadPlugIns<T>(string path, string pattern, Func<string, bool> loadAllowed = null)
        {
            // A missing folder returns an empty result without touching LoadedAssemblies or
            // Errors.
            if (!Directory.Exists(path))
            {
                return new T[0];
            }

            ConcurrentQueue<Assembly> assemblies = LoadAssemblies(path, pattern, loadAllowed);

            LoadedAssemblies.AddRange(assemblies);

            return CreateInstancesFromType<T>(assemblies).ToArray();
        }

        private static ConcurrentQueue<Assembly> LoadAssemblies(string path, string pattern, Func<string, bool> loadAllowed)
        {
            // A null loadAllowed admits every file that matches the pattern.
            string[] files = Directory.GetFiles(path, pattern).Where(file => loadAllowed?.Invoke(file) ?? true).Distinct().ToArray();

            ConcurrentQueue<Assembly> assemblies = new ConcurrentQueue<Assembly>();

            Parallel.ForEach<string>(files, file =>
            {
                try
                {
                    var assembly = Assembly.LoadFrom(file);
                    assemblies.Enqueue(assembly);
                }
                catch (Exception e)
                {
                    // Only the innermost exception's message and stack trace are logged.
                    while (e.InnerException != null)
                        e = e.InnerException;

                    lock (errors)
                    {
                        errors.AppendLine("Fehler beim Laden von " + file +
                                  "\r\n" + e.Message + e.StackTrace);
                    }
                }
            });

            return assemblies;
        }

        private static ConcurrentQueue<T> CreateInstancesFromType<T>(ConcurrentQueue<Assembly> assemblies)
        {
            string fullNameOfSearchedInterface = typeof(T).FullName;

            ConcurrentQueue<T> objectsOfInterfaceType = new ConcurrentQueue<T>();

            Parallel.ForEach<Assembly>(assemblies, assembly =>
            {
                try
                {
                    Parallel.ForEach<Type>(assembly.GetExportedTypes(), t =>
                    {
                        // T is expected to be an interface: matching goes by its full name, so a T
                        // that is not an interface finds nothing. CreateInstance needs a public
                        // parameterless constructor.
                        if (t.IsPublic && t.IsClass && t.GetInterface(fullNameOfSearchedInterface) != null)
                        {
                            var plugin = default(T);
                            plugin = (T)assembly.CreateInstance(t.FullName);
                            objectsOfInterfaceType.Enqueue(plugin);
                        }
                    });
                }
                catch (Exception e)
                {
                    // This is reached when any type of this assembly fails to be created.
                    // Instances already queued from the assembly stay in the result.
                    while (e.InnerException != null)
                        e = e.InnerException;

                    lock (errors)
                    {
                        errors.AppendLine("Fehler beim Durchsuchen von " + assembly.FullName +
                                  "\r\n" + e.Message + e.StackTrace);
                    }
                }
            });
            
            return objectsOfInterfaceType;
        }
    }
}
