/*
 * Loads the leading bytes of one file into memory, up to an optional byte limit, and exposes them
 * with the file's bare name. ReadInfo must run before Content and ContentLength hold anything.
 * Until then, and after any failed read, Content is null and ContentLength is 0.
 */
using System;
using System.IO;

namespace DiskCatalogue.Filters.FolderInfo
{
	public class FileReader
	{
		private string fileName = string.Empty;
		private int maxBytes = 0;
		private byte[] fileContent = null;

		public FileReader( string fileName, int maxBytes)
		{
			this.fileName = fileName;
			this.maxBytes = maxBytes;
		}

		/// <summary>
		/// Save File Content length
		/// </summary>
		public int ContentLength
		{
			get
			{
				return (Content != null) ? Content.Length : 0;
			}
		}

		/// <summary>
		/// Save File Content
		/// </summary>
		public byte[] Content
		{
			get
			{
				return fileContent;
			}
		}

		/// <summary>
		/// Save File Name
		/// </summary>
		public string JustName
		{
			get
			{
				return Path.GetFileName( fileName);
			}
		}

		public bool ReadInfo()
		{
			bool res = false;

			fileContent = null;

			try
			{
				if ( File.Exists( fileName))
				{
					FileStream fs = new FileStream( fileName, FileMode.Open, FileAccess.Read, FileShare.None);
					try
					{
						BinaryReader br = new BinaryReader( fs);
						int fileLength = (int)fs.Length;
						// A limit of 0 or less reads the whole file. For example, a limit of 4000
						// on a 10000-byte file reads 4000 bytes, and the same limit on a 300-byte
						// file reads 300.
						int readFileLength = ( maxBytes > 0) ? Math.Min( maxBytes, fileLength) : fileLength;
						fileContent = br.ReadBytes( readFileLength);

						res = ContentLength > 0;
					}
					finally
					{
						fs.Close();
					}
				}
			}
			catch ( Exception exc)
			{
				FilterConfig.Log.error( exc);
			}

			return res;
		}
	}
}
