#region Win32API-Enums

namespace VELVORA.Core.Forms.Win32API
{
    #region ActivateState enum

    public enum ActivateState
    {
        WA_INACTIVE,
        WA_ACTIVE,
        WA_CLICKACTIVE
    }

    #endregion

    #region AlphaFlags enum

    /// <summary>
    /// Byte-sized to match the single-byte alpha format field of BLENDFUNCTION.
    /// </summary>
    public enum AlphaFlags : byte
    {
        AC_SRC_OVER = 0x00,
        AC_SRC_ALPHA = 0x01
    }

    #endregion

    #region BackgroundMode enum

    public enum BackgroundMode
    {
        TRANSPARENT = 1,
        OPAQUE = 2,
    }

    #endregion

    #region ComboBoxMessages enum

    public enum ComboBoxMessages
    {
        #region Public

        /// <summary>
        /// Determines whether the list box of a combo box is dropped down.
        /// </summary>
        CB_GETDROPPEDSTATE = 0x157,

        #endregion
    }

    #endregion

    #region CommonControlInitFlags enum

    public enum CommonControlInitFlags
    {
        ICC_LISTVIEW_CLASSES = 0x00000001, // listview, header
        ICC_TREEVIEW_CLASSES = 0x00000002, // treeview, tooltip
        ICC_BAR_CLASSES = 0x00000004, // toolbar, statusbar, trkbar, tooltip
        ICC_TAB_CLASSES = 0x00000008, // tab, tooltip
        ICC_UPDOWN_CLASS = 0x00000010, // updown
        ICC_PROGRESS_CLASS = 0x00000020, // progress
        ICC_HOTKEY_CLASS = 0x00000040, // hotkey
        ICC_ANIMATE_CLASS = 0x00000080, // animate
        /// <summary>
        /// Equals 0xFF, the union of the eight class flags above.
        /// </summary>
        ICC_WIN95_CLASSES = 0x000000FF,
        ICC_DATE_CLASSES = 0x00000100, // month picker, date picker, time picker, updown
        ICC_USEREX_CLASSES = 0x00000200, // comboex
        ICC_COOL_CLASSES = 0x00000400, // rebar (coolbar) control
        ICC_INTERNET_CLASSES = 0x00000800,
        ICC_PAGESCROLLER_CLASS = 0x00001000, // page scroller
        ICC_NATIVEFNTCTL_CLASS = 0x00002000, // native font control
    }

    #endregion

    #region CommonControlStyles enum

    public enum CommonControlStyles
    {
        CCS_TOP = 0x00000001,
        CCS_NOMOVEY = 0x00000002,
        CCS_BOTTOM = 0x00000003,
        CCS_NORESIZE = 0x00000004,
        CCS_NOPARENTALIGN = 0x00000008,
        CCS_ADJUSTABLE = 0x00000020,
        CCS_NODIVIDER = 0x00000040,
        CCS_VERT = 0x00000080,
        /// <summary>
        /// Equals 0x81.
        /// </summary>
        CCS_LEFT = CCS_VERT | CCS_TOP,
        /// <summary>
        /// Equals 0x83.
        /// </summary>
        CCS_RIGHT = CCS_VERT | CCS_BOTTOM,
        /// <summary>
        /// Equals 0x82.
        /// </summary>
        CCS_NOMOVEX = CCS_VERT | CCS_NOMOVEY,
    }

    #endregion

    #region CursorType enum

    /// <summary>
    /// Unsigned to match resource IDs passed to LoadCursor.
    /// </summary>
    public enum CursorType : uint
    {
        IDC_ARROW       = 32512u,
        IDC_IBEAM       = 32513u,
        IDC_WAIT        = 32514u,
        IDC_CROSS       = 32515u,
        IDC_UPARROW     = 32516u,
        IDC_SIZE        = 32640u,
        IDC_ICON        = 32641u,
        IDC_SIZENWSE    = 32642u,
        IDC_SIZENESW    = 32643u,
        IDC_SIZEWE      = 32644u,
        IDC_SIZENS      = 32645u,
        IDC_SIZEALL     = 32646u,
          IDC_NO          = 32648u,    /*not in win3.1 */
        IDC_HAND        = 32649u,
        IDC_APPSTARTING = 32650u,       /*not in win3.1 */
        IDC_HELP        = 32651u,
    }

    #endregion

    #region EditConrolNotifyMsg enum

    public enum EditConrolNotifyMsg
    {
        EN_SETFOCUS = 0x0100,
        EN_KILLFOCUS = 0x0200,
        EN_CHANGE = 0x0300,
        EN_UPDATE = 0x0400,
        EN_ERRSPACE = 0x0500,
        EN_MAXTEXT = 0x0501,
        EN_HSCROLL = 0x0601,
        EN_VSCROLL = 0x0602
    }

    #endregion

    #region EditControlSetMargin enum

    public enum EditControlSetMargin
    {
        EC_LEFTMARGIN = 0x0001,
        EC_RIGHTMARGIN = 0x0002,
        /// <summary>
        /// Tells the edit control to derive margins from the current font.
        /// </summary>
        EC_USEFONTINFO = 0xffff,
    }

