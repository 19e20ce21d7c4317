using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;
using System.Collections.Generic;


namespace VELVORA.GEObüro.IO
{
    public class PlugInLoader
    {
        #region Fields

        private static Dictionary<string, Assembly> assemblyHashTable = new Dictionary<string, Assembly>();

        #endregion


        #region Properties

        /// <summary>
        /// Liefert die geladenen Assemblies als Array zurück.
        /// </summary>
        public static Assembly[] LoadedAssembly
        {
            get
            {
                List<Assembly> al = new List<Assembly>(assemblyHashTable.Values);
                return al.ToArray();
            }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Liefert die bereits geladene Assembly mit dem angegebenen Dateinamen. Wird keine Assembly unter dem angegebenen
        /// Namen gefunden, so wird null zurückgeliefert.
        /// </summary>
        public static Assembly GetLoadedAssembly(string file)
        {
            Assembly assembly;
            assemblyHashTable.TryGetValue(file, out assembly);
            return assembly;
        }

        /// <summary>
        /// Lädt alle Assemblies, die das angegebene Interface implementieren.
        /// </summary>
        public static ArrayList LoadPlugIns(string path, Type loadableType)
        {
            return LoadPlugIns(path, "*.DLL", loadableType);
        }

        /// <summary>
        /// Lädt alle Assemblies in das aufrufende Programm, die sich im übergebenen Verzeichnis
        /// befinden und das ILoadable - Interface implementieren.
        /// </summary>
        public static ArrayList LoadPlugIns(string path)
        {
            return LoadPlugIns(path, "*.DLL", typeof(ILoadable));
        }

        /// <summary>
        /// Lädt alle Assemblies in das aufrufende Programm, die sich im übergebenen Verzeichnis
        /// befinden, dem übergebenen Suchmuster entsprechen und das ILoadable - Interface implementieren.
        /// </summary>
        /// <param name="path">Der absolute Pfad, in dem nach PlugIns gesucht werden soll.</param>
        /// <param name="pattern">Das Suchmuster, nach dem gesucht werden soll.</param>
        public static ArrayList LoadPlugIns(string path, string pattern, bool reiseLizenziert, bool terminLizenziert)
        {
            return LoadPlugIns(path, pattern, typeof(ILoadable));
        }

        /// <summary>
        /// Lädt alle PlugIns des Typs T aus den Assemblies, die dem Suchmuster entsprechen.
        /// </summary>
        public static IEnumerable<T> LoadPlugIns<T>(string path, string pattern, Func<string, bool> loadAllowed = null)
        {
            return LoadPlugIns(path, pattern, typeof(T), loadAllowed).Cast<T>();
        }

        /// <summary>
        /// Lädt alle Assemblies in das aufrufende Programm, die sich im übergebenen Verzeichnis
        /// befinden, dem übergebenen gültigen Suchmuster entsprechen und das ebenfalls übergebene Interface implementieren.
        /// </summary>
        /// <param name="path">Der absolute Pfad, in dem nach Plugins gesucht werden soll.</param>
        /// <param name="pattern">Das gültige Suchmuster, dem die zu ladenden Assemblies entsprechen sollen bzw. entsprechen.</param>
        /// <param name="type">Das Interface, das die Assemblies implementieren.</param>
        /// <param name="loadAllowed">Prüft, ob die gefundene Datei geladen werden darf.</param>
        public static ArrayList LoadPlugIns(string path, string pattern, Type type, Func<string, bool> loadAllowed = null)
        {
            ArrayList retVal = new ArrayList();


            if (!Directory.Exists(path))
            {
                return retVal;
            }

            string[] paths = Directory.GetFiles(path, pattern);

            StringBuilder errors = new StringBuilder();
            // Einlesen der Plugins:
            foreach (string file in paths)
            {
                if (loadAllowed == null || loadAllowed.Invoke(file))
                {

                    try
                    {
                        Assembly assembly;
                        if (assemblyHashTable.ContainsKey(file))
                        {
                            assembly = assemblyHashTable[file];
                        }
                        else
                        {
                            assembly = Assembly.LoadFrom(file);
                            assemblyHashTable.Add(file, assembly);
                        }

                        foreach (Type type2 in assembly.GetExportedTypes())
                        {
                            if (type2.IsPublic && type2.IsClass && type2.GetInterface(type.FullName) != null)
                            {
                                object plugIn = assembly.CreateInstance(type2.FullName);
                                retVal.Add(plugIn);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        while (ex.InnerException != null)
                        {
                            ex = ex.InnerException;
                        }
                        errors.AppendLine("Fehler beim Laden von " + file);
                        errors.AppendLine(ex.Message + ex.StackTrace);
                    }
                }

            }

            return retVal;
        }

        #endregion
    }
}
