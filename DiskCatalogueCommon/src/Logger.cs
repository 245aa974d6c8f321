using System;
using System.IO;
using System.Threading;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Writes the enter/leave/trace/warn/error lines of one part to its log file.
	/// Logging never throws: a failure to write is ignored.
	/// </summary>
	public class Logger
	{
		private string fileName;
		private string name;
		private int depth;

		/// <param name="logFileName">Log file; a relative name is taken from the application folder.</param>
		/// <param name="name">Name written on each line.</param>
		public Logger(string logFileName, string name)
		{
			this.fileName = Path.IsPathRooted(logFileName) ? logFileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, logFileName);
			this.name = name;
		}

		public void enter(string format, params object[] args)
		{
			Write("ENTER", format, args);
			Interlocked.Increment(ref depth);
		}

		public void leave(string format, params object[] args)
		{
			if (Interlocked.Decrement(ref depth) < 0)
				depth = 0;
			Write("LEAVE", format, args);
		}

		public void trace(string format, params object[] args)
		{
			Write("TRACE", format, args);
		}

		public void warn(string format, params object[] args)
		{
			Write("WARN ", format, args);
		}

		public void error(string format, params object[] args)
		{
			Write("ERROR", format, args);
		}

		public void error(Exception e)
		{
			Write("ERROR", e == null ? string.Empty : e.ToString(), null);
		}

		private void Write(string kind, string format, object[] args)
		{
			try
			{
				string text = format;
				if (args != null && args.Length > 0)
					text = string.Format(format, args);
				string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} {1} [{2}] {3}{4}{5}",
					DateTime.Now, kind, Thread.CurrentThread.ManagedThreadId, name, new string(' ', 2 * Math.Max(depth, 0) + 1), text);
				lock (this)
				{
					using (StreamWriter sw = new StreamWriter(fileName, true))
						sw.WriteLine(line);
				}
			}
			catch (Exception)
			{
			}
		}
	}
}