    #endregion

    #region EditControlMsg enum

    public enum EditControlMsg
    {
        EM_GETSEL = 0x00B0,
        EM_SETSEL = 0x00B1,
        EM_GETRECT = 0x00B2,
        EM_SETRECT = 0x00B3,
        EM_SETRECTNP = 0x00B4,
        EM_SCROLL = 0x00B5,
        EM_LINESCROLL = 0x00B6,
        EM_SCROLLCARET = 0x00B7,
        EM_GETMODIFY = 0x00B8,
        EM_SETMODIFY = 0x00B9,
        EM_GETLINECOUNT = 0x00BA,
        EM_LINEINDEX = 0x00BB,
        EM_SETHANDLE = 0x00BC,
        EM_GETHANDLE = 0x00BD,
        EM_GETTHUMB = 0x00BE,
        EM_LINELENGTH = 0x00C1,
        EM_REPLACESEL = 0x00C2,
        EM_GETLINE = 0x00C4,
        EM_LIMITTEXT = 0x00C5,
        EM_CANUNDO = 0x00C6,
        EM_UNDO = 0x00C7,
        EM_FMTLINES = 0x00C8,
        EM_LINEFROMCHAR = 0x00C9,
        EM_SETTABSTOPS = 0x00CB,
        EM_SETPASSWORDCHAR = 0x00CC,
        EM_EMPTYUNDOBUFFER = 0x00CD,
        EM_GETFIRSTVISIBLELINE = 0x00CE,
        EM_SETREADONLY = 0x00CF,
        EM_SETWORDBREAKPROC = 0x00D0,
        EM_GETWORDBREAKPROC = 0x00D1,
        EM_GETPASSWORDCHAR = 0x00D2,
        EM_SETMARGINS = 0x00D3,
        EM_GETMARGINS = 0x00D4,
        /// <summary>
        /// Alias of EM_LIMITTEXT, both 0xC5.
        /// </summary>
        EM_SETLIMITTEXT = EM_LIMITTEXT, /* ;win40 Name change */
        EM_GETLIMITTEXT = 0x00D5,
        EM_POSFROMCHAR = 0x00D6,
        EM_CHARFROMPOS = 0x00D7,
        EM_SETIMESTATUS = 0x00D8,
        EM_GETIMESTATUS = 0x00D9
    }

    #endregion

    #region EditControlStyles enum

    public enum EditControlStyles
    {
        ES_LEFT = 0x0000,
        ES_CENTER = 0x0001,
        ES_RIGHT = 0x0002,
        ES_MULTILINE = 0x0004,
        ES_UPPERCASE = 0x0008,
        ES_LOWERCASE = 0x0010,
        ES_PASSWORD = 0x0020,
        ES_AUTOVSCROLL = 0x0040,
        ES_AUTOHSCROLL = 0x0080,
        ES_NOHIDESEL = 0x0100,
        ES_OEMCONVERT = 0x0400,
        ES_READONLY = 0x0800,
        ES_WANTRETURN = 0x1000,
        ES_NUMBER = 0x2000
    }

    #endregion

    #region HeaderControlHitTestFlags enum

    /// <summary>
    /// Set of flags describing the position of the cursor relative to a header item. 
    /// Applications can create combinations of these flags by using the bitwise operator.
    /// </summary>
    /// <seealso cref="T:HD_HITTESTINFO"/>
    public enum HeaderControlHitTestFlags : uint
    {
        /// <summary>
        /// Bits can combine, e.g. HHT_ABOVE | HHT_TOLEFT.
        /// </summary>
        HHT_NOWHERE = 0x00000001, //((UINT)0x00000001)
        HHT_ONHEADER = 0x00000002, //((UINT)0x00000002)
        HHT_ONDIVIDER = 0x00000004, //((UINT)0x00000004)
        HHT_ONDIVOPEN = 0x00000008, //((UINT)0x00000008)
        HHT_ABOVE = 0x00000100, //((UINT)0x00000100)
        HHT_BELOW = 0x00000200, //((UINT)0x00000200)
        HHT_TORIGHT = 0x00000400, //((UINT)0x00000400)
        HHT_TOLEFT = 0x00000800, //((UINT)0x00000800)
    } ;

    #endregion

    #region HeaderControlMessages enum

    /// <summary>
    /// Header control messages
    /// </summary>
    /// <remarks>
    /// Value and names besed on msdn_online News, 2001
    /// </remarks>
    public enum HeaderControlMessages : int
    {
        #region Public

        /// <summary>
        /// Messages are offsets from this base, e.g. HDM_HITTEST is 0x1206 and HDM_GETITEMRECT is
        /// 0x1207.
        /// </summary>
        HDM_FIRST = 0x1200,
        /// <summary>
        /// Retrieves the bounding rectangle for a given item in a header control.
        /// </summary>
        HDM_GETITEMRECT = HDM_FIRST + 7,
        /// <summary>
        /// Retrieves the logical index of the item at a specified position.
        /// </summary>
        HDM_ORDERTOINDEX = HDM_FIRST + 15,
        /// <summary>
        /// Retrieves information about the specified header item.
        /// </summary>
        HDM_GETITEMW = HDM_FIRST + 11,
        /// <summary>
        /// Assigns an image list to a header control.
        /// </summary>
        HDM_SETIMAGELIST = HDM_FIRST + 8,
        /// <summary>
        /// Performs a hit test.
        /// </summary>
        /// <seealso cref="T:HD_HITTESTINFO"/>
        /// <seealso cref="T:HeaderControlHitTestFlags"/>
        HDM_HITTEST = HDM_FIRST + 6

