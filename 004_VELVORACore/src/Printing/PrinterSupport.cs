/*
 * Declares Win32 printing interop types: orientation and duplex codes with DEVMODE values,
 * PRINTER_INFO structures laid out for marshaling, and PRINTER_CHANGE notification flags. Each
 * enum repeats a Win32 constant under a readable alias with the same number, so both names convert
 * to one value and ToString may return either. PrinterData bundles orientation, paper size,
 * source, duplex and copy count as a plain value type.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

namespace VELVORA.Core.Printing
{
  public enum PageOrientation
  {
    DMORIENT_PORTRAIT = 1,
    DMORIENT_LANDSCAPE = 2,
    /// <summary>
    /// Portrait equals 1 and Landscape equals 2, so a cast from a DEVMODE orientation field maps
    /// straight to these names.
    /// </summary>
    Portrait = DMORIENT_PORTRAIT,
    Landscape = DMORIENT_LANDSCAPE
  }

  /// <summary>
  /// NotSet: the printer has no duplex unit or does not tell. Vertical (long side for portrait pages)
  /// and horizontal (short side for portrait, long side for landscape pages) as in DEVMODE.
  /// </summary>
  public enum PageDuplex
  {
    DMDUP_UNDEFINED = 0,
    DMDUP_SIMPLEX = 1,
    DMDUP_VERTICAL = 2,
    DMDUP_HORIZONTAL = 3,
    NotSet = DMDUP_UNDEFINED,
    Off = DMDUP_SIMPLEX,
    LandscapeDuplexOnLongSide = DMDUP_VERTICAL,
    PortraitDuplexOnShortSide = DMDUP_HORIZONTAL
  }

  /// <summary>
  /// Sequential layout keeps the Win32 field order, and the LPStr fields marshal as ANSI strings,
  /// so this matches the ANSI form of the structure.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
  internal struct PRINTER_INFO_2
  {
    [MarshalAs(UnmanagedType.LPStr)]
    public string pServerName;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pPrinterName;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pShareName;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pPortName;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pDriverName;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pComment;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pLocation;

    /// <summary>
    /// Kept as a raw pointer, so the DEVMODE contents are not marshaled with this struct and must
    /// be read from the pointer separately.
    /// </summary>
    public IntPtr pDevMode;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pSepFile;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pPrintProcessor;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pDatatype;

    [MarshalAs(UnmanagedType.LPStr)]
    public string pParameters;

    public IntPtr pSecurityDescriptor;

    public Int32 Attributes;
    public Int32 Priority;
    public Int32 DefaultPriority;
    public Int32 StartTime;
    public Int32 UntilTime;
    public Int32 Status;
    public Int32 cJobs;
    public Int32 AveragePPM;
  }

  [StructLayout(LayoutKind.Sequential)]
  internal struct PRINTER_INFO_9
  {
    /// <summary>
    /// The only member of PRINTER_INFO_9, which holds a pointer to the per-user DEVMODE.
    /// </summary>
    public IntPtr pDevMode;
  }

  [StructLayout(LayoutKind.Sequential)]
  public struct PRINTER_DEFAULTS
  {
    public Int32 pDatatype;
    public Int32 pDevMode;
    /// <summary>
    /// Carries the access mask requested when a printer is opened.
    /// </summary>
    public Int32 DesiredAccess;
  }

  public struct PrinterData
  {
    public PageOrientation Orientation;
    public PaperSize Size;
    public PaperSourceKind source;
    public PageDuplex Duplex;
    public int Copies;
  }

  /// <summary>
  /// Each flag is a single bit; the general masks combine them, e.g. PRINTER_CHANGE_FORM 0x00070000
  /// = ADD 0x10000 | SET 0x20000 | DELETE 0x40000.
  /// </summary>
  public enum Printer_Change_Notification_Form_Flags : int
  {
    PRINTER_CHANGE_ADD_FORM = 0x00010000,
    PRINTER_CHANGE_SET_FORM = 0x00020000,
    PRINTER_CHANGE_DELETE_FORM = 0x00040000,
  }

  public enum Printer_Change_Notification_Port_Flags : int
  {
    PRINTER_CHANGE_ADD_PORT = 0x00100000,
    PRINTER_CHANGE_CONFIGURE_PORT = 0x00200000,
    PRINTER_CHANGE_DELETE_PORT = 0x00400000,
  }

  public enum Printer_Change_Notification_Job_Flags : int
  {
    PRINTER_CHANGE_ADD_JOB = 0x00000100,
    PRINTER_CHANGE_SET_JOB = 0x00000200,
    PRINTER_CHANGE_DELETE_JOB = 0x00000400,
    PRINTER_CHANGE_WRITE_JOB = 0x00000800,
  }

  public enum Printer_Change_Notification_Printer_Flags : int
  {
    PRINTER_CHANGE_ADD_PRINTER = 0x00000001,
    PRINTER_CHANGE_SET_PRINTER = 0x00000002,
    PRINTER_CHANGE_DELETE_PRINTER = 0x00000004,
    PRINTER_CHANGE_FAILED_CONNECTION_PRINTER = 0x00000008,
  }

  /// <summary>
  /// Masks over the single-bit flags: PRINTER_CHANGE_PRINTER 0xFF covers the printer bits 0x01 to
  /// 0x08 and the rest of the low byte, and PRINTER_CHANGE_JOB 0xFF00 covers the job bits 0x100 to
  /// 0x800 the same way.
  /// </summary>
  public enum Printer_Change_Notification_General_Flags : int
  {

    /// <summary>
    /// Принтер + Ошибка подключения
    /// </summary>
    PRINTER_CHANGE_PRINTER = 0x000000FF,

    /// <summary>
    /// Джоб
    /// </summary>
    PRINTER_CHANGE_JOB = 0x0000FF00,

    /// <summary>
    /// Форма
    /// </summary>
    PRINTER_CHANGE_FORM = 0x00070000,

    /// <summary>
    /// Порт
    /// </summary>
    PRINTER_CHANGE_PORT = 0x00700000,

    /// <summary>
    /// Драйвер печати
    /// </summary>
    PRINTER_CHANGE_PRINTER_DRIVER = 0x70000000,

    /// <summary>
    /// Обработчик печати
    /// </summary>
    PRINTER_CHANGE_PRINT_PROCESSOR = 0x07000000,
  }

  /// <summary>
  /// The three bits 0x10000000, 0x20000000 and 0x40000000 together make
  /// PRINTER_CHANGE_PRINTER_DRIVER, 0x70000000.
  /// </summary>
  public enum Printer_Change_Notification_Driver_Flags : int
  {
    PRINTER_CHANGE_ADD_PRINTER_DRIVER = 0x10000000,
    PRINTER_CHANGE_SET_PRINTER_DRIVER = 0x20000000,
    PRINTER_CHANGE_DELETE_PRINTER_DRIVER = 0x40000000,
  }

  /// <summary>
  /// PRINTER_CHANGE_PRINT_PROCESSOR, 0x07000000, also includes 0x02000000, which has no member in
  /// this enum.
  /// </summary>
  public enum Printer_Change_Notification_Processor_Flags : int
  {
    PRINTER_CHANGE_ADD_PRINT_PROCESSOR = 0x01000000,
    PRINTER_CHANGE_DELETE_PRINT_PROCESSOR = 0x04000000,
  }
}
