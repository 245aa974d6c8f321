/*
 * Holds a four-byte code and builds it from text, a byte array or a stream. Equals and == go
 * through CompareTo, which checks the bytes, and GetHashCode uses the text form, so equal codes
 * hash alike and work as Hashtable keys.
 */
using System;
using System.IO;
using System.Text;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Summary description for FourCC.
	/// </summary>
	public class FourCC : IComparable
	{
		public const int STRUCT_SIZE = 4;
		private byte[] body = new byte[4];

		public FourCC(){}

		public FourCC(string fourCC)
		{
			// At most four characters are used; a shorter string leaves trailing zero bytes.
			char[] ch = fourCC.ToCharArray(0, Math.Min(4, fourCC.Length));
			byte[] b2 = Encoding.ASCII.GetBytes(ch, 0, Math.Min(4, ch.Length));
			Array.Copy(b2, 0, body, 0, b2.Length);
		}

		public FourCC(byte[] b) : this(b, 0) {}
		public FourCC(byte[] b, int startIndex)
		{
			FromByteArray(b, startIndex);
		}
	
		public void Clear()
		{
			Array.Clear(body, 0, body.Length);
		}

		public bool ReadFromStream(Stream stream)
		{
			Clear();
			// Returns true only if one Read call returns all four bytes; a short read leaves the
			// rest zero.
			return stream.Read(body, 0, body.Length) == body.Length;
		}
	
		public void FromByteArray(byte[] b, int startIndex)
		{
			if(startIndex < b.Length)
				Array.Copy(b, startIndex, body, 0, Math.Min(4, b.Length-startIndex));
		}
	
		/// <summary>
		/// This is not an ordering: it returns 0 for equal, 1 for any difference, and -1 for null
		/// or another type.
		/// </summary>
		public int CompareTo(object obj)
		{
			if(obj == null || !(obj is FourCC))
				return -1;
			
			FourCC cmp = obj as FourCC;
			for(int i=0; i<4; i++)
			{
				if(body[i] != cmp.body[i])
					return 1;
			}
			return 0;
		}
	
		public override bool Equals(object obj)
		{
			return this.CompareTo(obj) == 0;
		}
	
		public byte[] Body
		{
			get{return body;}
		}

		public override int GetHashCode()
		{
			return this.ToString().GetHashCode ();
		}

		public override string ToString()
		{
			return Encoding.ASCII.GetString(body).Replace('\0', ' ');
		}
	
		public static bool operator==(FourCC o1, FourCC o2)
		{
			if((object)o1 == null)
				return (object)o2 == null;
			
			return o1.CompareTo(o2) == 0;
		}
	
		public static bool operator!=(FourCC o1, FourCC o2)
		{
			if((object)o1 == null)
				return (object)o2 != null;
			
			return o1.CompareTo(o2) != 0;
		}
	}
}
