// Stand-in for the DynaZip unzip component CDUnZipNET: setting ActionDZ counts, lists or extracts the
// entries of the archive named by ZIPFile, to Destination or to memory, with System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

public class CDUnZipNET : IDisposable
{
    public enum DUZACTION { DUZ_EXTRACT, DUZ_GETCOUNT, DUZ_GETITEM, DUZ_GETINDEX, DUZ_MEMORY }

    public enum UNZIPRESPONSE
    {
        UZRE_OK, UZRE_EOF, UZRE_ERRORZIPFILE, UZRE_NOMEMORY, UZRE_READCRCERR, UZRE_OPENZIPFILE, UZRE_NOENTRY,
        UZRE_SAMEDRIVE, UZRE_NOINDEX, UZRE_WRITE, UZRE_CREATE, UZRE_CRCERR, UZRE_ERRORUSER, UZRE_ENCRYPTED1,
        UZRE_UNKNOWNMETHOD, UZRE_ENCRYPTED2, UZRE_BUSY, UZRE_VOLUMELABEL, UZRE_BADCOMMAND, UZRE_ABORT,
        UZRE_SKIP, UZRE_DISKFULL,
        /// <summary>The name ZipAblage checks for an entry missing from the archive.</summary>
        UZ_FILE_NOT_FOUND = UZRE_NOENTRY
    }

    public string ZIPFile { get; set; }
    public string Destination { get; set; }
    public string Filespec { get; set; }
    public bool OverwriteFlag { get; set; }
    public bool RecurseFlag { get; set; }
    public bool NoDirectoryNamesFlag { get; set; }
    public bool NoDirectoryItemsFlag { get; set; }
    public bool QuietFlag { get; set; }
    public bool AllQuiet { get; set; }
    public bool MessageCallbackFlag { get; set; }
    public int StartingOffset { get; set; }
    public int StartingOffsetH { get; set; }
    public byte[] MemoryBlock { get; set; }
    public int MemoryBlockSize { get; set; }
    public int MemoryBlockSizeH { get; set; }
    public string UnZIPString { get; private set; }
    public int UnZIPStringSize { get; set; }
    public int UnZIPStringSizeH { get; set; }
    public int UnZIPStringOffset { get; set; }
    public int UnZIPStringOffsetH { get; set; }
    public int UnZIPIndex { get; set; }
    public int ReturnCount { get; private set; }
    public string zi_FileName { get; private set; }
    public int zi_oSize { get; private set; }
    public int zi_oSizeHighPart { get; private set; }
    public UNZIPRESPONSE ErrorCode { get; private set; }

    // Names and sizes read by DUZ_GETCOUNT; DUZ_GETITEM walks them one per call, and no other
    // action moves that position.
    private List<Tuple<string, long>> items;
    private int nextItem;

    /// <summary>Setting the action runs it and sets ErrorCode.</summary>
    public DUZACTION ActionDZ
    {
        get { return action; }
        set { action = value; ErrorCode = Run(value); }
    }
    private DUZACTION action;

    private UNZIPRESPONSE Run(DUZACTION todo)
    {
        string zipPath = CDZipNET.Unquote(ZIPFile);
        if (!File.Exists(zipPath))
            return UNZIPRESPONSE.UZRE_OPENZIPFILE;
        try
        {
            using (ZipArchive archive = ZipFile.OpenRead(zipPath))
            {
                if (todo == DUZACTION.DUZ_GETCOUNT || items == null)
                {
                    items = archive.Entries.Select(e => Tuple.Create(e.FullName, e.Length)).ToList();
                    nextItem = 0;
                }
                switch (todo)
                {
                    case DUZACTION.DUZ_GETCOUNT:
                        ReturnCount = items.Count;
                        return UNZIPRESPONSE.UZRE_OK;
                    case DUZACTION.DUZ_GETITEM:
                        return SetItem(nextItem++, UNZIPRESPONSE.UZRE_EOF);
                    case DUZACTION.DUZ_GETINDEX:
                        return SetItem(UnZIPIndex, UNZIPRESPONSE.UZRE_NOINDEX);
                }
                List<ZipArchiveEntry> entries = Matching(archive);
                if (entries.Count == 0)
                    return UNZIPRESPONSE.UZRE_NOENTRY;
                return todo == DUZACTION.DUZ_MEMORY ? ToMemory(entries[0]) : Extract(entries);
            }
        }
        catch (InvalidDataException)
        {
            return UNZIPRESPONSE.UZRE_ERRORZIPFILE;
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
        {
            return UNZIPRESPONSE.UZRE_WRITE;
        }
    }

    private UNZIPRESPONSE SetItem(int index, UNZIPRESPONSE outOfRange)
    {
        if (index < 0 || index >= items.Count)
            return outOfRange;
        zi_FileName = items[index].Item1;
        zi_oSize = (int)items[index].Item2;
        zi_oSizeHighPart = (int)(items[index].Item2 >> 32);
        return UNZIPRESPONSE.UZRE_OK;
    }

    /// <summary>Filespec is "*.*" for all entries or a list of names, compared without case.</summary>
    private List<ZipArchiveEntry> Matching(ZipArchive archive)
    {
        string[] names = CDZipNET.SplitItems(Filespec);
        return archive.Entries.Where(e => names.Any(n => n == "*.*"
            || string.Equals(n, e.FullName, StringComparison.OrdinalIgnoreCase))).ToList();
    }

    private UNZIPRESPONSE Extract(List<ZipArchiveEntry> entries)
    {
        string destination = CDZipNET.Unquote(Destination);
        bool skipped = false;
        foreach (ZipArchiveEntry entry in entries)
        {
            string target = Path.Combine(destination, NoDirectoryNamesFlag ? entry.Name : entry.FullName);
            if (entry.Name.Length == 0)
            {
                Directory.CreateDirectory(target);
                continue;
            }
            if (File.Exists(target) && !OverwriteFlag)
            {
                skipped = true;
                continue;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            entry.ExtractToFile(target, true);
        }
        return skipped ? UNZIPRESPONSE.UZRE_SKIP : UNZIPRESPONSE.UZRE_OK;
    }

    /// <summary>Fills MemoryBlock when MemoryBlockSize is set, else UnZIPString, from the entry's
    /// bytes at the given offset.</summary>
    private UNZIPRESPONSE ToMemory(ZipArchiveEntry entry)
    {
        byte[] data;
        using (Stream s = entry.Open())
        using (var copy = new MemoryStream())
        {
            s.CopyTo(copy);
            data = copy.ToArray();
        }
        bool toBlock = MemoryBlockSize != 0 || MemoryBlockSizeH != 0;
        long size = toBlock ? CDZipNET.Join(MemoryBlockSizeH, MemoryBlockSize) : CDZipNET.Join(UnZIPStringSizeH, UnZIPStringSize);
        int start = (int)Math.Min(toBlock ? CDZipNET.Join(StartingOffsetH, StartingOffset)
                                          : CDZipNET.Join(UnZIPStringOffsetH, UnZIPStringOffset), data.Length);
        byte[] part = new byte[Math.Min(size, data.Length - start)];
        Array.Copy(data, start, part, 0, part.Length);
        if (toBlock)
            MemoryBlock = part;
        else
            UnZIPString = Encoding.Default.GetString(part);
        return UNZIPRESPONSE.UZRE_OK;
    }

    public void Dispose()
    {
        // Each action opens and closes the archive itself, so nothing is held here.
    }
}
