/*
 * Rewrites an HTML file in place so that local img sources become base64 data URIs. The file is
 * read with the system default encoding and written back as UTF-8.
 */
using System;
using System.IO;
using System.Text;
using System.Web;

namespace VELVORA.Core.IO
{
	public class HtmlImageEmbedder
	{
		private const string STR_Source = "src=\"";
		private const string STR_File = "file:///";

		public static void EmbedHtmlImages(string file)
		{
			var html = File.ReadAllText(file, Encoding.Default);
			var direoryName = Path.GetDirectoryName(file);
			// The "<img" search is case-sensitive, but the src=" search is not.
			var index = html.IndexOf("<img");
			while (index != -1)
			{
				var sourceIndex = html.IndexOf(STR_Source, index, System.StringComparison.CurrentCultureIgnoreCase);
				if (sourceIndex == -1)
					break;
				var start = sourceIndex + STR_Source.Length;
				var end = html.IndexOf('\"', start);
				if (end == -1)
					break;
				var length = end - start;
				var source = html.Substring(start, length);
				// http(s) and data:image sources are left unchanged.
				if (!source.StartsWith("http", System.StringComparison.CurrentCultureIgnoreCase) && !source.StartsWith("data:image", System.StringComparison.CurrentCultureIgnoreCase))
				{
					var fileBeforeDecode = HttpUtility.UrlDecode(source);
					var imgSourceData = MakeImageSrcData(source.Contains(STR_File) ? fileBeforeDecode.Replace(STR_File, string.Empty) : Path.Combine(direoryName, fileBeforeDecode));
					// String.Replace swaps every occurrence of the source text, so repeated images
					// are embedded at once.
					html = html.Replace(source, imgSourceData);
					// The scan resumes after the inserted data, so the base64 text is not searched
					// again.
					index = html.IndexOf(imgSourceData, index) + imgSourceData.Length;
				}
				else
				{
					index = html.IndexOf(source, index) + source.Length;
				}
				index = html.IndexOf("<img", index);
			}
			File.WriteAllText(file, html, Encoding.UTF8);
		}
		private static string MakeImageSrcData(string filename)
		{
			using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				var buffer = new byte[fs.Length];
				fs.Read(buffer, 0, Convert.ToInt32(fs.Length));

				// The MIME type is always image/jpg, whatever the file format.
				return "data:image/jpg;base64," + Convert.ToBase64String(buffer);
			}
		}
	}
}
