/*
 * Node of an archive's entry tree: a directory or a file, with compressed and uncompressed sizes
 * and an ordered list of children. AddChild keeps directories before files, each group sorted by
 * name, and EnsureFolder builds missing directory paths through it. AsString and FromString write
 * and read the tree as one delimited string. UpdateSizes fills each directory's totals from its
 * descendants.
 */
using System;
using System.Collections;
using System.Text;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
  public class ArchiveItem
  {
    public string Name = string.Empty;
    public bool IsDirectory = false;
    public UInt64 CompressedSize = 0;
    public UInt64 UncompressedSize = 0;
    /// <summary>
    /// AsString does not write this field, so items rebuilt by FromString keep DateTime.MinValue.
    /// </summary>
    public DateTime LastModified = DateTime.MinValue;
    /// <summary>
    /// Holds ArchiveItem objects: directories first, then files, each group in name order.
    /// </summary>
    public ArrayList Children = new ArrayList();
    /// <summary>
    /// Counts the directories among Children, which sit at the front of the list. AddChild keeps
    /// this count current, so adding straight to Children would throw off GetInsertIndex and
    /// FileCount.
    /// </summary>
    private int subfolderCount = 0;

    public ArchiveItem() { }

    public ArchiveItem(string name, bool isDirectory, UInt64 compressedSize, UInt64 uncompressedSize, DateTime lastModified)
    {
      this.Name = name;
      this.IsDirectory = isDirectory;
      this.CompressedSize = compressedSize;
      this.UncompressedSize = uncompressedSize;
      this.LastModified = lastModified;
    }

    public int ChildrenCount
    {
      get { return Children.Count; }
    }

    /// <summary>
    /// An out-of-range index returns null rather than throwing.
    /// </summary>
    public ArchiveItem GetChild(int i)
    {
      if ((i > -1) && (i < ChildrenCount))
        return (ArchiveItem)Children[i];
      else
        return null;
    }


    /// <summary>
    /// Searches only within the item's own group and returns the index of the first sibling whose
    /// name sorts after it, ignoring case, or else the group's end. For example, with directories
    /// "a" and "c" and a new directory "b", the range is 0 to 2 and "c" is the first greater name,
    /// so the index is 1. An equal name goes after the existing one.
    /// </summary>
    private int GetInsertIndex(ArchiveItem item)
    {
      int start, end;
      if (item.IsDirectory)
      {
        start = 0;
        end = subfolderCount;
      }
      else
      {
        start = subfolderCount;
        end = Children.Count;
      }
      for (int i = start; i < end; i++)
        if (String.Compare(GetChild(i).Name, item.Name,
             true) > 0)
          return i;
      return end;
    }

    public int AddChild(ArchiveItem item)
    {
      int ind = GetInsertIndex(item);
      this.Children.Insert(ind, item);
      if (item.IsDirectory)
        subfolderCount++;
      return ind;
    }

    /// <summary>
    /// Two items are equal when both their kind and their name match, with case counted. Sizes and
    /// children are ignored. EnsureFolder relies on this through Children.Contains and IndexOf.
    /// </summary>
    public override bool Equals(object obj)
    {
      return (obj is ArchiveItem) &&
        (((ArchiveItem)obj).IsDirectory == this.IsDirectory) &&
        (String.Compare(((ArchiveItem)obj).Name, this.Name, false) == 0);
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    /// <summary>
    /// These are the delimiters of the string form. A directory is written as '&lt;', its name, the
    /// packed-size marker and size, the unpacked-size marker and size, '/', its children, then
    /// '&gt;'. A file is written the same way without the brackets and ends with '|'. For example,
    /// folder "d" (10/20) holding file "f" (3/5) gives &lt;d·10·20/f·3·5|&gt;, with the markers at
    /// the dots.
    /// </summary>
    const char IDS_FOLDER_OPEN = '<';
    const char IDS_FOLDER_CLOSE = '>';
    const char IDS_FOLDER_END = '/';
    const char IDS_FILE_END = '|';
    const char IDS_PACKED_SIZE_START = '\x1';
    const char IDS_UNPACKED_SIZE_START = '\x2';

    /// <summary>
    /// Either character ends a name-and-sizes token and shows whether the token is a directory or a
    /// file.
    /// </summary>
    static readonly char[] IDA_TOKEN_END = new char[] { IDS_FOLDER_END, IDS_FILE_END };


    private void AddToString(StringBuilder sb)
    {
      if (IsDirectory)
        sb.Append(IDS_FOLDER_OPEN);
      sb.AppendFormat("{0}{1}{2}{3}{4}{5}",
        this.Name, IDS_PACKED_SIZE_START, this.CompressedSize,
        IDS_UNPACKED_SIZE_START, this.UncompressedSize, 
        (this.IsDirectory ? IDS_FOLDER_END : IDS_FILE_END));
      foreach (ArchiveItem item in this.Children)
        item.AddToString(sb);
      if (IsDirectory)
        sb.Append(IDS_FOLDER_CLOSE);
    }

    public string AsString()
    {
      StringBuilder sb = new StringBuilder();
      AddToString(sb);
      return sb.ToString();
    }

    private int GetItemStartPos(String s, int startIndex)
    {
      return s.IndexOf(IDS_FOLDER_OPEN, startIndex);
    }

    /// <summary>
    /// Reads from startPos up to the next '/' or '|'. The token excludes the terminator, whose kind
    /// sets isDirectory. Returns false when neither character appears.
    /// </summary>
    private bool GetToken(String s, int startPos,
      out String token, out bool isDirectory)
    {
      token = String.Empty;
      isDirectory = false;
      int endPos = s.IndexOfAny(IDA_TOKEN_END, startPos);
      if (endPos > -1)
      {
        token = s.Substring(startPos, endPos - startPos);
        isDirectory = (s[endPos] == IDS_FOLDER_END);
        return true;
      }
      return false; ;
    }

    /// <summary>
    /// Splits a token into a name and sizes. With no unpacked marker, UncompressedSize stays 0.
    /// With no packed marker, the whole token becomes the name. Numbers that cannot be parsed
    /// become 0.
    /// </summary>
    private bool GetTokenItem(String s, int startPos, 
      out String token, out ArchiveItem item)
    {
      item = null;
      bool isDirectory;
      bool found = GetToken(s, startPos, out token, out isDirectory);
      if (found)
      {
        item = new ArchiveItem();
        int sizesStartPos = token.IndexOf(IDS_PACKED_SIZE_START);
        if (sizesStartPos > -1)
        {
          item.Name = token.Substring(0, sizesStartPos);
          string sizes = token.Substring(sizesStartPos + 1);
          int uncompressedPos = sizes.IndexOf(IDS_UNPACKED_SIZE_START);
          if (uncompressedPos > -1)
          {
            item.CompressedSize = 
              MiscFunc.Str2ULongDef(sizes.Substring(0, uncompressedPos), 0);
            item.UncompressedSize =
              MiscFunc.Str2ULongDef(sizes.Substring(uncompressedPos + 1), 0);
          }
          else
            item.CompressedSize = MiscFunc.Str2ULongDef(sizes, 0);
        }
        else
          item.Name = token;
        item.IsDirectory = isDirectory;
      }

      return found;
    }

    /// <summary>
    /// Parses the tree that follows the root token. The top of foldersStack is the directory that
    /// receives new items. A directory token is pushed and its contents are read by a nested call;
    /// '&gt;' pops it and returns to the caller, which continues with the next sibling. A '&lt;' or
    /// '/' before a token is skipped. The method works only through the stack, so it does not
    /// matter which instance it is called on.
    /// </summary>
    private void ReadFromString(String s, ref int startPos,
      Stack foldersStack)
    {
      int pos = startPos;
      while (pos < s.Length)
      {
        if ((s[pos] == IDS_FOLDER_OPEN) || (s[pos] == IDS_FOLDER_END))
          pos++;
        if (s[pos] == IDS_FOLDER_CLOSE)
        {
          foldersStack.Pop();
          pos++;
          break;
        }
        String token = String.Empty;
        ArchiveItem item = null;
        if (!GetTokenItem(s, pos, out token, out item))
          break;
        ArchiveItem curFolder = ((ArchiveItem)foldersStack.Peek());
        curFolder.AddChild(item);
        // Skips past the token and its one-character terminator.
        pos += token.Length + 1;
        if ((s[pos] == IDS_FOLDER_OPEN) || (item.IsDirectory))
        {
          if (item.IsDirectory)
            foldersStack.Push(item);
          item.ReadFromString(s, ref pos, foldersStack);
        }
      }
      startPos = pos;
    }

    /// <summary>
    /// Rebuilds this item from AsString output. The first '&lt;' starts the root, whose name and
    /// sizes are copied onto this item, and the parsed children are added to the existing Children.
    /// Input with no '&lt;' leaves the item untouched.
    /// </summary>
    public void FromString(String s)
    {
      int startPos = GetItemStartPos(s, 0);
      if (startPos > -1)
      {
        String token = String.Empty;
        ArchiveItem rootItem = null;
        startPos++;
        if (GetTokenItem(s, startPos, out token, out rootItem))
        {
          this.Name = rootItem.Name;
          this.IsDirectory = rootItem.IsDirectory;
          this.CompressedSize = rootItem.CompressedSize;
          this.UncompressedSize = rootItem.UncompressedSize;
          startPos += token.Length + 1;
          Stack foldersStack = new Stack();
          if (this.IsDirectory)
            foldersStack.Push(this);
          this.ReadFromString(s, ref startPos, foldersStack);
        }
      }
    }

    /// <summary>
    /// Returns the directory at a separator-delimited path below this item, creating any missing
    /// levels. The first component is looked up: if found, the rest of the path is resolved from
    /// that child; otherwise that component and every later non-empty one are created as a chain.
    /// For example, components x then y with no existing x add x and x/y and return y. An empty
    /// path returns this item.
    /// </summary>
    public ArchiveItem EnsureFolder(String folder)
    {
      if (folder.Length == 0)
        return this;
      String[] arFolder = folder.Split(MiscFunc.DIR_SEPARATORS_ARRAY);
      for (int i = 0; i < arFolder.Length; i++)
      {
        ArchiveItem itemToLookFor = new ArchiveItem(arFolder[i], true, 0, 0, DateTime.MinValue);
        if (Children.Contains(itemToLookFor))
        {
          ArchiveItem item1 = GetChild(Children.IndexOf(itemToLookFor));           
          return item1.EnsureFolder(
            String.Join(MiscFunc.DIR_SEPARATOR_STRING, arFolder, i + 1, arFolder.Length - i - 1)
            );
        }
        else
        {
          ArchiveItem newItem = new ArchiveItem(arFolder[i], true, 0, 0, DateTime.MinValue);
          ArchiveItem item1 = GetChild(AddChild(newItem));
          for (int j = i + 1; j < arFolder.Length; j++)
          {
            if (arFolder[j].Length > 0)
            {
              newItem = new ArchiveItem(arFolder[j], true, 0, 0, DateTime.MinValue);
              item1 = item1.GetChild(item1.AddChild(newItem));
            }
          }
          return item1;
        }
      }
      return null;
    }

    /// <summary>
    /// Counts only direct files, not files inside subdirectories.
    /// </summary>
    public int FileCount
    {
      get { return Children.Count - subfolderCount; }
    }

    /// <summary>
    /// Sums the compressed and uncompressed sizes over all descendants and stores the totals on
    /// every directory visited, this one included. A compressed size equal to UInt32.MaxValue,
    /// whether a file's size or a subdirectory's total, is left out of the sum. Uncompressed sizes
    /// are always added.
    /// </summary>
    private void GetSizesRecursive(out UInt64 compressed,
      out UInt64 uncompressed)
    {
      compressed = 0;
      uncompressed = 0;

      foreach (ArchiveItem item in Children)
      {
        if (item.IsDirectory)
        {
          UInt64 itemUncompressed = 0, itemCompressed = 0;
          item.GetSizesRecursive(out itemCompressed, out itemUncompressed);
          if (itemCompressed != UInt32.MaxValue)
            compressed += itemCompressed;
          uncompressed += itemUncompressed;
        }
        else
        {
          if (item.CompressedSize != UInt32.MaxValue)
            compressed += item.CompressedSize;
          uncompressed += item.UncompressedSize;
        }
      }
      if (compressed != UInt32.MaxValue)
        CompressedSize = compressed;
      else
        CompressedSize = compressed;
      UncompressedSize = uncompressed;
    }

    /// <summary>
    /// Directory sizes reflect their contents only after this has run on the subtree.
    /// </summary>
    internal void UpdateSizes()
    {
      UInt64 compressedSize = 0, uncompressedSize = 0;
      GetSizesRecursive(out compressedSize, out uncompressedSize);

      if ((compressedSize != CompressedSize) || 
        (uncompressedSize != UncompressedSize))
      {
        if (compressedSize != UInt32.MaxValue)
          CompressedSize = compressedSize;
        UncompressedSize = uncompressedSize;
      }
    }
  }
}
