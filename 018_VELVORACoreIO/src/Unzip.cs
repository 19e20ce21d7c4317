/*
 * Wraps a CDUnZipNET instance to list entries, extract them to disk and unpack them into memory.
 * Every library call goes through Perform, which sets ActionDZ and then throws UnzipException when
 * ErrorCode is not UZRE_OK. Paths and entry names are handed to the library wrapped in double
 * quotes. The Filter property rebuilds Filespec each time it is set, so each extraction method
 * sets Filter first. The one library object keeps its flags and size fields between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static CDUnZipNET;

namespace VELVORA.Core.IO
{
  public class Unzip : IDisposable
  {
    private readonly CDUnZipNET zipArchive;
    private string[] filter;

    public string ZipFilePath
    {
      get
      {
        // The setter stores the path in quotes, and the getter strips the first and last
        // character. A stored "C:\a.zip" in quotes returns C:\a.zip; anything of two characters or
        // fewer returns empty.
        return this.zipArchive.ZIPFile.Length <= 2 ? string.Empty : this.zipArchive.ZIPFile.Substring(1, this.zipArchive.ZIPFile.Length - 2);
      }
      private set
      {
        this.zipArchive.ZIPFile = string.Format("\"{0}\"", value);
      }
    }

    public string ExtractionPath
    {
      get
      {
        return this.zipArchive.Destination.Length <= 2 ? string.Empty : this.zipArchive.Destination.Substring(1, this.zipArchive.Destination.Length - 2);
      }
      private set
      {
        this.zipArchive.Destination = string.Format("\"{0}\"", value);
      }
    }

    private string[] Filter
    {
      get => this.filter;
      set
      {
        this.filter = value;
        this.SetFileSpec();
      }
    }

    /// <summary>
    /// Each read runs a fresh listing through the library.
    /// </summary>
    public string[] Files => this.ListFiles();

    public Unzip(string zipFilePath)
    {
      this.zipArchive = new CDUnZipNET()
      {
        AllQuiet = true,
        MessageCallbackFlag = true,
        OverwriteFlag = true,
        QuietFlag = true,
        RecurseFlag = true,
        NoDirectoryItemsFlag = false,
        NoDirectoryNamesFlag = false,
        StartingOffset = 0,
        StartingOffsetH = 0
      };
      this.ZipFilePath = zipFilePath;
    }

    public void ExtractTo(string destinationPath, string fileName = null)
    {
      this.Filter = new string[1]{ fileName };
      this.Decompress(destinationPath);
    }

    public void ExtractTo(string destinationPath, string[] fileNames)
    {
      this.Filter = fileNames;
      this.Decompress(destinationPath);
    }

    private void SetFileSpec()
    {
      // Example: { "a.txt", null, "b.txt" } becomes "\"a.txt\" \"b.txt\" " with a trailing space.
      // A null, empty or all-empty filter falls back to "*.*".
      if (this.Filter != null && this.Filter.Length > 0)
      {
        StringBuilder stringBuilder = new StringBuilder();
        foreach (string str in this.Filter)
          stringBuilder.Append(!string.IsNullOrEmpty(str) ? string.Format("\"{0}\" ", str) : string.Empty);
        this.zipArchive.Filespec = stringBuilder.Length > 0 ? stringBuilder.ToString() : "*.*";
      }
      else
        this.zipArchive.Filespec = "*.*";
    }

    private void Decompress(string destinationPath)
    {
      this.zipArchive.AllQuiet = false;
      this.zipArchive.OverwriteFlag = true;
      this.zipArchive.QuietFlag = false;
      this.ExtractionPath = destinationPath;
      bool anyMissing = false;
      List<string> archiveFiles = new List<string>(this.Files);
      // Extraction goes ahead when the filter names nothing (so Filespec is "*.*") or when every
      // filter entry equals an archive entry ignoring case. Otherwise it throws with UZRE_NOENTRY
      // before anything is extracted.
      bool noNameGiven = this.Filter.Count(o => !string.IsNullOrEmpty(o)) == 0;
      foreach (string fileInFilter in this.Filter)
      {
        string match = archiveFiles.Find(file => string.Compare(file, fileInFilter, true) == 0);
        anyMissing |= match == null;
      }
      if (noNameGiven || !anyMissing)
      {
        this.Perform(DUZACTION.DUZ_EXTRACT);
      }
      else
      {
        throw new UnzipException(string.Format(MultiLang.ml.ml_string(1037, "Beim Dekomprimieren von '{0}':{1} trat ein Fehler auf."), this.zipArchive.ZIPFile, this.zipArchive.Filespec), UNZIPRESPONSE.UZRE_NOENTRY);
      }
    }

    private string[] ListFiles()
    {
      this.zipArchive.AllQuiet = true;
      this.zipArchive.QuietFlag = true;
      List<string> fileNames = new List<string>();
      int count = this.GetCount();
      // Issues DUZ_GETITEM once per counted entry and reads zi_FileName after each call.
      for (int index = 0; index < count; ++index)
      {
        this.Perform(DUZACTION.DUZ_GETITEM);
        fileNames.Add(this.zipArchive.zi_FileName);
      }
      return fileNames.ToArray();
    }

    public byte[] ToByteArray(string fileName)
    {
      // First needs an exact, case-sensitive name match and throws InvalidOperationException when
      // there is none. An entry whose low and high size parts are both zero returns an empty array
      // without calling the library.
      ZipInfo zipInfo = this.GetZipInfos().First(o => o.FileName == fileName);
      if (zipInfo.FileSize == 0 && zipInfo.FileSizeH == 0)
        return new byte[0];
      this.Filter = new string[1] { zipInfo.FileName };
      this.zipArchive.MemoryBlockSize = zipInfo.FileSize;
      this.zipArchive.MemoryBlockSizeH = zipInfo.FileSizeH;
      this.zipArchive.StartingOffset = 0;
      this.zipArchive.StartingOffsetH = 0;
      // The string size and offset fields are cleared here, while ToString clears the memory-block
      // fields instead; both then run DUZ_MEMORY.
      this.zipArchive.UnZIPStringSize = 0;
      this.zipArchive.UnZIPStringSizeH = 0;
      this.zipArchive.UnZIPStringOffset = 0;
      this.zipArchive.UnZIPStringOffsetH = 0;
      this.Perform(DUZACTION.DUZ_MEMORY);
      return this.zipArchive.MemoryBlock;
    }

    public string ToString(
      int stringSize,
      int stringSizeH,
      string filter = null,
      int stringOffset = 0,
      int stringOffsetH = 0)
    {
      this.Filter = new string[1] { filter };
      this.zipArchive.UnZIPStringSize = stringSize;
      this.zipArchive.UnZIPStringSizeH = stringSizeH;
      this.zipArchive.UnZIPStringOffset = stringOffset;
      this.zipArchive.UnZIPStringOffsetH = stringOffsetH;
      this.zipArchive.MemoryBlockSize = 0;
      this.zipArchive.MemoryBlockSizeH = 0;
      this.zipArchive.StartingOffset = 0;
      this.zipArchive.StartingOffsetH = 0;
      this.Perform(DUZACTION.DUZ_MEMORY);
      return this.zipArchive.UnZIPString;
    }

    public int GetCount()
    {
      // Any failure, including an UnzipException from Perform, yields 0, so ListFiles and
      // GetZipInfos return nothing instead of throwing.
      try
      {
        this.Perform(DUZACTION.DUZ_GETCOUNT);
        return this.zipArchive.ReturnCount;
      }
      catch
      {
        return 0;
      }
    }

    public IEnumerable<ZipInfo> GetZipInfos()
    {
      // Lazy: the library is queried only while the sequence is enumerated. Each step reads the
      // shared zi_ fields into a new ZipInfo at that point.
      int count = this.GetCount();
      for (int i = 0; i < count; ++i)
      {
        this.Perform(DUZACTION.DUZ_GETITEM);
        yield return new ZipInfo(this.zipArchive.zi_FileName, this.zipArchive.zi_oSize, this.zipArchive.zi_oSizeHighPart);
      }
    }

    public ZipInfo GetZipInfo(int zipId)
    {
      this.zipArchive.UnZIPIndex = zipId;
      this.Perform(DUZACTION.DUZ_GETINDEX);
      return new ZipInfo(this.zipArchive.zi_FileName, this.zipArchive.zi_oSize, this.zipArchive.zi_oSizeHighPart);
    }

    private void Perform(DUZACTION action)
    {
      this.zipArchive.ActionDZ = action;
      this.ValidateStatus();
    }

    private void ValidateStatus()
    {
      if (this.zipArchive.ErrorCode != UNZIPRESPONSE.UZRE_OK)
      {
        throw new UnzipException(string.Format(MultiLang.ml.ml_string(1037, "Beim Dekomprimieren von '{0}':{1} trat ein Fehler auf."), this.zipArchive.ZIPFile, this.zipArchive.Filespec), this.zipArchive.ErrorCode);
      }
    }

    public void Dispose()
    {
      this.zipArchive.Dispose();
    }
  }
}
