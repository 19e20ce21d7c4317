// Stand-in for the DynaZip zip component CDZipNET: setting ActionDZ packs files, folders or a memory
// block into the archive named by ZIPFile, or deletes entries, with System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

public class CDZipNET : IDisposable
{
    public enum DZACTION { DZ_ADD, DZ_DELETE, DZ_MEMORY }

    public enum ZIPSUBOPTION { ZSO_CASESENSITIVELIST }

    public enum ZIPRESPONSE
    {
        ZRE_OK, ZRE_ACTIVE, ZRE_EOF, ZRE_READ, ZRE_NOMEMORY, ZRE_CANTFIND, ZRE_SPLITERROR, ZRE_COMMENT,
        ZRE_CRCERR, ZRE_ABORT, ZRE_TEMP, ZRE_READ_ERROR, ZRE_FILE_NOTFOUND, ZRE_FILE_EXIST, ZRE_FILE_ERROR,
        ZRE_CANTMAKE, ZRE_PARMERROR, ZRE_COMPLETEERROR, ZRE_NOFILE, ZRE_HWERROR, ZRE_MVERROR, ZRE_NOTSUPPORTED
    }

    public string ZIPFile { get; set; }
    public string ItemList { get; set; }
    public string Comment { get; set; }
    public bool AddCommentFlag { get; set; }
    public bool NoDirectoryNamesFlag { get; set; }
    public bool NoDirectoryEntriesFlag { get; set; }
    public bool GrowExistingFlag { get; set; }
    public bool LargeZIPFilesFlag { get; set; }
    public bool RecurseFlag { get; set; }
    public bool DeleteOriginalFlag { get; set; }
    public bool QuietFlag { get; set; }
    public bool AllQuiet { get; set; }
    public bool MessageCallbackFlag { get; set; }
    public ZIPSUBOPTION ZipSubOptions { get; set; }
    public byte[] MemoryBlock { get; set; }
    public int MemoryBlockSize { get; set; }
    public int MemoryBlockSizeH { get; set; }
    public ZIPRESPONSE ErrorCode { get; private set; }

    /// <summary>Setting the action runs it and sets ErrorCode.</summary>
    public DZACTION ActionDZ
    {
        get { return action; }
        set { action = value; ErrorCode = Run(value); }
    }
    private DZACTION action;

    private ZIPRESPONSE Run(DZACTION todo)
    {
        string zipPath = Unquote(ZIPFile);
        string[] items = SplitItems(ItemList);
        try
        {
            if (todo == DZACTION.DZ_DELETE)
                return Delete(zipPath, items);
            if (todo == DZACTION.DZ_MEMORY && (items.Length == 0 || MemoryBlock == null))
                return ZIPRESPONSE.ZRE_PARMERROR;
            // Sources are (full path, entry name) pairs; the archive itself is never packed into itself.
            var sources = todo == DZACTION.DZ_MEMORY ? null : items.SelectMany(Expand)
                .Where(s => !string.Equals(Path.GetFullPath(s.Item1), Path.GetFullPath(zipPath), StringComparison.OrdinalIgnoreCase)).ToList();
            if (sources != null && sources.Count == 0)
                return ZIPRESPONSE.ZRE_FILE_NOTFOUND;
            if (!GrowExistingFlag && File.Exists(zipPath))
                File.Delete(zipPath);
            using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Update))
            {
                if (sources == null)
                {
                    archive.GetEntry(items[0])?.Delete();
                    using (Stream s = archive.CreateEntry(items[0]).Open())
                        s.Write(MemoryBlock, 0, (int)Math.Min(Join(MemoryBlockSizeH, MemoryBlockSize), MemoryBlock.Length));
                }
                else
                    foreach (var source in sources)
                    {
                        archive.GetEntry(source.Item2)?.Delete();
                        archive.CreateEntryFromFile(source.Item1, source.Item2);
                    }
            }
            if (AddCommentFlag && Comment != null && !WriteComment(zipPath))
                return ZIPRESPONSE.ZRE_COMMENT;
            if (DeleteOriginalFlag && sources != null)
                sources.ForEach(s => File.Delete(s.Item1));
            return ZIPRESPONSE.ZRE_OK;
        }
        catch (Exception e) when (e is FileNotFoundException || e is DirectoryNotFoundException)
        {
            return ZIPRESPONSE.ZRE_FILE_NOTFOUND;
        }
        catch (InvalidDataException)
        {
            return ZIPRESPONSE.ZRE_READ;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return ZIPRESPONSE.ZRE_CANTMAKE;
        }
    }

    /// <summary>An item is a file or a wildcard such as "C:\in\*.*"; with RecurseFlag the
    /// wildcard also takes subfolders. Entry names are relative to the item's folder.</summary>
    private System.Collections.Generic.IEnumerable<Tuple<string, string>> Expand(string item)
    {
        string folder = Path.GetDirectoryName(Path.GetFullPath(item));
        string[] files = Directory.GetFiles(folder, Path.GetFileName(item),
            RecurseFlag ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        return files.Select(f => Tuple.Create(f, NoDirectoryNamesFlag ? Path.GetFileName(f)
            : f.Substring(folder.Length).TrimStart(Path.DirectorySeparatorChar).Replace(Path.DirectorySeparatorChar, '/')));
    }

    private static ZIPRESPONSE Delete(string zipPath, string[] names)
    {
        if (!File.Exists(zipPath))
            return ZIPRESPONSE.ZRE_FILE_EXIST;
        using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Update))
        {
            var entries = archive.Entries.Where(e => names.Contains(e.FullName)).ToList();
            if (entries.Count == 0)
                return ZIPRESPONSE.ZRE_NOFILE;
            entries.ForEach(e => e.Delete());
        }
        return ZIPRESPONSE.ZRE_OK;
    }

    /// <summary>Writes Comment into the end-of-central-directory record, replacing any old one.</summary>
    private bool WriteComment(string zipPath)
    {
        byte[] text = Encoding.Default.GetBytes(Comment);
        if (text.Length > ushort.MaxValue)
            return false;
        using (var file = new FileStream(zipPath, FileMode.Open, FileAccess.ReadWrite))
        {
            byte[] tail = new byte[Math.Min(file.Length, 22 + ushort.MaxValue)];
            file.Seek(-tail.Length, SeekOrigin.End);
            file.Read(tail, 0, tail.Length);
            int i = tail.Length - 22;
            while (BitConverter.ToUInt32(tail, i) != 0x06054b50)
                i--;
            file.SetLength(file.Length - tail.Length + i + 20);
            file.Seek(0, SeekOrigin.End);
            file.Write(BitConverter.GetBytes((ushort)text.Length), 0, 2);
            file.Write(text, 0, text.Length);
        }
        return true;
    }

    /// <summary>Splits a list of names, each in quotes or free of spaces.</summary>
    internal static string[] SplitItems(string list)
    {
        return Regex.Matches(list ?? string.Empty, "\"([^\"]*)\"|(\\S+)").Cast<Match>()
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value)
            .Where(s => s.Length > 0).ToArray();
    }

    /// <summary>Joins the high and low 32-bit halves of a size.</summary>
    internal static long Join(int high, int low)
    {
        return ((long)high << 32) | (uint)low;
    }

    internal static string Unquote(string path)
    {
        return (path ?? string.Empty).Trim().Trim('"');
    }

    public void Dispose()
    {
        // Each action opens and closes the archive itself, so nothing is held here.
    }
}
