/*
 * Gathers diagnostic text about the running program and its machine. GetEinstellungen lists the
 * loaded modules, then walks the settings object by reflection, writing every public property as
 * Name=Value with nested objects and list items indented one space per level.
 * GetSystemInformationen writes version, user and licence-seat data. It then probes installed
 * office applications through COM, queries WMI for processor, memory modules and fixed disks, and
 * adds free memory, screen size and printers. The constructor prepares the shared memory counter
 * and the table that turns WMI processor family codes into names.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.IO;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using OLApplicationClass = Microsoft.Office.Interop.Outlook.ApplicationClass;
using ExcelApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace VELVORA.GEObüro
{
    /// <summary>
    /// Zusammenfassung für GEObüroInformation.
    /// </summary>
    public class GEObüroInformation
    {
        /// <summary>
        /// Created once in the constructor and read on every GetSystemInformationen call for the
        /// free-memory line, in megabytes.
        /// </summary>
        protected PerformanceCounter ramCounter;
        /// <summary>
        /// Managed layout for the structure passed to GetVersionEx; the caller must set
        /// dwOSVersionInfoSize to the struct's marshalled size before the call.
        /// </summary>
        public struct OSVERSIONINFO
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            /// <summary>
            /// Marshalled as an inline character buffer of 128 characters, which GetServicePack
            /// reads as the service pack text.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
        }

        [DllImport("kernel32.Dll")]
        public static extern short GetVersionEx(ref OSVERSIONINFO o);

        /// <summary>
        /// Maps a WMI processor Family code, stored as a boxed int key, to a display name; filled
        /// only in the constructor.
        /// </summary>
        private Hashtable ProcessorFamilyHash = new Hashtable();

        public GEObüroInformation()
        {
            // Category and counter name select the system's available memory in megabytes, read
            // later through NextValue.
            ramCounter = new PerformanceCounter("Memory", "Available MBytes");

            #region Processor
            // Intel-basierende Prozessoren(kompatible)
            ProcessorFamilyHash.Add(0x00000B, "Pentium® brand");
            ProcessorFamilyHash.Add(0x00000C, "Pentium® Pro");
            ProcessorFamilyHash.Add(0x00000D, "Pentium® II");
            ProcessorFamilyHash.Add(0x00000E, "Pentium® processor with MMX technology");
            ProcessorFamilyHash.Add(0x00000F, "Celeron™");
            ProcessorFamilyHash.Add(0x000010, "Pentium® II Xeon");

            ProcessorFamilyHash.Add(0x000011, "Pentium® III");

            ProcessorFamilyHash.Add(0x000012, "M1 Family");
            ProcessorFamilyHash.Add(0x000013, "M2 Family");
            ProcessorFamilyHash.Add(0x000018, "K5 Family");
            ProcessorFamilyHash.Add(0x000019, "K6 Family");
            ProcessorFamilyHash.Add(0x00001A, "K6-2");
            ProcessorFamilyHash.Add(0x00001B, "K6-3");
            ProcessorFamilyHash.Add(0x00001C, "AMD Athlon™ Processor Family");
            ProcessorFamilyHash.Add(0x00001D, "AMD® Duron™ Processor");
            ProcessorFamilyHash.Add(0x00001E, "AMD2900 Family");
            ProcessorFamilyHash.Add(0x00001F, "K6-2+");

            ProcessorFamilyHash.Add(0x000020, "Power PC Family");
            ProcessorFamilyHash.Add(0x000021, "Power PC 601");
            ProcessorFamilyHash.Add(0x000022, "Power PC 603");
            ProcessorFamilyHash.Add(0x000023, "Power PC 603+");
            ProcessorFamilyHash.Add(0x000024, "Power PC 604");
            ProcessorFamilyHash.Add(0x000025, "Power PC 620");
            ProcessorFamilyHash.Add(0x000026, "Power PC X704");
            ProcessorFamilyHash.Add(0x000027, "Power PC 750");

            ProcessorFamilyHash.Add(0x000082, "Itanium™ Processor");

            ProcessorFamilyHash.Add(0x0000B0, "Pentium® III Xeon™");
            ProcessorFamilyHash.Add(0x0000B1, "Pentium® III Processor with Intel® SpeedStep™ Technology");
            ProcessorFamilyHash.Add(0x0000B2, "Pentium® 4");
            ProcessorFamilyHash.Add(0x0000B3, "Intel® Xeon™");
            ProcessorFamilyHash.Add(0x0000B4, "AS400 Family");
            ProcessorFamilyHash.Add(0x0000B5, "Intel® Xeon™ processor MP");
            ProcessorFamilyHash.Add(0x0000B6, "AMD AthlonXP™ Family");
            ProcessorFamilyHash.Add(0x0000B7, "AMD AthlonMP™ Family");
            ProcessorFamilyHash.Add(0x0000B8, "Intel® Itanium® 2");
            ProcessorFamilyHash.Add(0x0000B9, "AMD Opteron™ Family");

            ProcessorFamilyHash.Add(0x0000BE, "K7");

            #endregion Processor
        }

        #region Ausgabe als String
        /// <summary>
        /// Any exception is written to the console, and the text gathered up to that point is still
        /// returned, so the result can be cut short but is never null.
        /// </summary>
        public string GetEinstellungen()
        {
            StringBuilder builder = new StringBuilder();
            try
            {
                builder.Append("GEObüro Einstellungen");
                builder.Append(System.Environment.NewLine);
                builder.Append("=====================");
                builder.Append(System.Environment.NewLine);
                builder.Append(System.Environment.NewLine);
                // The module section, header included, appears only when at least one module is
                // loaded.
                if (GEObüroMain.gbform.Module.Count > 0)
                {
                    builder.Append("Geladene Module:");
                    builder.Append(System.Environment.NewLine);
                    foreach (ILoadable module in GEObüroMain.gbform.Module)
                    {
                        builder.Append(' ');
                        builder.Append(module);
                        builder.Append(System.Environment.NewLine);
                    }
                    builder.Append(System.Environment.NewLine);
                }

                if (GEObüroMain.GBEinstellungen != null)
                {
                    builder.Append(System.Environment.NewLine);
                    builder.Append("GEObüroEinstellungen:");
                    builder.Append(System.Environment.NewLine);
                    fillPropertyValue(builder, GEObüroMain.GBEinstellungen, 0);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Writes each public property of obj as Name=Value, preceded by one space per nesting
        /// level. A list value has each element written one level deeper. A null obj writes
        /// nothing, which ends the descent. Example: at level 0, a property A whose value has a
        /// property B equal to 5 gives "A=&lt;value text&gt;" and then " B=5".
        /// </summary>
        private void fillPropertyValue(StringBuilder builder, object obj, int verschachtelungsEbene)
        {
            if (obj != null)
            {
                foreach (PropertyInfo myProperty in obj.GetType().GetProperties())
                {
                    object propVal = myProperty.GetValue(obj, null);
                    builder.Append(' ', verschachtelungsEbene);
                    builder.Append(myProperty.Name);
                    builder.Append("=");
                    builder.Append(propVal);
                    builder.Append(System.Environment.NewLine);
                    // The list check runs on the runtime value, so a list held in a property
                    // declared as object is still expanded.
                    if (propVal is IList)
                    {
                        foreach (object item in (IList)propVal)
                        {
                            fillPropertyValue(builder, item, verschachtelungsEbene + 1);
                        }
                    }
                    else if (myProperty.PropertyType.IsClass && myProperty.PropertyType != typeof(string) && myProperty.PropertyType != typeof(object))
                    {
                        // Reached only for class-typed properties other than string and object;
                        // strings are excluded so their own properties are not walked, and value
                        // types are only printed.
                        object vonEbene1 = propVal;
                        fillPropertyValue(builder, vonEbene1, verschachtelungsEbene + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Gibt die Systeminformationen als String zurück
        /// </summary>
        public string GetSystemInformationen()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("System Informationen");
            builder.Append(System.Environment.NewLine);
            builder.Append("====================");
            builder.Append(System.Environment.NewLine);
            builder.Append(System.Environment.NewLine);

            // Application.ProductName comes from the assembly's product attribute and labels both
            // this version line and the program's own user name line.
            builder.Append(Application.ProductName + " Version: ");
            builder.Append(GEObüroMain.Version);
            builder.Append(System.Environment.NewLine);

            builder.Append("Computername: ");
            builder.Append(System.Environment.MachineName);
            builder.Append(System.Environment.NewLine);
            builder.Append("Benutzername: ");
            builder.Append(System.Environment.UserName);
            builder.Append(System.Environment.NewLine);
            builder.Append(Application.ProductName + "-Benutzername: ");
            builder.Append(GEObüroMain.UserName);
            builder.Append(System.Environment.NewLine);
            builder.Append(string.Format("Computer, an denen gerade in {0} gearbeitet wird: ", Application.ProductName));
            builder.Append(System.Environment.NewLine);
            // Seats from three licence keys are listed one after another under a single heading,
            // each name indented three spaces; nothing here removes names that appear under more
            // than one key.
            foreach (string str in GEObüroMain.LizenzManager.Lizenz.ListComputers("BSGRUND"))
            {
                builder.Append("   ");
                builder.Append(str);
                builder.Append(System.Environment.NewLine);
            }
            foreach (string str in GEObüroMain.LizenzManager.Lizenz.ListComputers("BSLIZENZ"))
            {
                builder.Append("   ");
                builder.Append(str);
                builder.Append(System.Environment.NewLine);
            }
            foreach (string str in GEObüroMain.LizenzManager.Lizenz.ListComputers("BSLIZX"))
            {
                builder.Append("   ");
                builder.Append(str);
                builder.Append(System.Environment.NewLine);
            }

            builder.Append(System.Environment.NewLine);

            builder.Append("OS: ");
            builder.Append(System.Environment.OSVersion);
            builder.Append(System.Environment.NewLine);
            builder.Append("ServicePack : ");
            builder.Append(GetServicePack());
            builder.Append(System.Environment.NewLine);

            // A missing registry key skips the line; the using block disposes the key after
            // reading.
            using (RegistryKey version = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Internet Explorer"))
            {
                if (version != null)
                {
                    builder.Append("Internet Explorer: ");
                    builder.Append(version.GetValue("Version"));
                    builder.Append(System.Environment.NewLine);
                }
            }

            builder.Append(".NET: ");
            builder.Append(System.Environment.Version);
            builder.Append(System.Environment.NewLine);
            using (RegistryKey version = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\DataAccess"))
            {
                if (version != null)
                {
                    builder.Append("MDAC Version: ");
                    builder.Append(version.GetValue("FullInstallVer"));
                    builder.Append(System.Environment.NewLine);
                }
            }


            // Each office probe is wrapped so that any failure, from a missing COM registration to
            // a failed Version read, writes "nicht installiert" instead of a version.
            builder.Append("Word: ");
            try
            {
                // The word processor is always started anew, then quit without saving and its COM
                // reference released, so the probe closes the instance it started.
                var appWord = new Microsoft.Office.Interop.Word.ApplicationClass();
                builder.Append("V");
                builder.Append(appWord.Version);

                object safeWordChanges = false;
                object missing = System.Reflection.Missing.Value;
                appWord.Quit(ref safeWordChanges, ref missing, ref missing);
                Marshal.ReleaseComObject(appWord);
                appWord = null;
            }
            catch
            {
                builder.Append("nicht installiert");
            }
            builder.Append(System.Environment.NewLine);
            builder.Append("Excel: ");
            try
            {
                Microsoft.Office.Interop.Excel.Application oXL;
                try
                {
                    // A running spreadsheet instance is reused when one is found; otherwise a new
                    // one is created. Either way the reference is released afterwards without
                    // calling Quit.
                    oXL = Marshal.GetActiveObject("Excel.Application") as Microsoft.Office.Interop.Excel.Application;
                }
                catch
                {
                    oXL = new ExcelApplicationClass();
                }
                builder.Append("V");
                builder.Append(oXL.Version);

                // Clean up XL stuff
                Marshal.ReleaseComObject(oXL);
                oXL = null;
            }
            catch
            {
                builder.Append("nicht installiert");
            }
            builder.Append(System.Environment.NewLine);
            builder.Append("Outlook: ");
            try
            {
                Microsoft.Office.Interop.Outlook.Application oApp;
                try
                {
                    // Same reuse-or-create pattern as above, applied to the mail client.
                    oApp = Marshal.GetActiveObject("Outlook.Application") as Microsoft.Office.Interop.Outlook.Application;
                }
                catch
                {
                    oApp = new OLApplicationClass();
                }
                builder.Append("V");
                builder.Append(oApp.Version);

                Marshal.ReleaseComObject(oApp);
                oApp = null;
            }
            catch
            {
                builder.Append("nicht installiert");
            }
            builder.Append(System.Environment.NewLine);

            // One CPU line is written per Win32_Processor instance, so a machine with two sockets
            // gets two lines.
            ManagementObjectSearcher processorSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Processor");
            foreach (ManagementObject processor in processorSearcher.Get())
            {
                builder.Append("CPU: ");
                object family = processor["Family"];
                // WMI delivers Family as an unsigned 16-bit value; converting it to int is what
                // lets it match the int keys, since a boxed ushort does not equal a boxed int. An
                // unknown code looks up null, which appends nothing.
                if (family != null)
                    family = Convert.ToInt32(family);
                builder.Append(ProcessorFamilyHash[family]);
                builder.Append(" ");
                builder.Append("Speed: ");
                builder.Append(processor["CurrentClockSpeed"]);
                builder.Append("Mhz");
                builder.Append(System.Environment.NewLine);
            }
            // One RAM line per installed memory module, each in whole megabytes, so the total is
            // the sum of these lines.
            ManagementObjectSearcher memSearcher = new ManagementObjectSearcher("SELECT Capacity FROM Win32_PhysicalMemory");
            foreach (ManagementObject PhysicalMemory in memSearcher.Get())
            {
                builder.Append("RAM: ");
                builder.Append(inMB(PhysicalMemory["Capacity"]));
                builder.Append("MB");
                builder.Append(System.Environment.NewLine);
            }
            builder.Append("RAM frei: ");
            // NextValue returns the counter's current reading as a float.
            builder.Append(ramCounter.NextValue());
            builder.Append("MB");
            builder.Append(System.Environment.NewLine);

            // DriveType 3 limits the query to local fixed disks; removable, network and optical
            // drives are left out.
            ManagementObjectSearcher LogicalDiskSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk WHERE DriveType = 3");
            foreach (ManagementObject LogicalDisk in LogicalDiskSearcher.Get())
            {
                builder.Append("Festplatte: ");
                builder.Append(LogicalDisk["VolumeName"]);
                builder.Append(" | Name:");
                builder.Append(LogicalDisk["Name"]);
                builder.Append(" | FS:");
                builder.Append(LogicalDisk["FileSystem"]);
                builder.Append(" | Freier Speicher:");
                builder.Append(inMB(LogicalDisk["FreeSpace"]));
                builder.Append("MB | Status:");
                builder.Append(LogicalDisk["Status"]);
                builder.Append(System.Environment.NewLine);
            }
            // Bounds of the screen that shows the main form, so with several monitors only that
            // monitor's resolution is reported.
            Rectangle bounds = Screen.GetBounds(GEObüroMain.gbform);
            builder.Append("Bildschirmauflösung: ");
            builder.Append(bounds.Width);
            builder.Append("x");
            builder.Append(bounds.Height);
            builder.Append(System.Environment.NewLine);

            builder.Append("Installierte Drucker: ");
            builder.Append(System.Environment.NewLine);
            foreach (string drucker in PrinterSettings.InstalledPrinters)
            {
                builder.Append("   ");
                builder.Append(drucker);
                builder.Append(System.Environment.NewLine);
            }

            return builder.ToString();
        }
        #endregion Ausgabe als String

        /// <summary>
        /// Integer division by 1024 twice truncates: 1,610,612,736 bytes gives 1536, anything under
        /// one megabyte gives 0, and a null WMI value also gives 0.
        /// </summary>
        private long inMB(object _byte)
        {
            long gb = 0;
            if (_byte != null)
                gb = Convert.ToInt64(_byte) / 1024 / 1024;

            return gb;
        }





        /// <summary>
        /// The size field must be set before GetVersionEx fills the structure in place; an empty
        /// service pack text yields the fixed no-service-pack message.
        /// </summary>
        public static string GetServicePack()
        {
            OSVERSIONINFO oSVersionInfo = new OSVERSIONINFO();
            oSVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFO));

            GetVersionEx(ref oSVersionInfo);

            if (oSVersionInfo.szCSDVersion == "")
            {
                return "No Service Pack Installed";
            }
            else
            {
                return oSVersionInfo.szCSDVersion;
            }
        }
    }
}