        #endregion
    }

    #endregion

    #region HeaderControlNotifications enum

    /// <summary>
    /// Header control notifications.
    /// </summary>
    /// <remarks>
    /// Value and names besed on msdn_online News, 2001
    /// </remarks>
    /// <seealso cref="T:NMHDR"/>
    public enum HeaderControlNotifications
    {
        /// <summary>
        /// Notifications count down from this base. HDN_ITEMCLICKW is -322.
        /// </summary>
        HDN_FIRST = -300,
        /// <summary>
        /// Sent by the header control when the user clicks an item in a header control. The entire 
        /// header control's parent window receives this notification message.
        /// </summary>
        /// <seealso cref="T:NMHDR"/>
        HDN_ITEMCLICKW = HDN_FIRST - 22,
        /// <summary>
        /// Equals -326. HDN_ENDTRACKW below equals -327.
        /// </summary>
        HDN_BEGINTRACKW = (HDN_FIRST - 26),
        HDN_ENDTRACKW = (HDN_FIRST - 27)
    }

    #endregion

    #region HeaderItemFlags enum

    /// <summary>
    /// Enumeration of flags indicaating the contents of the HDITEM structure
    /// </summary>
    /// <remarks>
    /// Value and names based on msdn_online News, 2001
    /// </remarks>
    /// <seealso cref="T:HDITEM"/>
    public enum HeaderItemFlags : int
    {
        #region Public

        /// <summary>
        /// The cxy and cxyMax members contain valid data.
        /// </summary>
        HDI_WIDTH = 0x0001,
        /// <summary>
        /// The cxy and cxyMax members contain valid data.
        /// </summary>
        HDI_HEIGHT = HDI_WIDTH,
        /// <summary>
        /// The pszText, cchTextMax, and cxy members contain valid data.
        /// </summary>
        HDI_TEXT = 0x0002,
        /// <summary>
        /// The fmt member contains valid data.
        /// </summary>
        HDI_FORMAT = 0x0004,
        /// <summary>
        /// The lParam member contains valid data.
        /// </summary>
        HDI_LPARAM = 0x0008,
        /// <summary>
        /// The hbm member contains valid data.
        /// </summary>
        HDI_BITMAP = 0x0010,
        /// <summary>
        /// The image of the header item that is specified by the iImage member.
        /// </summary>
        HDI_IMAGE = 0x0020,
        /// <summary>
        /// Set this flag when inserting a new item with HDM_INSERTITEM to forces an update of the display. 
        /// If the control also has the style the image will be refreshed.
        /// </summary>
        HDI_DI_SETITEM = 0x0040,
        /// <summary>
        /// The item's index is specified by the iOrder member.
        /// </summary>
        HDI_ORDER = 0x0080


        #endregion
    }

    #endregion

    #region ListViewItemFlags enum

    /// <summary>
    /// Bits combine to mark which item fields are valid.
    /// </summary>
    public enum ListViewItemFlags : int
    {
        LVIF_TEXT = 0x0001,
        LVIF_IMAGE = 0x0002,
        LVIF_PARAM = 0x0004,
        LVIF_STATE = 0x0008,
        LVIF_INDENT = 0x0010,
        LVIF_NORECOMPUTE = 0x0800,
    } ;

    #endregion

    #region ListViewMessages enum

    public enum ListViewMessages
    {
        /// <summary>
        /// LVM_GETSUBITEMRECT is 0x1038, LVM_GETITEMSTATE 0x102C and LVM_GETITEMTEXTW 0x1073.
        /// </summary>
        LVM_FIRST = 0x1000,
        LVM_GETSUBITEMRECT = (LVM_FIRST + 56),
        LVM_GETITEMSTATE = (LVM_FIRST + 44),
        LVM_GETITEMTEXTW = (LVM_FIRST + 115),
    } ;

    #endregion

    #region ListViewNotifications enum

    /// <remarks>
    /// http://msdn.microsoft.com/library/default.asp?url=/library/en-us/shellcc/platform/commctls/listview/defines/notifications.asp
    /// </remarks>
    public enum ListViewNotifications
    {
        /// <summary>
        /// LVN_GETDISPINFOW equals -177 and LVN_SETDISPINFOA -151.
        /// </summary>
        LVN_FIRST = (int)(-100),
        LVN_GETDISPINFOW = (LVN_FIRST - 77),
        /// <summary>
        /// Obsolete, use LVN_GETDISPINFO instead.
        /// </summary>
        LVN_SETDISPINFOA = (LVN_FIRST - 51),
    } ;

    #endregion

}

#endregion
