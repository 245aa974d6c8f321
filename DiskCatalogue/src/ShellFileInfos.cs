/*
 * Caches shell icons and type names per path for use in list and tree views. A single lazily
 * created instance keeps two ImageLists, small and large, plus a Hashtable from lowercased path to
 * FileInfoItem. On a miss the indexer calls SHGetFileInfo twice and appends one icon to each list,
 * so an item's ImageIndex is valid in both. Draw, GetImage and the folder helpers all go through
 * the indexer, and the key ".." resolves to the application's base directory to get a folder icon.
 * Failures return false or null rather than throwing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DiskCatalogue.Common;
using System.Collections;

namespace DiskCatalogue
{
	#region - ShellFileInfos -
	/// <summary>
	/// File Type based shell imagelist for file system based ListView Images
	/// </summary>
	public class ShellFileInfos
	{		
		#region - Constant, Fields -
		/// <summary>
		/// This is the lookup key for the folder entry. The indexer swaps it for the application
		/// base directory when querying the shell, but caches the result under ".." itself.
		/// </summary>
		private const string FolderTypeKey = "..";

		private static ShellFileInfos sInfos = null;
		#endregion
		
		#region - Functions -
		#region - FileInfoItem class -
		/// <summary>
		/// The cached result for one key: the position of its icon in both SmallImages and
		/// LargeImages, and the type name from the small-icon query.
		/// </summary>
		public class FileInfoItem
		{
			private int imageIndex = -1;
			private string typeName = string.Empty;

			internal FileInfoItem( int imageIndex, string typeName )
			{
				this.imageIndex	= imageIndex;
				this.typeName	= typeName;
			}

			/// <summary>
			/// Index
			/// </summary>
			public int ImageIndex {
				get {
					return this.imageIndex;
				}
			}
			public string TypeName {
				get {
					return( this.typeName );
				}
			}
		}
		#endregion

		/// <summary>
		/// Get necessary information for given file path
		/// </summary>
		public static bool GetShellFileInfo( string filePath, bool smallImage, out ShFileInfo sfi )
		{
			// Requests icon, display name, type name and attributes. USEFILEATTRIBUTES makes the
			// shell answer from the attributes passed in rather than from the file, and
			// Directory.Exists picks Directory or Normal. SHGFI_LARGEICON is 0, so leaving out
			// SMALLICON yields the large icon. The result is false when SHGetFileInfo returns 0 or
			// anything throws.
			bool bRet = false;
			sfi = new ShFileInfo();

			try {
				FileInfoFlags dwFlags =
					FileInfoFlags.SHGFI_ICON |
					FileInfoFlags.SHGFI_DISPLAYNAME | 
					FileInfoFlags.SHGFI_TYPENAME |
					FileInfoFlags.SHGFI_ATTRIBUTES |
					FileInfoFlags.SHGFI_USEFILEATTRIBUTES |
					(smallImage ? FileInfoFlags.SHGFI_SMALLICON : 0);

				FileAttributes attrs = Directory.Exists( filePath ) ? FileAttributes.Directory : FileAttributes.Normal;
				bRet = (SHGetFileInfo( filePath, attrs, ref sfi, sfi.Size, dwFlags ) != 0);
			}
			catch( Exception ) {
			}
			return( bRet );
		}

		/// <summary>
		/// Get file info for given file path
		/// </summary>
		public FileInfoItem	this[ string filePath ]
		{
			get {
				FileInfoItem item = null;				
				try {
					// Keys are lowercased, so paths that differ only in case share one entry.
					string fp = MiscFunc.SafeToString( filePath, string.Empty ).ToLower();
					string key = fp;

					if(fp == FolderTypeKey) fp = AppDomain.CurrentDomain.BaseDirectory;

					// Only a successful query is cached, so a path that failed is queried again on
					// its next lookup.
					if(!this.fileInfoList.ContainsKey(key)) {
						ShFileInfo smfsi, sfsi;
						if(GetShellFileInfo( fp, true, out smfsi ) && GetShellFileInfo( fp, false, out sfsi )) {
							Icon smIcon = Icon.FromHandle( smfsi.IconHandle );
							Icon sfIcon = Icon.FromHandle( sfsi.IconHandle );	
							if((smIcon != null) && (sfIcon != null)) {
								try {
									// Each list takes its ImageSize from the first icon added to
									// it, while the list is still empty.
									if(this.SmallImages.Images.Count == 0) this.SmallImages.ImageSize = smIcon.Size;
									if(this.LargeImages.Images.Count == 0) this.LargeImages.ImageSize = sfIcon.Size;
									this.SmallImages.Images.Add( smIcon );
									this.LargeImages.Images.Add( sfIcon );

									// Both lists grow together, so Count-1 of the small list is
									// also the new icon's index in the large list.
									item = new FileInfoItem(this.SmallImages.Images.Count-1, smfsi.TypeName);
									this.fileInfoList.Add( key, item );
								}
								finally {
									// The Icon wrappers and both native icon handles are released
									// in finally, whether or not adding succeeded.
									if( smIcon != null ) smIcon.Dispose();
									if( sfIcon != null ) sfIcon.Dispose();
									DestroyIcon( smfsi.IconHandle );
									DestroyIcon( sfsi.IconHandle );
								}
							}
						}
					}
					else {
						item = this.fileInfoList[ key ] as FileInfoItem;
					}
				}
				catch( Exception ) {
				}
				// Null means the shell query failed or an exception was swallowed.
				return( item );
			}
		}

		public FileInfoItem	GetFolderInfoItem()
		{
			return this[ FolderTypeKey ];
		}

		/// <summary>
		/// Looks up filePath first, which may query the shell, then draws its icon into the given
		/// rectangle. Nothing is drawn when the lookup fails or the index is out of range for the
		/// chosen list.
		/// </summary>
		public void Draw(Graphics g, int x, int y, int width, int height, bool smallIcon, string filePath)
		{
			FileInfoItem info = this[ filePath ];
			ImageList iList = smallIcon ? this.SmallImages : this.LargeImages;

			if((iList != null) && (iList.Images.Count > 0) && 
				(info != null) && (info.ImageIndex > -1) && (info.ImageIndex < iList.Images.Count)) {

				iList.Draw( g, x, y, width, height, info.ImageIndex );
			}
		}

		/// <summary>
		/// This is the size of the first image in the list, or 0x0 when none has been added yet.
		/// </summary>
		public System.Drawing.Size SmallIconSize {
			get {
				if(( this.SmallImages == null ) || (this.SmallImages.Images.Count <= 0)) return( new System.Drawing.Size( 0, 0 ) );

				return this.SmallImages.Images[0].Size;
			}
		}
		public System.Drawing.Size LargeIconSize {
			get {
				if(( this.LargeImages == null ) || (this.LargeImages.Images.Count <= 0)) return( new System.Drawing.Size( 0, 0 ) );

				return this.LargeImages.Images[0].Size;
			}
		}

		/// <summary>
		/// .NET ImageList for small (16 x 16) icons
		/// </summary>
		public ImageList SmallImages {
			get {
				if( this.smallImages == null ) {
					this.smallImages = new ImageList();
				}
				return( this.smallImages );
			}
		}

		/// <summary>
		/// .NET ImageList for large (32 x 32) icons
		/// </summary>
		public ImageList LargeImages {
			get {
				if( this.largeImages == null ) {
					this.largeImages = new ImageList();
				}
				return( this.largeImages );
			}
		}

		/// <summary>
		/// Get Image for file path
		/// </summary>
		public Image GetImage(string filePath, bool smallImage)
		{
			// Renders the icon into a new Bitmap sized from the first image of the chosen list.
			// The caller gets ownership of the image, or null when there is no icon for the path.
			Image bmp = null;
			FileInfoItem info = this[ filePath ];
			ImageList iList = smallImage ? this.SmallImages : this.LargeImages;

			if((iList != null) && (iList.Images.Count > 0) && 
				(info != null) && (info.ImageIndex > -1) && (info.ImageIndex < iList.Images.Count)) {

				int width = smallImage ? this.SmallIconSize.Width : this.LargeIconSize.Width;
				int height = smallImage ? this.SmallIconSize.Height : this.LargeIconSize.Height;
				bmp = new Bitmap( width, height );
				Graphics g = Graphics.FromImage(bmp);
				this.Draw( g, 0, 0, width, height, smallImage, filePath );
				g.Dispose();
			}
			return( bmp );
		}

		/// <summary>
		/// Image for folder
		/// </summary>
		public Image GetFolderImage(bool smallImage)
		{
			return GetImage( FolderTypeKey, smallImage );
		}

		/// <summary>
		/// Singleton instance
		/// </summary>
		public static ShellFileInfos	Infos {
			get {
				// Created on first access; every caller shares this one cache and its image lists.
				if( sInfos == null ) sInfos = new ShellFileInfos();
				return( sInfos );
			}
		}
		#endregion

		#region - Contructors -
		private ShellFileInfos()
		{
			this.smallImages = null;
			this.largeImages = null;
			this.fileInfoList = new Hashtable();;
		}
		#endregion

		#region - Fields -
		private ImageList smallImages = null;
		private ImageList largeImages = null;

		private Hashtable fileInfoList = null;
		#endregion

		#region - External Fields -
		/// <summary>
		/// Shell file information
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack = 1)]
		public struct ShFileInfo
		{
			public IntPtr IconHandle {
				get {
					return hIcon; 
				}
			}
			public int SysIconIndex {
				get {
					return iIcon; 
				}
			}
			public FileInfoFlags Attributes {
				get {
					return dwAttributes;
				}
			}
			public uint Size {
				get {
					// This value is passed to SHGetFileInfo as the structure size argument.
					return((uint)352);
				}
			}
			public string DisplayName {
				get {
					if(this.szDisplayName != null) return( this.szDisplayName );
					return string.Empty;
				}
			}
			public string TypeName {
				get {
					if(this.szTypeName != null) return( this.szTypeName );
					return string.Empty;
				}
			}

			private IntPtr	hIcon;
			private int			iIcon;
			private FileInfoFlags	dwAttributes;

			/// <summary>
			/// Inline fixed-length strings keep the struct's native layout matching what
			/// SHGetFileInfo writes into it.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]public string szTypeName;
		}

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon( IntPtr hIcon );

		[DllImport("shell32.dll")]
		internal static extern uint SHGetFileInfo(
			[In] string path,
			FileAttributes fileAttributes,
			ref ShFileInfo sfi,
			uint fileInfoSize,
			FileInfoFlags flags);

		//	<see href="https://docs.microsoft.com/en-us/windows/win32/api/shellapi/ne-shellapi-shgfi">
		[Flags]
		public enum FileInfoFlags : uint
		{
			SHGFI_ICON				= 0x000000100,     // get icon
			SHGFI_DISPLAYNAME		= 0x000000200,     // get display name
			SHGFI_TYPENAME			= 0x000000400,     // get type name
			SHGFI_ATTRIBUTES		= 0x000000800,     // get attributes
			SHGFI_ICONLOCATION		= 0x000001000,     // get icon location
			SHGFI_EXETYPE			= 0x000002000,     // return exe type
			SHGFI_SYSICONINDEX		= 0x000004000,     // get system icon index
			SHGFI_LINKOVERLAY		= 0x000008000,     // put a link overlay on icon
			SHGFI_SELECTED			= 0x000010000,     // show icon in selected state
			SHGFI_ATTR_SPECIFIED	= 0x000020000,     // get only specified attributes
			SHGFI_LARGEICON			= 0x000000000,     // get large icon
			SHGFI_SMALLICON			= 0x000000001,     // get small icon
			SHGFI_OPENICON			= 0x000000002,     // get open icon
			SHGFI_SHELLICONSIZE		= 0x000000004,     // get shell size icon
			SHGFI_PIDL				= 0x000000008,     // pszPath is a pidl
			SHGFI_USEFILEATTRIBUTES = 0x000000010     // use passed dwFileAttribute
		}
		#endregion
	}
	#endregion
}
