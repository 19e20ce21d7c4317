/*
 * Chooses an image source for a file by its extension: RTF and PDF files get extractors, common
 * raster formats get ImageProvider, and anything else yields null.
 */
using VELVORA.Core.Data;
using System;
using System.Drawing.Imaging;
using System.IO;
using ZXing;
using ZXing.Common;

namespace VELVORA.GEObüro.IO
{
    public class DokumentScanner
    {
        public CodeImageParserProvider GetImageProvider(string filePath)
        {
            // The extension is lower-cased and its dot removed, so "Scan.PDF" matches "pdf"; a
            // file without an extension gives "" and falls through to default.
            switch (Path.GetExtension(filePath).ToLower().TrimStart('.'))
            {
                case "rtf":
                    return new RtfImageExtractor(filePath);

                case "pdf":
                    return new PdfImageExtractor(filePath);

                case "png":
                case "jpg":
                case "bmp":
                case "tif":
                case "gif":
                case "jpeg":
                case "tiff":
                case "exif":
                    return new ImageProvider(filePath);


                default:
                    return null;
            }
        }
    }
}
