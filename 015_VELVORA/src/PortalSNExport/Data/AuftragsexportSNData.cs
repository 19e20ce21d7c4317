/*
 * Writes the order object as XML to the given path, replacing any existing file, then sets that
 * file's creation time to the current UTC time.
 */
using System;
using System.IO;
using VELVORA.PortalSnExport.Model.PortalSn;
using PortalSNExport.Model.PortalSn;
using System.Xml.Serialization;
using VELVORA.AuftragsexportSN;

namespace VELVORA.PortalSnExport.Data
{
	public class AuftragsexportSNData
	{
		public void Speichern(auftragType auftrag, string filePath, string geoBüroVersion)
		{
			using (Stream stream = File.Create(filePath))
			{
				XmlSerializer serializer = new XmlSerializer(auftrag.GetType());
				serializer.Serialize(stream, auftrag);
				stream.Close();
				File.SetCreationTimeUtc(filePath, DateTime.UtcNow);
			}
		}
	}
}
