/*
 * Extends the WinForms ListView and TreeView with Win32 message handling. RageListView looks at
 * each message after default processing. WM_VSCROLL and WM_HSCROLL become OnVScroll or OnHScroll
 * events carrying the decoded scroll code and position. For any other message it compares the
 * vertical scroll position before and after, and raises OnTopIndexChanged when it moved. Its
 * VScroll method and TopItemIndex setter scroll the other way, by sending LVM_SCROLL or WM_VSCROLL
 * to the control's own handle. RageListView_Old turns header WM_NOTIFY codes in DefWndProc into
 * cancellable item-change events and column-track events, and MyTreeView inspects notify messages
 * as custom-draw data.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	#region - RageListView -
	///	<summary>
	///	스크롤 이벤트와 TopItemIndex 변경 이벤트를 통지하는 ListView
	///	</summary>
	public class RageListView : ListView
	{
        #region - USER32.dll -
        //	<see href="https://learn.microsoft.com/en-us/windows/win32/inputdev/virtual-key-codes">
		public const int WM_KEYDOWN				= 0x0100;

		// <see href="https://learn.microsoft.com/en-us/windows/win32/controls/wm-scroll">
		// <see href="https://learn.microsoft.com/en-us/windows/win32/controls/wm-hscroll">
		// <see href="https://learn.microsoft.com/en-us/windows/win32/controls/wm-vscroll">
		public const int WM_HSCROLL				= 0x0114;
		public const int WM_VSCROLL				= 0x0115;
		
		public const int LVM_FIRST				= 0x1000; // <see href="https://learn.microsoft.com/en-us/windows/win32/controls/lvm-first">
		/// <summary>
		/// List view messages are offsets from LVM_FIRST; of these, only LVM_SCROLL is sent in this
		/// class, from VScroll.
		/// </summary>
		public const int LVM_ENSUREVISIBLE		= LVM_FIRST + 19;
		public const int LVM_SCROLL				= LVM_FIRST + 20;
		public const int LVM_GETHEADER			= LVM_FIRST + 31;

		public const int LVM_FINDITEMA			= LVM_FIRST + 13;
		public const int LVM_FINDITEMW			= LVM_FIRST + 83;
		/// <summary>
		/// Notification codes count downward from LVN_FIRST, so LVN_ITEMACTIVATE is -100 - 14 =
		/// -114.
		/// </summary>
		public const int LVN_FIRST				= -100;	// <see href="https://learn.microsoft.com/en-us/windows/win32/controls/lvn-first">
		public const int LVN_ITEMACTIVATE		= LVN_FIRST - 14;
		#endregion

		#region - USER32.dll Function -
		//	<see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-sendmessage">
		[DllImport("User32.dll")]
		internal static extern uint SendMessage(IntPtr hWnd, UInt32 msg, IntPtr wParam, IntPtr lParam);

		//	<see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getscrollpos">
		[DllImport("User32.dll")]
		internal static extern int GetScrollPos(IntPtr hWnd, ScrollBarType scrollBarType);

		//	<see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-setscrollpos">
		[DllImport("User32.dll")]
		internal static extern int SetScrollPos(IntPtr hWnd, ScrollBarType scrollBarType, int position, bool bRedraw);

		//	<see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-getscrollinfo">
		[ DllImport("User32.dll") ]
		internal static extern int SetScrollInfo(IntPtr hWnd, ScrollBarType scrollBarType, ref SCROLLINFO scrollInfo, bool bRedraw);

		[ DllImport("User32.dll") ]
		internal static extern bool GetScrollInfo(IntPtr hwnd, ScrollBarType scrollBarType, ref SCROLLINFO si);

		//	<see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-scrollwindowex">
		[DllImport("User32.dll")]
		internal static extern int ScrollWindowEx(IntPtr hWnd, int dx, int dy, IntPtr prcScroll, 
			IntPtr prcClip, IntPtr hrgnUpdate, IntPtr prcUpdate, ScrollWindowFlags flags);

		//	<see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-scrollwindow">
		[DllImport( "User32.dll" )]
		internal static extern int ScrollWindow(IntPtr hWnd, int XAmount, int YAmount, IntPtr lpRect, IntPtr lpClipRect);

		//	<see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-updatewindow">
		[DllImport("User32.dll")]
		internal static extern bool UpdateWindow(IntPtr hWnd);
		#endregion

		#region - ScrollBarType -
		// <see href="https://learn.microsoft.com/en-us/windows/win32/winmsg/using-scroll-bars">
		public enum ScrollBarType : int
		{
			/// <summary>
			/// These values go straight in as the bar argument of GetScrollInfo and the other
			/// scroll-bar imports, so each must equal its SB_ constant.
			/// </summary>
			Horizontal	= 0,  // SB_HORZ
			Vertical	= 1,  // SB_VERT
			Control		= 2,  // SB_CTL
		}

		// <see href="https://learn.microsoft.com/en-us/windows/win32/controls/sb-constants">
		// 문서 상에는 다른 이름이 있지만, WPF .NET C# 스타일로 변경했다
		public enum ScrollType : int
		{
			/// <summary>
			/// ScrollType is cast directly from the low word of a WM_VSCROLL/WM_HSCROLL wParam and
			/// back into it by VScroll, so every member must equal its SB_ code. None is not a
			/// Win32 code; it only serves as the default inside ScrollEventArgs.
			/// </summary>
			None			= -1,	// code를 구하지 못한 경우, 없는 상태
			LineUp			= 0,	// SB_LINEUP,   SB_LINELEFT
			LineDown		= 1,	// SB_LINEDOWN, SB_LINERIGHT
			PageDown		= 3,	// SB_PAGEDOWN, SB_PAGERIGHT
			PageUp			= 2,	// SB_PAGEUP,   SB_PAGELEFT
			ThumbPosition	= 4,	// SB_THUMBPOSITION
			ThumbTrack		= 5,	// SB_THUMBTRACK
			Top				= 6,	// SB_TOP,      SB_LEFT
			Bottom			= 7,	// SB_BOTTOM,   SB_RIGHT
			EndScroll		= 8     // SB_ENDSCROLL
		}
		#endregion

		#region - SCROLLINFO -
		// <see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/ns-winuser-scrollinfo">
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct SCROLLINFO
		{
			/// <summary>
			/// Field order and types follow the native SCROLLINFO layout, because the struct is
			/// passed by ref to GetScrollInfo and SetScrollInfo. The fields are private and reached
			/// through the properties below.
			/// </summary>
			private uint cbSize;
			private ScrollInfoFlags fMask;// UINT value from ScrollInfoFlags enum;
			private int nMin;             // int
			private int nMax;             // int
			private uint nPage;           // UINT     
			private int nPos;             // int
			private int nTrackPos;        // int

			public SCROLLINFO( ScrollInfoFlags flags )
			{
				// cbSize must be set before the struct is handed to GetScrollInfo; the seven
				// 4-byte fields add up to 28.
				this.cbSize = 28; // MSDN에는 28
				// fMask tells Windows which fields to fill or apply. RageListView passes All, so
				// range, page, position and track position all come back in one call.
				this.fMask		= flags;
				this.nMin		= 0;
				this.nMax		= 0;
				this.nPos		= 0;
				this.nTrackPos	= 0;
				this.nPage		= 0;
			}
			/// <summary>
			/// Clear zeroes the mask and every value but keeps cbSize, so the struct can be reused
			/// once a new Mask is set.
			/// </summary>
			public void Clear()
			{
				fMask	= ScrollInfoFlags.None;
				this.Min			= this.Max			= this.Pos			= this.TrackPos		= 0;
				this.Page = 0;
			}

			public ScrollInfoFlags Mask
			{
				get {
					return fMask;
				}
				set {
					fMask = value;
				}
			}

			public int Min
			{
				get {
					return nMin;
				}
				set {
					nMin = value;
				}
			}

			public int Max
			{
				get {
					return nMax;
				}
				set {
					nMax = value;
				}
			}

			public uint Page
			{
				get {
					return nPage;
				}
				set {
					nPage = value;
				}
			}

			public int Pos
			{
				get {
					return nPos;
				}
				set {
					nPos = value;
				}
			}

			public int TrackPos
			{
				get {
					return nTrackPos;
				}
				set {
					nTrackPos = value;
				}
			}
		}
		#endregion

		#region - ScrollInfoFlags -
		// <see href="https://learn.microsoft.com/ko-kr/windows/win32/api/winuser/nf-winuser-getscrollinfo">
		// <see href="https://learn.microsoft.com/ko-kr/windows/win32/api/winuser/ns-winuser-scrollinfo">
		[ Flags ]
		public enum ScrollInfoFlags : uint
		{
			None			= 0,
			Range			= 0x0001,	//SIF_RANGE
			Page			= 0x0002,	//SIF_PAGE
			Pos				= 0x0004,	//SIF_POS
			DisableNoScroll	= 0x0008,	//SIF_DISABLENOSCROLL
			TrackPos		= 0x0010,	//SIF_TRACKPOS
			/// <summary>
			/// All combines the four field-selecting flags and leaves out DisableNoScroll, which
			/// selects no field.
			/// </summary>
			All				= Range | Page | Pos | TrackPos
		}
		#endregion

		#region - ScrollWindowFlags -
		// <see href="https://learn.microsoft.com/en-us/windows/win32/api/winuser/nf-winuser-scrollwindowex">
		[ Flags ]
		public enum ScrollWindowFlags : uint
		{
			None			= 0,
			ScrollChildren	= 0x0001,
			Invalidate		= 0x0002,
			Erase			= 0x0004,
			SmoothScroll	= 0x0010,
		}
		#endregion

		#region - Events -
		/// <summary>
		/// Holds one decoded scroll notification: the SB_ code from the low word of wParam and the
		/// high word. The high word is the thumb position for the ThumbPosition and ThumbTrack
		/// codes.
		/// </summary>
		public class ScrollEventArgs : EventArgs
		{
			private ScrollType scrollType	= ScrollType.None;
			private int position			= 0;			

			internal ScrollEventArgs( ScrollType scrollType, int position )
			{
				this.scrollType	= scrollType;
				this.position	= position;
			}

			public int Position {
				get {
					return this.position;
				}
			}

			public ScrollType ScrollType {
				get {
					return this.scrollType;
				}
			}
		}
		public delegate void ScrollingEventHandler( object sender, ScrollEventArgs e );

		/// <summary>
		/// Reports a TopItemIndex change as the value read before a message was processed and the
		/// value read after it.
		/// </summary>
		public class IndexChangedEventArgs : EventArgs
		{
			private int oldPosition	= 0;
			private int newPosition	= 0;			

			internal IndexChangedEventArgs( int oldPosition, int newPosition )
			{
				this.oldPosition = oldPosition;
				this.newPosition = newPosition;
			}

			public int OldPosition {
				get {
					return this.oldPosition;
				}
			}

			public int NewPosition {
				get {
					return this.newPosition;
				}
			}
		}
		public delegate void IndexChangedEventHandler( object sender, IndexChangedEventArgs e );

		/// <summary>
		/// The explicit accessors store subscribers in the private delegate fields below, which
		/// DoOnScroll and DoOnTopIndexChanged invoke.
		/// </summary>
		public event ScrollingEventHandler	OnHScroll
		{
			add
			{
				this.m_scrollH			+= value;
			}
			remove
			{
				this.m_scrollH			-= value;
			}
		}
		private ScrollingEventHandler m_scrollH				= null;

		public event ScrollingEventHandler	OnVScroll
		{
			add
			{
				this.m_scrollV			+= value;
			}
			remove
			{
				this.m_scrollV			-= value;
			}
		}
		private ScrollingEventHandler m_scrollV				= null;

		public event IndexChangedEventHandler	OnTopIndexChanged
		{
			add
			{
				this.m_topIndexChanged	+= value;
			}
			remove
			{
				this.m_topIndexChanged	-= value;
			}
		}
		private IndexChangedEventHandler m_topIndexChanged = null;
		#endregion

		public RageListView()
			: base()
		{
			base.SetStyle(ControlStyles.EnableNotifyMessage, true);
		}
		#region - Virtual Event Functions -
		/// <summary>
		/// Picks the vertical or horizontal subscribers by the flag WndProc derives from the
		/// message id. With no subscriber the notification is simply dropped.
		/// </summary>
		protected virtual void DoOnScroll(ScrollEventArgs e, bool vertical)
		{
			if( vertical ) {
				if( this.m_scrollV != null ) this.m_scrollV( this, e );
			}
			else {
				if( this.m_scrollH != null ) this.m_scrollH( this, e );
			}			
		}

		protected virtual void DoOnTopIndexChanged(IndexChangedEventArgs e )
		{
			if( this.m_topIndexChanged != null ) this.m_topIndexChanged( this, e );
		}
		#endregion

		#region - WndProc -
		// 내 경험에 의하면, Scrollable Control에서 WM_KEYDOWN은 WndProc로 호출된다
		protected override void WndProc(ref Message m)
		{
			// The top index is captured before base.WndProc so that any message the default
			// handler turns into scrolling, such as a key press or the mouse wheel, can be
			// detected by comparing afterwards.
			int topIndex = this.TopItemIndex;
			int newTopIndex = -1;

			base.WndProc( ref m );

			switch (m.Msg) {
				case WM_VSCROLL:
				case WM_HSCROLL:
					// Example: wParam 0x00030005 decodes to ThumbTrack (5) with position 3. Scroll
					// messages take this branch only, so they never raise OnTopIndexChanged, even
					// when the top row moved.
					DoOnScroll( new ScrollEventArgs( (ScrollType)((int)m.WParam & 0xFFFF), ((int)m.WParam >> 16) ), (m.Msg == WM_VSCROLL) );
				break;
				// KeyDown, MouseWheel은 주로 ListView 스크롤을 발생시키는 원인
				// TopItemIndex 변경만 Event 통지
				default:
				// Every other message re-reads the scroll position, which costs one GetScrollInfo
				// call each time. A negative starting index skips the comparison. Example: top
				// index 10 before a Down key and 11 after raises OnTopIndexChanged(10, 11).
				if(topIndex >= 0) {
					newTopIndex = this.TopItemIndex;
					if (topIndex != newTopIndex) this.DoOnTopIndexChanged( new IndexChangedEventArgs( topIndex, newTopIndex ) );
				}
				break;
			}			
		}
		#endregion
		
		#region - Public VScroll -
		/// <summary>
		/// For thumb codes on a non-empty list, this scrolls by pixels with LVM_SCROLL. The
		/// distance is (position - TopItemIndex) times the height of item 0, so all rows are taken
		/// to be that tall. Example: top 10, target 25, row height 17 gives dy = 255 pixels down; a
		/// target above the top gives a negative dy. That branch returns true without looking at
		/// the reply.
		/// </summary>
		public bool	VScroll(ScrollType scrollType, int position)
		{
			bool bRet = false;
			bool thumbMove = ( (scrollType == ScrollType.ThumbPosition) || (scrollType == ScrollType.ThumbTrack) );
			// 스크롤 위치, thumbtrack 변경되는지 확인	
			if(thumbMove && (base.Items.Count > 0)) {
				int height = base.GetItemRect(0).Height; // 첫 Item의 높이를 고정 값으로 사용, 可變 height에 대한 방안 강구 必要
				SendMessage( base.Handle, LVM_SCROLL, IntPtr.Zero, (IntPtr) ((position - TopItemIndex) * height) );
				bRet = true;
			}
			else {
				// Other codes, and thumb codes on an empty list, are forwarded as WM_VSCROLL with
				// only the code in wParam and a zero high word, so position does not travel with
				// them. The result is true when the window procedure answers 0.
				bRet = (SendMessage(base.Handle, WM_VSCROLL, (IntPtr)((int)scrollType), IntPtr.Zero) == 0);
			}
			return bRet;
		}
		#endregion

		#region - SCROLLINFO -
        /// <summary>
        /// Asks Windows for the range, page, position and track position of the given bar on this
        /// control's handle. The return value of GetScrollInfo is ignored, and on any exception the
        /// struct keeps its zeroed values.
        /// </summary>
        private SCROLLINFO GetScrollInfo(ScrollBarType sbType)
        {
            SCROLLINFO scrollInfo = new SCROLLINFO(ScrollInfoFlags.All);

            // Where user32 has no GetScrollInfo (Mono), the position stays 0.
            try { GetScrollInfo(Handle, sbType, ref scrollInfo); }
            catch (Exception) {}
            return scrollInfo;
        }
		#endregion

		#region - Properties -
		/// <summary>
		/// Virtual Listview, list Top?????
		/// </summary>
		public int TopItemIndex
		{
			// Returns the vertical scroll bar position as the top row index; when no scroll info
			// could be read this is 0.
			get
			{
				SCROLLINFO scrollInfo = GetScrollInfo(ScrollBarType.Vertical);
				return scrollInfo.Pos;
			}
			// Setting goes through VScroll's thumb branch, so the move is computed in pixels from
			// the first row's height. On an empty list it becomes a plain WM_VSCROLL ThumbPosition
			// message.
			set {
				this.VScroll( ScrollType.ThumbPosition, value );
			}
		}
		#endregion
	}
	#endregion

	#region - RageListView_Old : Source Code for ListView Option -
	/// <summary>
	/// Old ListView raising header item change and track events
	/// </summary>
	public class RageListView_Old : ListView
	{
		#region - WM Constants -
		const uint WM_NOTIFY = 0x004E;
		
		/// <summary>
		/// Header notification codes count down from -300, e.g. HDN_ITEMCHANGINGW = -320. Both the
		/// A and W variant of each is matched in DefWndProc.
		/// </summary>
		const int HDN_FIRST   = (0-300);
		const int HDN_ITEMCHANGINGA = (HDN_FIRST-0);
		const int HDN_ITEMCHANGINGW = (HDN_FIRST-20);
		const int HDN_ENDDRAG       = (HDN_FIRST-11);
		const int HDN_ITEMCHANGEDA  = (HDN_FIRST-1);
		const int HDN_ITEMCHANGEDW  = (HDN_FIRST-21);
		const int HDN_BEGINTRACKA   = (HDN_FIRST-6);
		const int HDN_BEGINTRACKW   = (HDN_FIRST-26);
		const int HDN_ENDTRACKA     = (HDN_FIRST-7);
		const int HDN_ENDTRACKW     = (HDN_FIRST-27);
		#endregion

		#region - NMHEADER -
		/// <summary>
		/// The first three fields have the NMHDR layout that begins every WM_NOTIFY, so any notify
		/// lParam can be read into this struct and its code checked before the header-specific
		/// fields mean anything.
		/// </summary>
		internal struct NMHEADER
		{
			public IntPtr  hwndFrom;
			public UIntPtr idFrom;
			public int    code;
			public int    iItem;
			public int    iButton;

			/// <summary>
			/// The dummy argument only gives the struct a constructor that sets every field
			/// explicitly.
			/// </summary>
			internal NMHEADER( int dummy )
			{
				this.hwndFrom  = IntPtr.Zero;
				this.idFrom    = UIntPtr.Zero;
				this.code      = 0;
				this.iItem     = 0;
				this.iButton   = 0;
			}
		}
		#endregion

		#region - Events -
		public event HeaderEventHandler	HeaderItemChanging {
			add {
				this.headerItemChanging += value;
			}
			remove {
				this.headerItemChanging -= value;
			}
		}
		public event HeaderEventHandler HeaderItemChanged {
			add {
				this.headerItemChanged += value;
			}
			remove {
				this.headerItemChanged -= value;
			}
		}
		public event HeaderEventHandler HeaderBeginTrack {
			add {
				this.headerBeginTrack += value;
			}
			remove {
				this.headerBeginTrack -= value;
			}
		}
		public event HeaderEventHandler HeaderEndTrack {
			add {
				this.headerEndTrack += value;
			}
			remove {
				this.headerEndTrack -= value;
			}
		}
		#endregion

		#region - Constructor -
		public RageListView_Old() : base() { }
		#endregion

		#region - DefWndProc -
		/// <summary>
		/// Header notifications are handled in two phases around default processing. Changing and
		/// changed codes are raised before base.DefWndProc, so a handler that sets Cancel on them
		/// stops default processing. Begin-track and end-track codes are raised only after default
		/// processing, and only when the first phase raised nothing; their Cancel is not read.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			HeaderEventArgs e = null;

			// hanglingEvent is true while a handler runs, so a WM_NOTIFY that reaches this control
			// from inside a handler goes straight to default processing instead of raising events
			// again. The finally block resets it even when a handler throws.
			if( m.Msg == WM_NOTIFY && !hanglingEvent )
			{
				NMHEADER header = (NMHEADER)m.GetLParam(typeof(NMHEADER));
				this.hanglingEvent = true;
				try
				{
					switch(header.code)
					{
							// User Changing Item
						case HDN_ITEMCHANGINGA:
						case HDN_ITEMCHANGINGW:
							e = new HeaderEventArgs( header );
							this.OnHeaderItemChanging(e);
							break;

							// User Changed Item
						case HDN_ITEMCHANGEDA:
						case HDN_ITEMCHANGEDW:
							e = new HeaderEventArgs( header );
							this.OnHeaderItemChanged(e);
							break;
					}
				}
				finally
				{
					this.hanglingEvent = false;
				}
			}

			// A cancelled changing or changed event leaves 1 in m.Result and skips base
			// processing; in every other case the base runs.
			if(e != null && e.Cancel) m.Result = (IntPtr)1;
			if(e == null || !e.Cancel) base.DefWndProc(ref m);

			if( e == null && m.Msg == WM_NOTIFY && !hanglingEvent )
			{
				NMHEADER header = (NMHEADER)m.GetLParam(typeof(NMHEADER));
				this.hanglingEvent = true;

				try
				{
					switch(header.code)
					{
							// User BEGIN Item Resizing
						case HDN_BEGINTRACKA:
						case HDN_BEGINTRACKW:
							e = new HeaderEventArgs( header );
							this.OnHeaderBeginTrack(e);
							break;
							// User END Item Resizing
						case HDN_ENDTRACKA:
						case HDN_ENDTRACKW:
							e = new HeaderEventArgs( header );
							this.OnHeaderEndTrack(e);
							break;
					}
				}
				finally
				{
					this.hanglingEvent = false;
				}
			}
		}
		#endregion

		#region - Virtual Event Functions -
		protected virtual void OnHeaderItemChanging(HeaderEventArgs e)
		{
			if(this.headerItemChanging != null) this.headerItemChanging(this, e);
		}
		protected virtual void OnHeaderItemChanged(HeaderEventArgs e)
		{
			if(this.headerItemChanged != null) this.headerItemChanged(this, e);
		}
		protected virtual void OnHeaderBeginTrack(HeaderEventArgs e)
		{
			if(this.headerBeginTrack != null) this.headerBeginTrack(this, e);
		}		
		protected virtual void OnHeaderEndTrack(HeaderEventArgs e)
		{
			if(this.headerEndTrack != null) this.headerEndTrack(this, e);
		}
		#endregion

		#region - HeaderEventArgs Classs -
		public class HeaderEventArgs : System.ComponentModel.CancelEventArgs
		{
			private int itemIndex = 0;
			private MouseButtons mouseButton = MouseButtons.None;

			internal HeaderEventArgs( NMHEADER header )
			{
				this.itemIndex   = header.iItem;
				// iButton 0 maps to Left, 1 to Right, and any other value to Middle.
				this.mouseButton = (header.iButton == 0) ? MouseButtons.Left :
					(header.iButton == 1) ? MouseButtons.Right : MouseButtons.Middle;
			}

			#region - Properties -
			public int ItemIndex
			{
				get {
					return this.itemIndex;
				}
			}
			public MouseButtons MouseButton
			{
				get {
					return this.mouseButton;
				}
			}
			#endregion
		}
		public delegate void HeaderEventHandler(object sender, HeaderEventArgs e);
		#endregion
		
		#region - Fields -
		/// <summary>
		/// These are the backing delegates for the four header events. Each On... method checks its
		/// delegate for null before invoking it.
		/// </summary>
		private HeaderEventHandler headerItemChanging  = null;
		private HeaderEventHandler headerItemChanged   = null;
		private HeaderEventHandler headerBeginTrack   = null;
		private HeaderEventHandler headerEndTrack     = null;

		private bool hanglingEvent = false;
		#endregion
	}
	#endregion

	#region - MyTreeView : TreeView reading custom draw notifications -
	/// <summary>
	/// TreeView reading custom draw notifications
	/// </summary>
	class MyTreeView : TreeView
	{
		public MyTreeView() : base()
		{
			base.GetStyle(ControlStyles.EnableNotifyMessage);
			base.SetStyle(ControlStyles.EnableNotifyMessage, true);
		}
		#region - WM_NOTIFY -
		private const uint WM_NOTIFY = 0x004E;

		private const int NM_CUSTOMDRAW				= -12;

		/// <summary>
		/// Mirrors a tree view custom-draw notification, starting with the same hwndFrom, idFrom
		/// and code fields as every notify header.
		/// </summary>
		public struct NMTVCUSTOMDRAW 
		{
			public int    hwndFrom;
			public uint   idFrom;
			public int    code; 
			public uint   dwDrawStage;
			public IntPtr hdc;
			public System.Drawing.Rectangle     rc;
			public IntPtr dwItemSpec;
			public uint   uItemState;
			public IntPtr lItemlParam;

			internal NMTVCUSTOMDRAW( int dummy )
			{
				this.hwndFrom  = 0;
				this.idFrom    = 0;
				this.code      = 0;
				this.dwDrawStage = 0;
				this.hdc         = IntPtr.Zero;
				this.dwItemSpec  = IntPtr.Zero;
				this.uItemState  = 0;
				this.lItemlParam = IntPtr.Zero;
				this.rc = System.Drawing.Rectangle.Empty;
			}
		}

		/// <summary>
		/// Every WM_NOTIFY lParam is read as NMTVCUSTOMDRAW and its code compared with
		/// NM_CUSTOMDRAW. The message then always continues unchanged to base.DefWndProc.
		/// </summary>
		protected override void DefWndProc(ref Message m)
		{
			if( m.Msg == WM_NOTIFY ) {
				NMTVCUSTOMDRAW customDraw = (NMTVCUSTOMDRAW)m.GetLParam(typeof(NMTVCUSTOMDRAW));
				switch(customDraw.code) {
					case NM_CUSTOMDRAW :
						break;
				}
			}
			base.DefWndProc( ref m );
		}
		#endregion
	}
	#endregion
}
