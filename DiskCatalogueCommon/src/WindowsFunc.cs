using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// user32 window functions. Where user32 is missing the calls throw, and the callers
	/// catch that.
	/// </summary>
	public sealed class WindowsFunc
	{
		private WindowsFunc()
		{
		}

		/// <summary>ShowWindow commands (SW_*).</summary>
		public enum WindowShowStyle
		{
			ShowNormal = 1,
			ShowMaximized = 3,
			Restore = 9
		}

		/// <summary>AnimateWindow flags (AW_*).</summary>
		[Flags]
		public enum AnnimateWindowFlags
		{
			HorPositive = 0x1,
			HorNegative = 0x2,
			VertPositive = 0x4,
			VertNegative = 0x8,
			Hide = 0x10000,
			Activate = 0x20000,
			Slide = 0x40000
		}

		[DllImport("user32.dll")]
		public static extern IntPtr GetLastActivePopup(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool IsZoomed(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool IsWindowVisible(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		public static extern bool SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern bool AnimateWindow(IntPtr hWnd, int timeMs, AnnimateWindowFlags flags);

		/// <summary>True on Windows 2000 and later, which have AnimateWindow.</summary>
		public static bool SupportsWindowAnimation
		{
			get
			{
				OperatingSystem os = Environment.OSVersion;
				return os.Platform == PlatformID.Win32NT && os.Version.Major >= 5;
			}
		}
	}

	/// <summary>
	/// Reads the file system flags stored with a disk (Disks.FileSystemFlags, as
	/// GetVolumeInformation returns them).
	/// </summary>
	public sealed class WinIO
	{
		private const uint FILE_CASE_SENSITIVE_SEARCH = 0x00000001;
		private const uint FILE_READ_ONLY_VOLUME = 0x00080000;

		private WinIO()
		{
		}

		public static bool IsCaseSensitiveFileSystem(uint fsFlags)
		{
			return (fsFlags & FILE_CASE_SENSITIVE_SEARCH) != 0;
		}

		public static bool IsReadOnlyFileSystem(uint fsFlags)
		{
			return (fsFlags & FILE_READ_ONLY_VOLUME) != 0;
		}
	}

	/// <summary>
	/// Network connections (mpr.dll). Where mpr is missing the calls throw, and the callers
	/// catch that.
	/// </summary>
	public class WNet
	{
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		private class NETRESOURCE
		{
			public int dwScope;
			public int dwType;
			public int dwDisplayType;
			public int dwUsage;
			public string lpLocalName;
			public string lpRemoteName;
			public string lpComment;
			public string lpProvider;
		}

		private const int RESOURCETYPE_DISK = 1;

		[DllImport("mpr.dll", CharSet = CharSet.Unicode)]
		private static extern uint WNetAddConnection3(IntPtr hwndOwner, NETRESOURCE netResource, string password, string userName, uint flags);

		[DllImport("mpr.dll", CharSet = CharSet.Unicode)]
		private static extern uint WNetCancelConnection2(string name, int flags, bool force);

		private string lastError = string.Empty;

		/// <summary>The message of the last failed call.</summary>
		public string LastError
		{
			get { return lastError; }
		}

		public uint CancelConnection(string name, int flags, bool force)
		{
			return SetError(WNetCancelConnection2(name, flags, force));
		}

		/// <summary>Connects a network folder; 0 on success, else the Win32 error code.</summary>
		public uint AddConnection(IntPtr hwndOwner, string localName, string remoteName, string password, string userName, uint flags)
		{
			NETRESOURCE nr = new NETRESOURCE();
			nr.dwType = RESOURCETYPE_DISK;
			nr.lpLocalName = localName != null && localName.Length > 0 ? localName : null;
			nr.lpRemoteName = remoteName;
			return SetError(WNetAddConnection3(hwndOwner, nr, password, userName, flags));
		}

		private uint SetError(uint err)
		{
			lastError = err == 0 ? string.Empty : new Win32Exception((int)err).Message;
			return err;
		}

		/// <summary>True when the folder exists; else lastError tells why.</summary>
		public static bool DirectoryExists(string path, out string lastError)
		{
			lastError = string.Empty;
			if (Directory.Exists(path))
				return true;
			lastError = string.Format(Errors.Resources.GetString("WNet.DirectoryNotFound"), path);
			return false;
		}
	}
}
