/*
 * Walks a directory tree depth first while building a parallel tree of items. The callback gets
 * the parent item and each subdirectory or matching file. For a subdirectory, its return value
 * becomes the parent for that folder's contents; for a file, it is discarded. Subdirectories are
 * handled before the files at each level, and the default filter admits only .txt files.
 */
using System;
using System.IO;

namespace VELVORA.Core.IO
{
    public static class DirectoryInfoExtensions
    {
        public static void TraverseWithItem<TItem>(this DirectoryInfo directoryInfo, TItem item, Func<TItem, FileSystemInfo, TItem> createAndInitItem, string fileFilter = "*.txt")
        {
            foreach (DirectoryInfo dirInfo in directoryInfo.GetDirectories())
            {
                var childItem = createAndInitItem(item, dirInfo);
                TraverseWithItem(dirInfo, childItem, createAndInitItem, fileFilter);
            }
            foreach (FileInfo fileInfo in directoryInfo.GetFiles(fileFilter))
                createAndInitItem(item, fileInfo);
        }
    }
}
