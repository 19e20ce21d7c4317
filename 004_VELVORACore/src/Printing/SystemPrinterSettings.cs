using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace VELVORA.Core.Printing
{
  /// <summary>
  /// The printer settings of the system that programs printing on their own (the word processor)
  /// use: the default printer and the current user's default settings of each printer, kept by the
  /// print spooler as a DEVMODE. Reading goes through the framework's PrinterSettings; writing and
  /// the driver's properties dialog go to the Windows spooler (winspool).
  /// </summary>
  public class SystemPrinterSettings
  {
    private const int PRINTER_ACCESS_USE = 0x8;
    private const int DM_OUT_BUFFER = 2;
    private const int DM_IN_PROMPT = 4;
    private const int DM_IN_BUFFER = 8;
    private const int IDOK = 1;

    private const int DM_ORIENTATION = 0x1;
    private const int DM_COPIES = 0x100;
    private const int DM_DEFAULTSOURCE = 0x200;
    private const int DM_DUPLEX = 0x1000;

    // Offsets in DEVMODEW, after dmDeviceName (32 wide characters).
    private const int OffsetFields = 72;
    private const int OffsetOrientation = 76;
    private const int OffsetCopies = 86;
    private const int OffsetDefaultSource = 88;
    private const int OffsetDuplex = 94;

    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool GetDefaultPrinter(System.Text.StringBuilder buffer, ref int size);

    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool SetDefaultPrinter(string name);

    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool OpenPrinter(string name, out IntPtr printer, ref PRINTER_DEFAULTS defaults);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool ClosePrinter(IntPtr printer);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool SetPrinter(IntPtr printer, int level, ref PRINTER_INFO_9 info, int command);

    [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern int DocumentProperties(IntPtr window, IntPtr printer, string deviceName, IntPtr devModeOut, IntPtr devModeIn, int mode);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GlobalLock(IntPtr handle);

    [DllImport("kernel32.dll")]
    private static extern bool GlobalUnlock(IntPtr handle);

    [DllImport("kernel32.dll")]
    private static extern IntPtr GlobalFree(IntPtr handle);

    /// <summary>
    /// The name of the system's default printer; setting it makes the named printer the default.
    /// </summary>
    public string DefaultPrinterName
    {
      get
      {
        if (Environment.OSVersion.Platform == PlatformID.Win32NT)
        {
          int size = 0;
          GetDefaultPrinter(null, ref size);
          var buffer = new System.Text.StringBuilder(size);
          if (size > 0 && GetDefaultPrinter(buffer, ref size))
            return buffer.ToString();
        }
        return new PrinterSettings().PrinterName;
      }
      set
      {
        if (!SetDefaultPrinter(value))
          throw new InvalidOperationException(string.Format("Der Drucker '{0}' kann nicht als Standarddrucker eingestellt werden (Fehler {1}).", value, Marshal.GetLastWin32Error()));
      }
    }

    /// <summary>
    /// The current default settings of the printer.
    /// </summary>
    public PrinterData GetPrinterData(string printerName)
    {
      var settings = new PrinterSettings { PrinterName = printerName };
      PageSettings page = settings.DefaultPageSettings;
      return new PrinterData
      {
        Orientation = page.Landscape ? PageOrientation.Landscape : PageOrientation.Portrait,
        Size = page.PaperSize,
        source = page.PaperSource.Kind,
        Duplex = settings.CanDuplex && settings.Duplex != Duplex.Default ? (PageDuplex)(int)settings.Duplex : PageDuplex.NotSet,
        Copies = settings.Copies
      };
    }

    /// <summary>
    /// Makes orientation, paper source, duplex and copies the printer's default settings for the
    /// current user. False when the spooler refuses them.
    /// </summary>
    public bool ApplyPrinterData(string printerName, PrinterData printerData)
    {
      var settings = new PrinterSettings { PrinterName = printerName };
      IntPtr devMode = settings.GetHdevmode(settings.DefaultPageSettings);
      try
      {
        IntPtr p = GlobalLock(devMode);
        try
        {
          int fields = Marshal.ReadInt32(p, OffsetFields) | DM_ORIENTATION | DM_COPIES | DM_DEFAULTSOURCE;
          Marshal.WriteInt16(p, OffsetOrientation, (short)printerData.Orientation);
          Marshal.WriteInt16(p, OffsetCopies, (short)Math.Max(1, printerData.Copies));
          Marshal.WriteInt16(p, OffsetDefaultSource, (short)printerData.source);
          if (printerData.Duplex != PageDuplex.NotSet)
          {
            Marshal.WriteInt16(p, OffsetDuplex, (short)printerData.Duplex);
            fields |= DM_DUPLEX;
          }
          Marshal.WriteInt32(p, OffsetFields, fields);
        }
        finally
        {
          GlobalUnlock(devMode);
        }
        return SetUserDevMode(printerName, devMode);
      }
      finally
      {
        GlobalFree(devMode);
      }
    }

    /// <summary>
    /// Makes the settings (with their page settings) the printer's default settings for the current
    /// user. False when the spooler refuses them.
    /// </summary>
    public bool ApplyPrinterData(PrinterSettings printerSettings)
    {
      IntPtr devMode = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);
      try
      {
        return SetUserDevMode(printerSettings.PrinterName, devMode);
      }
      finally
      {
        GlobalFree(devMode);
      }
    }

    /// <summary>
    /// Shows the printer driver's properties dialog for the settings, owned by the window; when the
    /// user confirms it, the settings take the values chosen and true is returned.
    /// </summary>
    public bool ShowPrinterProperties(PrinterSettings printerSettings, IntPtr window)
    {
      IntPtr printer = Open(printerSettings.PrinterName);
      IntPtr devModeIn = printerSettings.GetHdevmode(printerSettings.DefaultPageSettings);
      IntPtr devModeOut = IntPtr.Zero;
      try
      {
        int size = DocumentProperties(window, printer, printerSettings.PrinterName, IntPtr.Zero, IntPtr.Zero, 0);
        if (size <= 0)
          return false;
        devModeOut = Marshal.AllocHGlobal(size);
        IntPtr pIn = GlobalLock(devModeIn);
        int ergebnis;
        try
        {
          ergebnis = DocumentProperties(window, printer, printerSettings.PrinterName, devModeOut, pIn, DM_IN_BUFFER | DM_IN_PROMPT | DM_OUT_BUFFER);
        }
        finally
        {
          GlobalUnlock(devModeIn);
        }
        if (ergebnis != IDOK)
          return false;
        printerSettings.SetHdevmode(devModeOut);
        printerSettings.DefaultPageSettings.SetHdevmode(devModeOut);
        return true;
      }
      finally
      {
        if (devModeOut != IntPtr.Zero)
          Marshal.FreeHGlobal(devModeOut);
        GlobalFree(devModeIn);
        ClosePrinter(printer);
      }
    }

    private static IntPtr Open(string printerName)
    {
      var defaults = new PRINTER_DEFAULTS { DesiredAccess = PRINTER_ACCESS_USE };
      if (!OpenPrinter(printerName, out IntPtr printer, ref defaults))
        throw new InvalidOperationException(string.Format("Der Drucker '{0}' kann nicht geöffnet werden (Fehler {1}).", printerName, Marshal.GetLastWin32Error()));
      return printer;
    }

    private static bool SetUserDevMode(string printerName, IntPtr devMode)
    {
      IntPtr printer = Open(printerName);
      try
      {
        IntPtr p = GlobalLock(devMode);
        try
        {
          var info = new PRINTER_INFO_9 { pDevMode = p };
          return SetPrinter(printer, 9, ref info, 0);
        }
        finally
        {
          GlobalUnlock(devMode);
        }
      }
      finally
      {
        ClosePrinter(printer);
      }
    }
  }
}
