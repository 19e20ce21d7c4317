/*
 * Stores documents in a SQL Server database and reads them back. A GBDokument row holds the name,
 * type and creation time. Each GBDokumentInfo row under it records one action (status, remark,
 * user, file signature) and may hold the file bytes in _FSDaten. Plain lookups go through the
 * injected connector, using '?' parameters or values formatted into the SQL text. File bytes move
 * through a fresh GEObueroModel context with SqlClient streaming inside a TransactionScope. Saving
 * goes UpdateDokument, then a signature check, then InsertIntoGBDokumentInfo, then an optional
 * upload; reading streams the bytes into a temp file under TempPfad and undoes any compression.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Domain;
using VELVORA.GEObüro.IO;
using Z.EntityFramework.Plus;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Transactions;

namespace VELVORA.GEObüro.Dokumente
{
	public class DokumentRepository : IDokumentRepository
	{
		/// <summary>
		/// Shared by every instance. When true, content that is not stored zipped crosses the wire
		/// gzip-compressed, using COMPRESS or DECOMPRESS on the server and GZip locally.
		/// </summary>
		public static bool transferWithCompression = false;
		/// <summary>
		/// Serves both as the SQL command timeout and as the TransactionScope timeout; 15 minutes
		/// becomes 900 seconds.
		/// </summary>
		public static int transferTimeoutMinutes = 15;

		private readonly IAdressDataManager adressDataManager;
		private readonly IDbConnector connector;
		/// <summary>
		/// Maximum length of GBDokument.Name. GetName and SetDokumentName cut longer names to this
		/// many characters.
		/// </summary>
		private const ushort nameFieldLength = 255;
		private readonly IInputService<string> inputService;
		/// <summary>
		/// A Vorgangsart ID that IsZahlungsvorgang counts as a payment case, in addition to the
		/// range 2 to 9.
		/// </summary>
		private readonly int eingangsrechnungVorgangsartId;

		public IDokumentenManagementInfo DokumentenManagementInfo { get; }

		public DokumentRepository(IDbConnector connector, IDokumentenManagementInfo dokumentenManagementInfo, IAdressDataManager adressDataManager, IInputService<string> inputService, int eingangsrechnungVorgangsartId)
		{
			this.eingangsrechnungVorgangsartId = eingangsrechnungVorgangsartId;
			this.inputService = inputService;
			this.adressDataManager = adressDataManager;
			DokumentenManagementInfo = dokumentenManagementInfo;
			this.connector = connector;
		}

		/// <summary>
		/// Starts only the connector's transaction. Work done through a GEObueroModel below runs in
		/// the TransactionScope created at that point.
		/// </summary>
		public void BeginTransaction()
		{
			connector.BeginTransaction();
		}

		public void Commit()
		{
			connector.CommitTransaction();
		}

		public void Rollback()
		{
			connector.RollbackTransaction();
		}

		/// <summary>
		/// A file named "4711.pdf" yields 4711. A name that is not a whole number yields 0, because
		/// a failed TryParse leaves id at its default.
		/// </summary>
		public int GetDokumentIdFrom(string fileName)
		{
			int.TryParse(Path.GetFileNameWithoutExtension(fileName), out int id);
			return id;
		}

		/// <summary>
		/// Maps a GBDokumentInfo ID to the GBDokument it belongs to. The overload taking a context
		/// runs the same query on the connection of an open upload transaction.
		/// </summary>
		public int GetDokumentId(int dokumentInfoId)
		{
			var select = GetSelectForDokumentID(dokumentInfoId);
			var dokumentId = connector.ExecuteScalar<int>(select);
			return dokumentId;
		}

		public int GetDokumentId(int dokumentInfoId, GEObueroModel dbContext)
		{
			var select = GetSelectForDokumentID(dokumentInfoId);
			var dokumentId = dbContext.Database.ExecuteScalarAs<int>(select);
			return dokumentId;
		}

		/// <summary>
		/// WITH (NOLOCK), used by most reads here, reads without taking shared locks.
		/// </summary>
		private string GetSelectForDokumentID(int dokumentInfoId)
		{
			var select = $@"
SELECT #Dokument
FROM GBDokumentInfo WITH (NOLOCK)
WHERE ID={dokumentInfoId};
";

			return select;
		}

		/// <summary>
		/// GetDokument is called with info=true, so dokumentInfoId selects the version through that
		/// row's signature. A Kopie entry is then written: remark only when no content was found,
		/// otherwise with the content re-uploaded from the temp file. dokument.Id is a GBDokument
		/// ID, and UpdateDokument uses its first argument as a GBDokument ID in every query it
		/// reaches.
		/// </summary>
		public void CopyDokumentInfo(int dokumentInfoId, string bemerkung)
		{
			using (var dokument = GetDokument(dokumentInfoId, true))
			{
				if (dokument != null)
				{
					if (dokument.TempFile == null)
					{
						UpdateDokumentInfo(dokument.Id, DokumentStatus.Kopie, bemerkung);
					}
					else
					{
						UpdateDokument(dokument.Id, DokumentStatus.Kopie, bemerkung, dokument.TempFile.FilePath, writeToFileStream: true);
					}
				}
			}
		}

		/// <summary>
		/// Creates a new GBDokument with a fresh creation time and no D3_doc_id, then copies at
		/// most one content version into it. The caller gets the new document ID.
		/// </summary>
		public int CopyDokument(int docId)
		{
			var insertInto = @"
INSERT INTO [dbo].[GBDokument]
           ([Name]
           ,[Dokumenttyp]
           ,[#Druckart]
           ,[erzeugt]
           ,[D3_doc_id]
           ,[#Auftrag#FolgeAuftrag]
           ,[#Vorgangsart#FolgeVorgangsart]
           ,[#Adresse#FolgeAdresse])
SELECT [Name]
           ,[Dokumenttyp]
           ,[#Druckart]
           ,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" +
$@"
           ,NULL [D3_doc_id]
           ,[#Auftrag#FolgeAuftrag]
           ,[#Vorgangsart#FolgeVorgangsart]
           ,[#Adresse#FolgeAdresse]
FROM [dbo].[GBDokument] WITH (NOLOCK)
WHERE ID = {docId};
SELECT coalesce(Scope_Identity(),@@IDENTITY);
";
			// The trailing SELECT coalesce(Scope_Identity(),@@IDENTITY) makes the scalar result
			// the new row's identity.
			var neuesDokument = connector.ExecuteScalar<int>(insertInto);

			// Takes the newest source info row that has data and either has status Schreiben or is
			// referenced by another info row's #DokumentInfo. The copy is marked Kopie with the
			// remark "kopiert von ID=<source id>" and the current user. If no row matches, the new
			// document gets no info row.
			var sqlDokumentInfo = $@"
INSERT INTO [dbo].[GBDokumentInfo]
           ([#Status]
           ,[Bemerkung]
           ,[_FSDaten]
           ,[Compressed]
           ,[Signatur]
           ,[#Benutzer]
           ,[#Dokument]
					 ,[Dokumenttyp])
SELECT TOP 1 {(int)DokumentStatus.Kopie} as #Status
           ,'kopiert von ID=' + cast(GBDokumentInfo.ID as varchar) [Bemerkung]
           ,GBDokumentInfo.[_FSDaten]
					 ,GBDokumentInfo.[Compressed]
           ,GBDokumentInfo.[Signatur]
           ,{DokumentenManagementInfo.UserId} [#Benutzer]
           ,{neuesDokument} [#Dokument]
					 ,GBDokumentInfo.[Dokumenttyp]
FROM GBDokumentInfo WITH (NOLOCK)
left join GBDokumentInfo d WITH (NOLOCK) ON GBDokumentInfo.ID=d.#DokumentInfo
WHERE GBDokumentInfo._Exist_FsDaten = 1 AND GBDokumentInfo.#Dokument={docId} AND (GBDokumentInfo.#Status = {(int)DokumentStatus.Schreiben} OR d.#DokumentInfo IS NOT NULL)
ORDER BY GBDokumentInfo.ID desc;
";
			connector.ExecuteNonQuery(sqlDokumentInfo);
			// Runs the FulltextIndex SQL for the new document, so the fields derived from its type
			// are set.
			UpdateDokumenttyp(neuesDokument);

			return neuesDokument;
		}

		/// <summary>
		/// filePath must not be null even though nothing is stored, because UpdateDokument throws
		/// on null: it needs the file to compute the signature.
		/// </summary>
		public void DeleteDokumentFromFileStream(int dokumentId, string filePath, string bemerkung = null)
		{
			// A Delete entry records the removal first, then data is cleared for every version, so
			// the history stays but no version keeps content.
			UpdateDokument(dokumentId, DokumentStatus.Delete, bemerkung ?? "Dokumentdaten wurden gelöscht", filePath, writeToFileStream: false);
			ClearFilesAndFileTypes(dokumentId);
		}

		/// <summary>
		/// Removes content, type and the exist flag from every info row of the document, keeping
		/// the rows themselves.
		/// </summary>
		private void ClearFilesAndFileTypes(int dokumentId)
		{
			var update = $@"
-- Trigger deaktivieren
{FulltextIndex.DisableTrigger}

-- Update durchführen
UPDATE GBDokumentInfo
SET _FSDaten=NULL, [Dokumenttyp]=NULL, _Exist_FsDaten=0
WHERE #Dokument={dokumentId};

-- Trigger wieder aktivieren
{FulltextIndex.EnableTrigger}
";
			// The update sits between the trigger statements supplied by FulltextIndex, so that
			// trigger is off while the rows are cleared and on again afterwards.
			using (var cmd = connector.CreateCommand(update))
			{
				// Clearing large varbinary values can take as long as a transfer, so the command
				// gets the transfer timeout.
				SetTransferTimeout(cmd);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Detaches the document from every Vorgang that points at it and keeps those Vorgang rows.
		/// DeleteVorgangWhere deletes them instead.
		/// </summary>
		public void DeleteDokumentFromVorgang(int docId)
		{
			var delete = $@"
UPDATE gbvorgang
set #dokument=null
where #dokument={docId};
";

			connector.ExecuteNonQuery(delete);
		}

		public int GetVorgangsCountFor(int docId)
		{
			var select = $@"
select count(id)
from gbvorgang WITH (NOLOCK)
where #dokument={docId}";

			var count = connector.ExecuteScalar<int>(select);
			return count;
		}

		/// <summary>
		/// TOP 1 has no ORDER BY, so when several Vorgang rows share the document, which
		/// Vorgangsart comes back is not fixed. The local named count holds that ID.
		/// </summary>
		public int GetVorgangsartFrom(int docId)
		{
			var select = $@"
select TOP 1 #Vorgangsart
from gbvorgang WITH (NOLOCK)
where #dokument={docId}";

			var count = connector.ExecuteScalar<int>(select);
			return count;
		}

		/// <summary>
		/// Info rows are deleted before the document because they refer to it through #Dokument.
		/// Vorgang, Druckliste and monitor rows are not touched here.
		/// </summary>
		public void Delete(int docId)
		{
			var delete = $@"
delete from GBDokumentInfo
where #dokument={docId};
delete from GBDokument
where id={docId}";

			connector.ExecuteNonQuery(delete);
		}

		public void DeleteVorgangWhere(int docId)
		{
			var delte = $@"
delete from GBVorgang where #dokument={docId}";

			connector.ExecuteNonQuery(delte);
		}

		public int GetDokumentAnzahlInDrucklisteBy(int docID)
		{
			var select = $@"
select count(id) 
from gbdruckliste WITH (NOLOCK)
where #Dokument={docID}";

			return connector.ExecuteScalar<int>(select);
		}

		public void DeleteDrucklistenEintrag(int drucklisteID)
		{
			var delete = $@"
delete from GBDruckliste 
where id={drucklisteID}";

			connector.ExecuteNonQuery(delete);
		}

		/// <summary>
		/// Returns the Vorgangszugriff of the current user's Rechtegruppe.
		/// HasUserVorgangsBerechtigung places it inside an IN (...) list of Vorgangsart IDs.
		/// </summary>
		public string GetVorgangszugriff()
		{
			var query = $@"
select Vorgangszugriff 
from GBRechtegruppe WITH (NOLOCK) 
join GBBenutzer WITH (NOLOCK) on GBRechtegruppe.ID = GBBenutzer.#Rechtegruppe 
where GBBenutzer.ID = {DokumentenManagementInfo.UserId}";

			var vorgangszugriff = connector.ExecuteScalar<string>(query);

			return vorgangszugriff;
		}

		public bool ExistVorgangFor(int docId)
		{
			var sqlExist = $@"
SELECT Count(ID) Anzahl
FROM GBVorgang WITH (NOLOCK)
WHERE #Dokument={docId};
";
			var existVorgang = connector.ExecuteScalar<int>(sqlExist) > 0;

			return existVorgang;
		}

		/// <summary>
		/// A null Vorgangszugriff means no restriction, so the result is true. Otherwise the result
		/// is true only if a Vorgang of the document has one of the listed types. With "3,5" the
		/// filter becomes "in (3,5)". A document with no Vorgang gives false.
		/// </summary>
		public bool HasUserVorgangsBerechtigung(int docId)
		{
			var vorgangszugriff = GetVorgangszugriff();

			if (vorgangszugriff == null)
			{
				return true;
			}

			// An empty string would give "in ()", which is invalid SQL, so it is replaced by -1.
			if (vorgangszugriff == string.Empty)
			{
				vorgangszugriff = "-1";
			}

			var query = $@"
select #Vorgangsart
from GBVorgang WITH (NOLOCK)
where #Dokument={docId} and #Vorgangsart in ({vorgangszugriff})";

			var vorgangsart = connector.ExecuteScalar<int?>(query);

			return vorgangsart.HasValue;
		}

		/// <summary>
		/// True when some linked Vorgang has a Vorgangsart from 2 to 9; both bounds are excluded by
		/// &gt; and &lt;.
		/// </summary>
		public bool IsRechnungsDokument(int docId)
		{
			var select = $@"
select #Vorgangsart 
from GBVorgang WITH (NOLOCK)
where #Dokument={docId} and #Vorgangsart>1 And #Vorgangsart<10";

			var vorgangsart = connector.ExecuteScalar<int?>(select);

			return vorgangsart.HasValue;
		}

		/// <summary>
		/// Name "Plan" with Dokumenttyp ".pdf" gives "Plan.pdf". A NULL type adds nothing, and a
		/// missing row gives an empty string.
		/// </summary>
		public string GetFileNameFor(int docId)
		{
			var selectString = $@"
SELECT Name + ISNULL(Dokumenttyp,'') as Name 
FROM GBDokument WITH (NOLOCK)
WHERE ID = {docId}";

			var fileName = connector.ExecuteScalar<string>(selectString) ?? string.Empty;
			// Characters not allowed in file names are replaced by underscores, so "a/b.pdf"
			// becomes "a_b.pdf".
			fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
			return fileName;
		}

		/// <summary>
		/// Reads the first column of each row as int, using a separate connection from
		/// connector.CreateConnection that is disposed afterwards.
		/// </summary>
		private int[] GetIdsFrom(string select)
		{
			var ids = new List<int>();

			using (OleDbConnection connection = connector.CreateConnection())
			using (OleDbCommand command = connection.CreateCommand())
			{
				command.CommandText = select;
				using (OleDbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						ids.Add((int)reader[0]);
					}
				}
			}

			var result = ids.ToArray();

			return result;
		}

		/// <summary>
		/// Returns documents that have at least one Vorgang and no print-list entry, filtered by
		/// where their content lies and by creation time. DISTINCT folds the duplicates the Vorgang
		/// join produces.
		/// </summary>
		public int[] GetVorgangDokumentIds(AblageMedium art, DateTime? fromDate = null, DateTime? toDate = null)
		{
			var select =
				$@"
SELECT distinct GBDokument.ID
FROM GBDokument WITH (NOLOCK)
LEFT JOIN DokumentIdsWhereFsDatenExistView d ON d.#Dokument=GBDokument.ID
INNER JOIN GBVorgang WITH (NOLOCK) ON GBVorgang.#Dokument = GBDokument.ID";

			var selectBuilder = new ConditionBuilder();

			// This condition is always added, so the WHERE clause is never empty.
			selectBuilder.AddBedingung(@"GBDokument.ID NOT IN (SELECT #Dokument FROM GBDruckliste WITH (NOLOCK))");

			switch (art)
			{
				// Datenbank means the view lists the document as having stored content.
				case AblageMedium.Datenbank:
					selectBuilder.AddBedingung("d.#Dokument IS NOT NULL");
					break;
				// Directory and Zip mean no stored content and no D3_doc_id; D3 means no stored
				// content but a D3_doc_id.
				case AblageMedium.Directory:
				case AblageMedium.Zip:
					selectBuilder.AddBedingung("d.#Dokument IS NULL");
					selectBuilder.AddBedingung("D3_doc_id IS NULL");
					break;
				case AblageMedium.D3:
					selectBuilder.AddBedingung("d.#Dokument IS NULL");
					selectBuilder.AddBedingung("D3_doc_id IS NOT NULL");
					break;
				default:
					// Any other medium adds a term that filters nothing.
					selectBuilder.AddBedingung("1=1");
					break;
			}

			if (fromDate.HasValue)
			{
				// The date is placed in the SQL text in the ISO 8601 form, so the server reads it
				// the same way whatever the culture or language.
				selectBuilder.AddBedingung($"GBDokument.erzeugt >= '{fromDate.Value.ToIso8601()}'");
			}

			// The lower bound is inclusive and this upper bound is exclusive, so a whole day is
			// fromDate 00:00 up to toDate = next day 00:00.
			if (toDate.HasValue)
			{
				selectBuilder.AddBedingung($"GBDokument.erzeugt < '{toDate.Value.ToIso8601()}'");
			}

			var whereCondition = selectBuilder.ToConditionWithAND();

			// The combined conditions go inside one pair of parentheses after WHERE.
			select += $" WHERE ({whereCondition});";

			var result = GetIdsFrom(select);

			return result;
		}

		/// <summary>
		/// With info=false, docId is a GBDokument ID; with info=true, it is a GBDokumentInfo ID
		/// (see GetSelectForDokument). Content is loaded into a permanent temp file only when an
		/// info row exists and its exist flag is set; otherwise fileData is null.
		/// </summary>
		public Dokument GetDokument(int docId, bool info = false)
		{
			var dokumentDetails = GetDokumentDetails(docId, info);

			var fileData = dokumentDetails.InfoId.HasValue && dokumentDetails.ExistsFsDaten
				? GetDokumentTempFile(dokumentDetails.InfoId.Value, true, true)
				: null;

			var druckart = dokumentDetails.DruckartId.HasValue ? dokumentDetails.DruckartId.Value.ToString() : null;

			var dokument = new Dokument(dokumentDetails.DocId, dokumentDetails.Typ, dokumentDetails.InfoId, dokumentDetails.Name, dokumentDetails.Erzeugt, fileData, dokumentDetails.D3DocId, druckart, dokumentDetails.Bemerkung);
			return dokument;
		}

		/// <summary>
		/// Reads the first row by column position, so the indexes 0 to 9 must follow the column
		/// order of GetSelectForDokument.
		/// </summary>
		private DokumentDetails GetDokumentDetails(int docId, bool info)
		{
			var select = GetSelectForDokument(docId, info);

			using (var comand = connector.CreateCommand(select))
			using (var infoOrDocumentReader = comand.ExecuteReader())
			{
				infoOrDocumentReader.Read();

				// The as casts turn DBNull into null. A document without an info row therefore
				// gets InfoId null, and Compressed and ExistsFsDaten become false through
				// GetValueOrDefault.
				var dokumentDetails = new DokumentDetails()
				{
					Name = infoOrDocumentReader[0] as string,
					Typ = infoOrDocumentReader[1] as string,
					Erzeugt = infoOrDocumentReader[2] as DateTime?,
					D3DocId = infoOrDocumentReader[3] as string,
					DruckartId = infoOrDocumentReader[4] as int?,
					DocId = (int)infoOrDocumentReader[5],
					InfoId = infoOrDocumentReader[6] as int?,
					Bemerkung = infoOrDocumentReader[7] as string,
					Compressed = (infoOrDocumentReader[8] as bool?).GetValueOrDefault(),
					ExistsFsDaten = (infoOrDocumentReader[9] as bool?).GetValueOrDefault()
				};
				return dokumentDetails;
			}
		}

		/// <summary>
		/// A GUID without extension under TempPfad, so concurrent downloads do not share a file.
		/// </summary>
		private string CreateTempFilePath()
		{
			var uniqueName = Guid.NewGuid().ToString();
			var tempFilePath = Path.Combine(DokumentenManagementInfo.TempPfad, uniqueName);

			return tempFilePath;
		}

		/// <summary>
		/// The Compressed flag decides the path. If content is stored zipped, the raw bytes come
		/// down and are unzipped only when autoUncompress is set. If not zipped and
		/// transferWithCompression is on, the server sends COMPRESS output and it is gunzipped
		/// locally. If not zipped and the setting is off, the bytes arrive as stored.
		/// </summary>
		public string GetDokumentWithTempFilePath(int dokumentInfoId, bool autoUncompress)
		{
			var tempFilePath = CreateTempFilePath();

			var isCompressed = IsCompressed(dokumentInfoId);
			var useGzipCompression = GetUseGzipCompression(isCompressed);

			LoadDokumentToFile(dokumentInfoId, tempFilePath, transferCompressed: useGzipCompression);

			TryGzipDecompress(tempFilePath, useGzipCompression);
			TryZipDecompress(tempFilePath, isCompressed, autoUncompress);

			return tempFilePath;
		}

		/// <summary>
		/// Wraps the downloaded path in a DokumentTempFile, passing on the permanent flag.
		/// </summary>
		public IDokumentTempFile GetDokumentTempFile(int dokumentInfoId, bool autoUncompress, bool permanent = false)
		{
			var documnetTempFilePath = GetDokumentWithTempFilePath(dokumentInfoId, autoUncompress);
			var dokumentTempFile = new DokumentTempFile(documnetTempFilePath, permanent);

			return dokumentTempFile;
		}

		/// <summary>
		/// Unzips only when the content is stored zipped and the caller asked for automatic
		/// decompression.
		/// </summary>
		private void TryZipDecompress(string filePath, bool useZipCompression, bool autoUncompress)
		{
			if (!autoUncompress)
			{
				return;
			}

			if (!useZipCompression)
			{
				return;
			}

			Zip.DecompressFile(filePath, DokumentenManagementInfo.TempPfad, true);
		}

		private void TryGzipDecompress(string filePath, bool useGzipCompression)
		{
			if (!useGzipCompression)
			{
				return;
			}

			GZip.DecompressFile(filePath, DokumentenManagementInfo.TempPfad, true);
		}

		/// <summary>
		/// Zip-stored content is never gzip-compressed again for transfer, so at most one of the
		/// two decompressions applies to a download.
		/// </summary>
		private bool GetUseGzipCompression(bool useZipCompression)
		{
			var useGzipCompression = !useZipCompression && transferWithCompression;
			return useGzipCompression;
		}

		/// <summary>
		/// A null info ID returns without creating a file. An existing file at the path is removed
		/// before the download writes it.
		/// </summary>
		private void LoadDokumentToFile(int? dokumentInfoId, string outputFilePath, bool transferCompressed = false)
		{
			if (!dokumentInfoId.HasValue)
			{
				return;
			}

			string selectSql = GetSqlLoadFSDaten(dokumentInfoId.Value, transferCompressed);

			DeleteFileIfExists(outputFilePath);

			DownloadFileWithStreaming(selectSql, outputFilePath);
		}

		/// <summary>
		/// A new context is used only for its SqlConnection, which is opened here and disposed with
		/// the context. SequentialAccess streams the column, so GetBytes can read it in pieces
		/// instead of the whole value being buffered.
		/// </summary>
		private void DownloadFileWithStreaming(string selectSql, string outputFilePath)
		{
			using (var dbContext = new GEObueroModel())
			{
				var connection = ((SqlConnection)dbContext.Database.Connection);
				using (var command = new SqlCommand(selectSql, connection))
				{
					connection.Open();

					SetTransferTimeout(command);

					using (SqlDataReader reader = command.ExecuteReader(CommandBehavior.SequentialAccess))
					{
						// A missing row and a NULL column raise the same message.
						if (!reader.Read())
						{
							throw new Exception("Die Daten konnten nicht geladen werden, da sie nicht in der Datenbank gefunden wurden.");
						}

						if (reader.IsDBNull(0))
						{
							throw new Exception("Die Daten konnten nicht geladen werden, da sie nicht in der Datenbank gefunden wurden.");
						}

						WriteStreamIntoFile(reader, outputFilePath);
					}
				}
			}
		}

		/// <summary>
		/// Copies the column in 8 MB pieces (1024*1024*8 bytes) through an 8 MB file buffer.
		/// GetBytes returns how many bytes it copied from fieldOffset and returns 0 at the end. A
		/// 20 MB value is written as 8, 8 and 4 MB. FileMode.Create truncates any existing file.
		/// </summary>
		private void WriteStreamIntoFile(SqlDataReader reader, string outputFilePath)
		{
			var buffer = new byte[1024 * 1024 * 8];

			long bytesRead;
			long fieldOffset = 0;
			using (var writer = new FileStream(outputFilePath, FileMode.Create, FileAccess.Write, System.IO.FileShare.None, 8192 * 1024))
			{
				while ((bytesRead = reader.GetBytes(0, fieldOffset, buffer, 0, buffer.Length)) > 0)
				{
					writer.Write(buffer, 0, (int)bytesRead);
					fieldOffset += bytesRead;
				}
			}
		}

		/// <summary>
		/// There are two overloads because connector commands are OleDb and streaming commands are
		/// SqlClient; both take seconds from transferTimeoutMinutes.
		/// </summary>
		private void SetTransferTimeout(OleDbCommand cmd)
		{
			cmd.CommandTimeout = GetTransferTimeoutInSecondes();
		}

		private TimeSpan GetTransferTimeSpan()
		{
			var transferTimeSpan = TimeSpan.FromMinutes(transferTimeoutMinutes);
			return transferTimeSpan;
		}

		private void SetTransferTimeout(SqlCommand cmd)
		{
			cmd.CommandTimeout = GetTransferTimeoutInSecondes();
		}

		private int GetTransferTimeoutInSecondes()
		{
			return (int)GetTransferTimeSpan().TotalSeconds;
		}

		/// <summary>
		/// Deletes only paths that start with TempPfad, compared without regard to case, so callers
		/// can pass any path.
		/// </summary>
		public void DeleteIfTempFile(string path)
		{
			if (!IsFileInsideTempPath(path))
			{
				return;
			}

			DeleteFileIfExists(path);
		}

		private bool IsFileInsideTempPath(string path)
		{
			return path.StartsWith(DokumentenManagementInfo.TempPfad, StringComparison.OrdinalIgnoreCase);
		}

		private void DeleteFileIfExists(string filePath)
		{
			if (string.IsNullOrEmpty(filePath))
			{
				return;
			}

			if (!File.Exists(filePath))
			{
				return;
			}

			File.Delete(filePath);
		}

		/// <summary>
		/// COMPRESS is SQL Server's gzip function; GZip.DecompressFile undoes it after the
		/// download.
		/// </summary>
		private string GetSqlLoadFSDaten(int dokumentInfoId, bool transferCompressed)
		{
			var columnName = transferCompressed
				? "COMPRESS(GBDokumentInfo._FsDaten)"
				: "GBDokumentInfo._FsDaten";

			var select = $@"SELECT {columnName} FROM GBDokumentInfo WITH (NOLOCK) WHERE ID = {dokumentInfoId}";

			return select;
		}

		/// <summary>
		/// With info=true, docId is an info ID. The query picks the document owning that info and
		/// joins only info rows with the same Signatur. The ORDER BY puts rows with data first,
		/// then newer rows. Example: info 12 of document 7 with signature S returns the newest row
		/// of document 7 with signature S that holds data, or else the newest with S. The left join
		/// still returns one row, with NULL info columns, for a document without info rows.
		/// </summary>
		private string GetSelectForDokument(int docId, bool info)
		{
			var and = "";
			var where = "";

			if (info)
			{
				and = $" AND gbdokumentInfo.Signatur=(SELECT Signatur FROM GBDokumentInfo WITH (NOLOCK) WHERE ID={docId})";
				where = $"gbdokument.id = (SELECT #dokument FROM GBDokumentInfo WITH (NOLOCK) WHERE ID={docId})";
			}
			else
			{
				where = $"gbdokument.id ={docId} ";
			}

			var select = @"
SELECT TOP 1 gbdokument.name, gbdokument.dokumenttyp, 
	gbdokument.erzeugt Datum,
	gbdokument.d3_doc_id,
	gbdokument.#Druckart,
	gbdokument.Id #Dokument,
	GBDokumentInfo.ID #DokumentInfo,
	gbdokumentInfo.Bemerkung Bemerkung,
	gbdokumentInfo.Compressed Compressed,
	gbdokumentInfo._Exist_FsDaten
from gbdokument WITH (NOLOCK)
left join gbdokumentInfo WITH (NOLOCK) on gbdokumentInfo.#dokument=gbdokument.ID " + and + @"
WHERE " + where + @" 
ORDER BY CASE WHEN _FSDaten IS NOT NULL THEN 0 ELSE 1 END, gbdokumentInfo.ID DESC;
";

			return select;
		}

		/// <summary>
		/// An empty druckartID becomes "1". The call throws a localized message unless exactly one
		/// row was updated, so an unknown docId is reported.
		/// </summary>
		public void UpdateDokument(int docId, string druckartID)
		{
			if (string.IsNullOrEmpty(druckartID))
			{
				druckartID = "1";
			}

			var l = connector.ExecuteNonQuery(@"
update gbdokument 
set #Druckart=? 
where id=?", druckartID, docId);

			if (l != 1)
			{
				throw new Exception(GEObüro.ML.ml.ml_string(2315, "Dokument konnte nicht aktualisiert werden"));
			}
		}

		/// <summary>
		/// The first part yields 1 when the view lists the document; the second yields 0 when any
		/// info row exists. ORDER BY Exist DESC prefers 1. With neither, the query returns no row.
		/// </summary>
		public bool? ExistFileData(int docId)
		{
			var select = $@"
SELECT TOP 1 Exist
FROM (

	Select TOP 1 CAST(1 as int) Exist
	FROM DokumentIdsWhereFsDatenExistView d
	WHERE d.#Dokument={docId}

	UNION ALL

	SELECT TOP 1 cast(0 as int) as Exist
	FROM GBDokumentInfo WITH (NOLOCK)
	WHERE GBDokumentInfo.#Dokument={docId}

) a order by Exist DESC
";
			return connector.ExecuteScalar<bool?>(select);
		}

		/// <summary>
		/// Compares the signature with the newest info row that holds data. With no such row, last
		/// is null and Equals returns false.
		/// </summary>
		private bool IsLast(int docId, string signature)
		{
			var selectLast = $@"
SELECT TOP 1 Signatur
FROM GBDokumentInfo WITH (NOLOCK)
Where #Dokument={docId} AND _Exist_FsDaten = 1
ORDER BY ID DESC
";
			var last = connector.ExecuteScalar<string>(selectLast);
			return signature.Equals(last);
		}

		private bool ExistSignaturForDocument(int docId, string signature)
		{
			var sql = $@"
SELECT TOP 1 ID
FROM GBDokumentInfo WITH (NOLOCK)
Where GBDokumentInfo.#Dokument=? AND Signatur=? AND _Exist_FsDaten = 1
ORDER BY ID DESC
";
			var anyInfo = connector.ExecuteScalar<int?>(sql, docId, signature);

			return anyInfo.HasValue;
		}

		/// <summary>
		/// Despite its name, dokumentInfoId is used as a GBDokument ID throughout. The file's
		/// signature decides whether an upload is needed. A Schreiben whose content equals the
		/// newest stored version returns null and writes nothing. Saving while the document is
		/// monitored throws. Otherwise one info row is inserted and its ID is returned.
		/// </summary>
		public int? UpdateDokument(int dokumentInfoId, DokumentStatus status, string bemerkung, string filePath, bool writeToFileStream)
		{
			if (filePath == null)
			{
				throw new InvalidDataException("Es muss immer eine Datei angegeben werden, da sonst keine Signatur erzeugt werden kann.");
			}

			VerifyFileDataSignatur(dokumentInfoId,
				filePath,
				out var signaturData,
				out bool isLastSignaturWithData);

			bool existSignaturData = ExistSignaturForDocument(dokumentInfoId, signaturData);
			// Uploading is skipped only when identical content exists and is the newest. Restoring
			// an older version (signature exists but is not newest) uploads it again.
			writeToFileStream = writeToFileStream && (!existSignaturData || !isLastSignaturWithData);
			if (status == DokumentStatus.Schreiben && isLastSignaturWithData)
			{
				return null;
			}

			// Checked after the no-change return, so an unchanged Schreiben on a monitored
			// document succeeds quietly.
			if ((status == DokumentStatus.Schreiben || status == DokumentStatus.User || status == DokumentStatus.Delete) && IsMonitored(dokumentInfoId))
			{
				throw new Exception("Das Dokument kann nicht in die Datenbank gespeichert werden, da es derzeit bearbeitet wird. Beenden Sie die Bearbeitung bzw. die Überwachung des Dokuments.");
			}

			// A remark is asked for only when the caller gave none. A cancelled Öffnen prompt
			// throws here, before any row exists.
			if (string.IsNullOrWhiteSpace(bemerkung))
			{
				bemerkung = GetBemerkung(dokumentInfoId, status, bemerkung, writeToFileStream);
			}

			var newId = InsertIntoGBDokumentInfo(dokumentInfoId, status, bemerkung, filePath, signaturData, writeToFileStream, transferDataCompressed: transferWithCompression);
			return newId;
		}

		/// <summary>
		/// Statuses other than Öffnen and Schreiben return the remark unchanged. The user's
		/// configured remark is offered as the default text. For Öffnen, writeData is passed as the
		/// third argument of Input. A null answer to the Öffnen prompt aborts with
		/// OperationCanceledException; the Schreiben prompt passes force: false and its answer is
		/// used as it is.
		/// </summary>
		private string GetBemerkung(int docId, DokumentStatus status, string bemerkung, bool writeData)
		{
			if (status == DokumentStatus.Öffnen)
			{
				if (NeedBemerkung(DokumentenManagementInfo.DokumentLesenBemerkung, docId))
				{
					bool cancelPossible = writeData;
					var begruendung = connector.ExecuteScalar<string>(GetGBDokumentBemerkungSelect("lesen"));
					var fileName = GetFileNameFor(docId);
					bemerkung = inputService.Input(fileName, "Nennen Sie den Grund für das Öffnen des Dokuments:", cancelPossible, begruendung);
					if (bemerkung == null)
					{
						throw new OperationCanceledException("Eingabe des Lesen-Grundes abgebrochen.");
					}
				}
			}
			else if (status == DokumentStatus.Schreiben)
			{
				if (NeedBemerkung(DokumentenManagementInfo.DokumentSchreibenBemerkung, docId))
				{
					var begruendung = connector.ExecuteScalar<string>(GetGBDokumentBemerkungSelect("schreiben"));
					var fileName = GetFileNameFor(docId);

					// A reason for changes may be empty here (the input is not forced).
					bemerkung = inputService.Input(fileName, "Nennen Sie den Grund für die Änderung des Dokuments:", force: false, begruendung);
				}
			}

			return bemerkung;
		}

		internal void VerifyFileDataSignatur(int docId,
			string filePath,
			out string signaturData,
			out bool isLastSignaturWithData)
		{
			// The signature is computed from the file at filePath, so the file must exist and be
			// readable.
			signaturData = Crypt.CreateFileSignature(filePath);
			isLastSignaturWithData = IsLast(docId, signaturData);
		}

		/// <summary>
		/// Writes a status row without content, using BuchungSigner.MissingSignatureValue as its
		/// signature. docId is a GBDokument ID.
		/// </summary>
		public int? UpdateDokumentInfo(int docId, DokumentStatus status, string bemerkung)
		{
			var infoId = InsertIntoGBDokumentInfo(docId, status, bemerkung, filePath: null, BuchungSigner.MissingSignatureValue, writeData: false, transferDataCompressed: transferWithCompression);
			return infoId;
		}

		/// <summary>
		/// The context is created inside the scope, so its connection enlists. The info row and its
		/// upload then commit together, and leaving without Complete rolls both back. An
		/// OutOfMemoryException while the file is handled is rethrown with a size message.
		/// </summary>
		private int? InsertIntoGBDokumentInfo(int dokumentInfoId, DokumentStatus status, string bemerkung, string filePath, string signaturData, bool writeData, bool transferDataCompressed)
		{
			var transactionOptions = new TransactionOptions()
			{
				Timeout = GetTransferTimeSpan(),
			};

			using (var transactionScope = new TransactionScope(TransactionScopeOption.Required, transactionOptions))
			using (var dbContext = new GEObueroModel())
			{
				try
				{
					var newId = InsertIntoGBDokumentInfoSql(dokumentInfoId, status, bemerkung, signaturData, dbContext);
					if (writeData && newId.HasValue)
					{
						UpdateGBDokumentInfo(newId.Value, filePath, dbContext, transferDataCompressed);
					}
					transactionScope.Complete();

					return newId;
				}
				catch (OutOfMemoryException ex)
				{
					throw new Exception("Die Datei war zu groß um eingelagert zu werden.", ex);
				}
			}
		}

		private void UpdateDokumenttyp(int dokumentId)
		{
			string sqlUpdate = GetUpdateDokumenttyp(dokumentId);

			connector.ExecuteNonQuery(sqlUpdate);
		}

		/// <summary>
		/// Builds the SQL from FulltextIndex.SetDokumenttypen. One overload runs it through the
		/// connector, the other through an open context.
		/// </summary>
		private string GetUpdateDokumenttyp(int dokumentId)
		{
			var sqlDokument =
				@"
/* Der Trigger setzt die restlichen Felder wie Dokumenttyp_FI */
" + FulltextIndex.SetDokumenttypen(dokumentId) + @"
";

			return sqlDokument;
		}

		private void UpdateDokumenttyp(GEObueroModel dbContext, int dokumentId)
		{
			var sqlDokument = GetUpdateDokumenttyp(dokumentId);

			dbContext.Database.ExecuteSqlCommand(sqlDokument);
		}

		/// <summary>
		/// Downloads with autoUncompress so zipped content arrives unpacked. UploadFileToDb then
		/// chooses the compression again, and the temp file is disposed when done.
		/// </summary>
		public void DecompressInFileStream(int dokumentInfoId)
		{
			var compress = transferWithCompression;

			using (var dokumentFileData = GetDokumentTempFile(dokumentInfoId, true))
			{
				UploadFileToDb(dokumentInfoId, dokumentFileData.FilePath, compress);
			}
		}

		/// <summary>
		/// A null path clears the content of that info row instead of uploading.
		/// </summary>
		private void UpdateGBDokumentInfo(int dokumentInfoId, string filePath, GEObueroModel dbContext, bool transferDataCompressed)
		{
			if (filePath == null)
			{
				ClearFileInDb(dokumentInfoId, dbContext);
				return;
			}

			UploadFileToDb(dokumentInfoId, filePath, dbContext, transferDataCompressed);
		}

		/// <summary>
		/// Opens its own scope and context for callers outside InsertIntoGBDokumentInfo, with the
		/// same timeout and commit rule.
		/// </summary>
		private void UploadFileToDb(int dokumentInfoId, string filePath, bool transferDataCompressed)
		{
			var transactionOptions = new TransactionOptions()
			{
				Timeout = GetTransferTimeSpan(),
			};

			using (var transactionScope = new TransactionScope(TransactionScopeOption.Required, transactionOptions))
			using (var dbContext = new GEObueroModel())
			{
				UploadFileToDb(dokumentInfoId, filePath, dbContext, transferDataCompressed);
				transactionScope.Complete();
			}
		}

		/// <summary>
		/// When FulltextIndex offers no query, null is returned, and Indizieren then treats the
		/// document as not yet indexed.
		/// </summary>
		private int? GetDokumentInfoForFulltextIndex(GEObueroModel dbContext, int dokumentId)
		{
			var select = FulltextIndex.GetFiDokumentInfoIdFrom(dokumentId);

			if (select == null)
			{
				return null;
			}

			var fiDokumentInfoId = dbContext.Database.ExecuteScalarAs<int?>(select);
			return fiDokumentInfoId;
		}

		private string GetDokumentTyp(int dokumentId, GEObueroModel dbContext)
		{
			string select = $@"
SELECT Dokumenttyp
FROM GBDokument WITH (NOLOCK)
WHERE ID={dokumentId};
";
			return dbContext.Database.ExecuteScalarAs<string>(select);
		}

		/// <summary>
		/// Content is zipped unless its type is listed in FulltextIndex.Dokumenttypen and
		/// Indizieren allows it. For example, a listed type on the newest indexed version is stored
		/// unzipped (gzip only for transfer if enabled), while an unlisted type is stored zipped.
		/// The Compressed flag and the type fields are set after the upload. The temporary
		/// compressed file is deleted even when a step fails.
		/// </summary>
		private void UploadFileToDb(int dokumentInfoId, string filePath, GEObueroModel dbContext, bool transferDataCompressed)
		{
			var dokumentId = GetDokumentId(dokumentInfoId, dbContext);
			var dokumentTyp = GetDokumentTyp(dokumentId, dbContext);

			bool useZipCompression = !(FulltextIndex.Dokumenttypen.Contains(dokumentTyp, StringComparer.OrdinalIgnoreCase)
				&& Indizieren(dbContext, dokumentInfoId, dokumentId));

			bool useGzipCompression = !useZipCompression && transferDataCompressed;

			var compressedFile = CompressFileOrNull(filePath, useZipCompression, useGzipCompression);

			var usedFilePath = compressedFile ?? filePath;
			try
			{
				UploadFileToDb(dokumentInfoId, useGzipCompression, usedFilePath, dbContext);

				SetCompressedFlag(dbContext, dokumentInfoId, useZipCompression);

				UpdateDokumenttyp(dbContext, dokumentId);
			}
			finally
			{
				DeleteFileIfExists(compressedFile);
			}
		}

		/// <summary>
		/// Records whether the stored bytes are zipped. GetDokumentWithTempFilePath reads this flag
		/// through IsCompressed to choose decompression.
		/// </summary>
		private void SetCompressedFlag(GEObueroModel dbContext, int dokumentInfoId, bool useZipCompression)
		{
			var updatSql = $@"
UPDATE GBDokumentInfo
SET Compressed={(useZipCompression ? 1 : 0)}
WHERE ID={dokumentInfoId}
";
			dbContext.Database.ExecuteSqlCommand(updatSql);
		}

		/// <summary>
		/// Returns null when no compression applies, so the caller uploads the original file.
		/// Otherwise it returns the path the Zip or GZip helper produced from a GUID name under
		/// TempPfad.
		/// </summary>
		private string CompressFileOrNull(string filePath, bool useZipCompression, bool useGzipCompression)
		{
			if (!useZipCompression && !useGzipCompression)
			{
				return null;
			}

			var tempFilePath = DokumentenManagementInfo.TempPfad;
			var tempFileName = Path.Combine(tempFilePath, Guid.NewGuid().ToString());

			if (useZipCompression)
			{
				filePath = Zip.CompressToFile(filePath, tempFileName, tempFilePath);
			}

			if (useGzipCompression)
			{
				filePath = GZip.CompressToFile(filePath, tempFileName, tempFilePath);
			}

			return filePath;
		}

		/// <summary>
		/// Example: if the full-text index holds info 40, saving info 42 gives true, while
		/// re-uploading info 35 gives false and that content is zipped.
		/// </summary>
		private bool Indizieren(GEObueroModel dbContext, int dokumentInfoId, int dokumentId)
		{
			var fiDokumentInfoId = GetDokumentInfoForFulltextIndex(dbContext, dokumentId);

			if (fiDokumentInfoId == null) // Dokument noch inkl. FsDaten noch nicht in FI-Datemtabelle
			{
				return true;
			}

			return dokumentInfoId >= fiDokumentInfoId;
		}

		/// <summary>
		/// Passing the FileStream as a varbinary(-1), that is varbinary(max), parameter lets
		/// SqlClient stream the file instead of loading it as one byte array.
		/// </summary>
		private void UploadFileToDb(int dokumentInfoId, bool useGzipCompression, string filePath, GEObueroModel dbContext)
		{
			var sqlUpdate = GetSqlUpdateDokument(dokumentInfoId, useGzipCompression);

			using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
			{
				var dataParameter = new SqlParameter("@data", SqlDbType.VarBinary, -1)
				{
					Value = fileStream
				};

				dbContext.Database.ExecuteSqlCommand(sqlUpdate, dataParameter);
			}
		}

		/// <summary>
		/// With gzip transfer, DECOMPRESS unpacks the bytes on the server, so _FSDaten always
		/// stores uncompressed or zipped data and never gzip data.
		/// </summary>
		private string GetSqlUpdateDokument(int dokumentInfoId, bool useGzipCompression)
		{
			var compressCommand = useGzipCompression
				? $"DECOMPRESS(CAST(@data AS varbinary(max)))"
				: "@data";

			var sqlUpdate = $@"
UPDATE GBDokumentInfo
SET _FSDaten={compressCommand}
WHERE ID={dokumentInfoId}
";

			return sqlUpdate;
		}
		/// <summary>
		/// The batch Update runs one UPDATE statement in the database at once, without loading the
		/// rows into the context.
		/// </summary>
		private void ClearFileInDb(int dokumentInfoId, GEObueroModel dbContext)
		{
			dbContext.Database.CommandTimeout = GetTransferTimeoutInSecondes();
			dbContext
				.GBDokumentInfo
				.Where(o => o.ID == dokumentInfoId)
				.Update(o => new Domain.GBDokumentInfo() { C_FSDaten = null });

			dbContext.SaveChanges();
		}

		/// <summary>
		/// Uses the connector unless a context is passed, so the read can join an open
		/// transaction's connection.
		/// </summary>
		private bool IsCompressed(int newId, GEObueroModel dbContext = null)
		{
			var sqlIndex =
				$@"
SELECT Compressed 
FROM GBDokumentInfo WITH (NOLOCK)
WHERE ID={newId};
";

			if (dbContext == null)
			{
				return connector.ExecuteScalar<bool>(sqlIndex);
			}

			return dbContext.Database.ExecuteScalarAs<bool>(sqlIndex);
		}

		/// <summary>
		/// Fully parameterized. A null remark is sent as DBNull, and the trailing SELECT returns
		/// the new identity.
		/// </summary>
		private int? InsertIntoGBDokumentInfoSql(int docId, DokumentStatus status, string bemerkung, string signaturData, GEObueroModel dbContext)
		{
			var sql =
				@"
INSERT INTO GBDokumentInfo(#Status,Bemerkung,Signatur,#Benutzer,#Dokument)
VALUES(@status, @bemerkung, @signatur, @benutzer, @dokument);

SELECT coalesce(Scope_Identity(),@@IDENTITY);
";
			var parameters = new SqlParameter[]
				 {
					 new SqlParameter("@status", (int)status),
					 new SqlParameter("@bemerkung", bemerkung ?? (object)DBNull.Value),
					 new SqlParameter("@signatur", signaturData),
					 new SqlParameter("@benutzer", DokumentenManagementInfo.UserId),
					 new SqlParameter("@dokument", docId)
				 };

			var newId = Convert.ToInt32(dbContext.Database.ExecuteScalar(sql, parameters));
			return newId;
		}

		/// <summary>
		/// The argument becomes the column-name suffix. "lesen" selects
		/// #DokumentBemerkung#Dokumentbemerkung_lesen on GBBenutzer.
		/// </summary>
		private string GetGBDokumentBemerkungSelect(string benutzerDokumentBemerkungSpalte)
		{
			var select =
				$@"
SELECT GBDokumentBemerkung.Name
FROM GBBenutzer WITH (NOLOCK)
JOIN GBDokumentBemerkung WITH (NOLOCK) ON GBDokumentBemerkung.ID=GBBenutzer.#DokumentBemerkung#Dokumentbemerkung_{benutzerDokumentBemerkungSpalte}
WHERE GBBenutzer.ID={DokumentenManagementInfo.UserId};";

			return select;
		}

		/// <summary>
		/// Counts Vorgang rows of the document whose Vorgangsart lies between 2 and 9 inclusive, or
		/// equals the configured ID.
		/// </summary>
		private bool IsZahlungsvorgang(int docId)
		{
			string sqlSelectZahlungsvorgang =
				$@"
SELECT Count(ID)
FROM GBVorgang WITH (NOLOCK)
WHERE #dokument={docId} AND (#Vorgangsart between 2 AND 9 OR #Vorgangsart = {eingangsrechnungVorgangsartId})";

			using (OleDbCommand command = connector.CreateCommand(sqlSelectZahlungsvorgang))
			{
				return Convert.ToInt32(command.ExecuteScalar()) > 0;
			}
		}

		/// <summary>
		/// Immer always requires a remark, and ZahlungsVs requires one only for payment documents.
		/// Any other setting never requires one.
		/// </summary>
		private bool NeedBemerkung(BemerkungEingabe eingabe, int docId)
		{
			return eingabe == BemerkungEingabe.Immer || (eingabe == BemerkungEingabe.ZahlungsVs && IsZahlungsvorgang(docId));
		}

		public DateTime GetErzeugt(int docId)
		{
			var selectString = $@"
select erzeugt
from gbdokument WITH (NOLOCK)
where ID={docId}";

			using (var command = connector.CreateCommand(selectString))
				return (DateTime)command.ExecuteScalar();
		}

		/// <summary>
		/// Unlike GetFileNameFor, the name is not cleaned of invalid characters, and a NULL name
		/// counts as empty.
		/// </summary>
		public string GetDateiname(int docId)
		{
			var selectString = $@"
SELECT ISNULL([Name],'') + ISNULL([Dokumenttyp],'')
  FROM [GBDokument] WITH (NOLOCK)
where ID={docId}";

			return connector.ExecuteScalar<string>(selectString);
		}

		/// <summary>
		/// Returns the name of one editing user when several monitor entries exist.
		/// </summary>
		public string GetBenutzerNameMonitoring(int docId)
		{
			string sqlBenutzerName = $@"
SELECT GBBenutzer.Name
FROM GBDokumentMonitor WITH (NOLOCK)
inner join GBBenutzer WITH (NOLOCK) on GBDokumentMonitor.#Benutzer#Bearbeiter = GBBenutzer.ID
join GBDokumentInfo WITH (NOLOCK) on GBDokumentMonitor.#DokumentInfo=GBDokumentInfo.ID
WHERE GBDokumentInfo.#Dokument = {docId}";

			return connector.ExecuteScalar<string>(sqlBenutzerName);
		}

		/// <summary>
		/// "Bericht.final.pdf" splits into name "Bericht.final" and type ".pdf". Without filePath,
		/// fileName itself is read to build the signature and the content.
		/// </summary>
		public int InsertDokument(string fileName, string filePath = null, DateTime? datum = null, string bemerkung = null, bool writeToFileStream = true)
		{
			string name = Path.GetFileNameWithoutExtension(fileName);
			string extension = Path.GetExtension(fileName);

			if (filePath == null)
			{
				filePath = fileName;
			}

			var id = InsertDokument(name, extension, filePath, datum, bemerkung, writeToFileStream);
			return id;
		}

		/// <summary>
		/// Inserts the document row, defaulting to the local current time, then writes the first
		/// info row with status Import. filePath must not be null.
		/// </summary>
		public int InsertDokument(string name, string typ, string filePath, DateTime? datum = null, string bemerkung = null, bool writeToFileStream = true)
		{
			string insertStatement =
				@"
INSERT INTO GBDokument (Name, Dokumenttyp,erzeugt) 
values(?,?,?); SELECT coalesce(Scope_Identity(),@@IDENTITY)";

			if (!datum.HasValue)
			{
				datum = DateTime.Now;
			}

			var docId = connector.ExecuteScalar<int>(insertStatement, GetName(name), GetExtension(typ), datum.Value);
			UpdateDokument(docId, DokumentStatus.Import, bemerkung, filePath, writeToFileStream);

			return docId;
		}

		public void SetDokumentName(int id, string name)
		{
			if (name.Length > nameFieldLength)
			{
				name = name.Substring(0, nameFieldLength);
			}

			var updateString = @"
update gbdokument
set name=?
where id=?";

			connector.ExecuteNonQuery(updateString, name, id);
		}

		public int Add(string fileName)
		{
			string name = Path.GetFileNameWithoutExtension(fileName);
			string extension = Path.GetExtension(fileName);

			int id = Add(name, extension);

			return id;
		}

		/// <summary>
		/// Adds only the GBDokument row, with the creation time in Central European time, and no
		/// info row or content.
		/// </summary>
		public int Add(string name, string typ)
		{
			name = GetName(name);
			var extension = GetExtension(typ);

			const string insertStatement = @"
insert into gbdokument (name, dokumenttyp, erzeugt)
values (?,?,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'));
select coalesce(Scope_Identity(),@@IDENTITY);";

			return connector.ExecuteScalar<int>(insertStatement, name, extension);
		}

		/// <summary>
		/// "pdf" becomes ".pdf", while ".pdf" and "tar.gz" stay as they are because they contain a
		/// dot. Null or empty gives DBNull, so the column stays NULL.
		/// </summary>
		private object GetExtension(string typ)
		{
			object extension = DBNull.Value;
			if (!string.IsNullOrEmpty(typ))
			{
				extension = typ.IndexOf(".") == -1 ? "." + typ : typ;
			}

			return extension;
		}

		private string GetName(string name)
		{
			if (name.Length > nameFieldLength)
			{
				name = name.Substring(0, nameFieldLength);
			}

			return name;
		}

		public string GetD3DocId(int docId)
		{
			string selectIdString = $@"
SELECT D3_doc_id
FROM GBDokument WITH (NOLOCK)
WHERE ID={docId};
";

			var d3DocId = connector.ExecuteScalar<string>(selectIdString);
			return d3DocId;
		}

		/// <summary>
		/// A null ID is stored as an empty string.
		/// </summary>
		public void SetD3DocId(int docId, string d3DocId)
		{
			string updateIdString = @"
UPDATE GBDokument
SET D3_doc_id=?
WHERE ID=?;
";
			connector.ExecuteNonQuery(updateIdString, d3DocId ?? string.Empty, docId);
		}

		/// <summary>
		/// Only the first Vorgang row is used. NULL columns become "" because DBNull.ToString
		/// returns an empty string, and null is returned when the document has no Vorgang.
		/// </summary>
		public AuftragInfo GetAuftragInfoFrom(int docId)
		{
			string selectQuery = $@"
SELECT
	GBAuftrag.Nummer,
	GBAuftragsart.Name As Auftragsart,
	GBAuftrag.Lage,
	GBAuftrag.Betreff,
	GBAuftrag.Objekt,
	GBBenutzer.Name Benutzer,
	GBVorgangsart.Name as Vorgangsart,
	GBAuftrag.ID 
FROM GBVorgang WITH (NOLOCK)
join GBVorgangsart WITH (NOLOCK) ON GBVorgangsart.ID=GBVorgang.#Vorgangsart
join GBAuftrag WITH (NOLOCK) ON GBAuftrag.ID=GBVorgang.#Auftrag
join GBAuftragsart WITH (NOLOCK) ON GBAuftrag.#Auftragsart=GBAuftragsart.ID
left join GBBenutzer WITH (NOLOCK) ON GBBenutzer.ID=#Benutzer#Bearbeiter
WHERE GBVorgang.#Dokument={docId};
";

			// The command and reader are disposed when the method returns.
			using (var command = connector.CreateCommand(selectQuery))
			using (var sqlReader = command.ExecuteReader())
			{
				if (sqlReader.Read())
				{
					return new AuftragInfo
					{
						Nummer = sqlReader["Nummer"].ToString(),
						Auftragsart = sqlReader["Auftragsart"].ToString(),
						Lage = sqlReader["Lage"].ToString(),
						Betreff = sqlReader["Betreff"].ToString(),
						Objekt = sqlReader["Objekt"].ToString(),
						Benutzer = sqlReader["Benutzer"].ToString(),
						Vorgangsart = sqlReader["Vorgangsart"].ToString(),
						ID = (int)sqlReader["ID"]
					};
				}

				return null;
			}
		}
		/// <summary>
		/// adressDataManager.AdressName is a format string whose placeholders receive the SQL text
		/// "',' +". The result is used as the Name column expression.
		/// </summary>
		public Contracts.Dokumente.AdressInfo GetAdressInfoFrom(int docId)
		{
			var name = string.Format(adressDataManager.AdressName, "',' +");

			string selectQuery = $@"
SELECT {name} Name,GBBenutzer.Name Benutzer, GBVorgangsart.Name as Vorgangsart 
FROM GBVorgang WITH (NOLOCK)
join GBVorgangsart WITH (NOLOCK) ON GBVorgangsart.ID=GBVorgang.#Vorgangsart
join GBAdresse WITH (NOLOCK) ON GBAdresse.ID=GBVorgang.#Adresse
left join GBBenutzer WITH (NOLOCK) ON GBBenutzer.ID=#Benutzer#Bearbeiter
WHERE GBVorgang.#Dokument={docId};
";

			using (var command = connector.CreateCommand(selectQuery))
			using (var sqlReader = command.ExecuteReader())
			{
				if (sqlReader.Read())
				{
					return new Contracts.Dokumente.AdressInfo
					{
						Name = sqlReader["Name"].ToString(),
						Vorgangsart = sqlReader["Vorgangsart"].ToString(),
						Benutzer = sqlReader["Benutzer"].ToString()
					};
				}

				return null;
			}
		}

		/// <summary>
		/// This is an iterator: the query runs on the first MoveNext, and the reader stays open
		/// until enumeration ends or the enumerator is disposed.
		/// </summary>
		public IEnumerable<int> GetDruckDokumentIds()
		{
			string selectStatement =
				$@"
SELECT Distinct #Dokument
FROM GBDruckliste WITH (NOLOCK);
";

			using (var command = connector.CreateCommand(selectStatement))
			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					yield return (int)reader[0];
				}
			}
		}

		public bool ExistDruckeintragFor(int docId)
		{
			var sqlCount = $@"
SELECT Count(ID)
FROM GBDruckliste WITH (NOLOCK)
WHERE #Dokument={docId};
";

			var anz = connector.ExecuteScalar<int>(sqlCount);

			var existsDrucldatei = anz > 0;

			return existsDrucldatei;
		}

		public void DeleteDruckeintragFor(int docId)
		{
			var deleteDrucklistenEintrag = $@"
DELETE FROM GBDruckliste 
WHERE #Dokument={docId};
";
			connector.ExecuteNonQuery(deleteDrucklistenEintrag);
		}

		public void SetDruckartFor(int docID, int druckartId)
		{
			var set_druckart =
				$@"
DECLARE @id int;

SELECT @id = ID 
from gbdruckart WITH (NOLOCK)
WHERE ID={druckartId};

if (@id IS NULL)
BEGIN
	SELECT @id=ID
	from gbdruckart WITH (NOLOCK)
	WHERE Name='Standard';
END

UPDATE GBDokument
SET #Druckart=@id
WHERE ID={docID};
";

			connector.ExecuteNonQuery(set_druckart);
		}

		/// <summary>
		/// Throws only when this user on this machine already monitors the document. The entry
		/// links the document's newest info row (Max ID). IsMonitored then blocks saves for every
		/// user.
		/// </summary>
		public void AddToMonitor(int docId, string filePath)
		{
			var isMonitoredQuery =
					$@"
SELECT COUNT(GBDokumentMonitor.ID)
FROM [GBDokumentMonitor] WITH (NOLOCK)
JOIN GBDokumentInfo WITH (NOLOCK) on GBDokumentInfo.ID=[GBDokumentMonitor].#DokumentInfo
WHERE GBDokumentInfo.#Dokument = {docId}
	AND [GBDokumentMonitor].[#Benutzer#Bearbeiter] = {DokumentenManagementInfo.UserId}
	AND [GBDokumentMonitor].Computer='{Environment.MachineName}'
";
			if (connector.ExecuteScalar<int>(isMonitoredQuery) > 0)
			{
				throw new Exception("Das Dokument befindet sich bereits in Bearbeitung.");
			}

			var insertMonitor =
					@"
INSERT INTO [dbo].[GBDokumentMonitor]
           ([#DokumentInfo]
           ,[#Benutzer#Bearbeiter]
           ,[Computer]
           ,[Datum]
           ,[Dateipfad])
VALUES (
(
	SELECT Max(ID)
	FROM GBDokumentInfo
	WHERE GBDokumentInfo.#Dokument=?
)
,?,?,?,?)
";
			connector.ExecuteNonQuery(insertMonitor, docId, DokumentenManagementInfo.UserId, Environment.MachineName, DateTime.Now, filePath);
		}

		/// <summary>
		/// Matches by file path; null becomes an empty string, so only entries with an empty path
		/// are removed.
		/// </summary>
		public void RemoveFromMonitor(string filePath)
		{
			string sqlDelete = @"
DELETE FROM [GBDokumentMonitor]
WHERE [Dateipfad] = ?;
";
			connector.ExecuteNonQuery(sqlDelete, filePath ?? string.Empty);
		}

		/// <summary>
		/// Counts monitor entries of any user or machine.
		/// </summary>
		public bool IsMonitored(int docId)
		{
			var sqlIsMonitored =
					$@"
SELECT Count(GBDokumentMonitor.ID) Anzahl
FROM GBDokumentMonitor WITH (NOLOCK)
join GBDokumentInfo WITH (NOLOCK) on GBDokumentMonitor.#DokumentInfo=GBDokumentInfo.ID
WHERE GBDokumentInfo.#Dokument = {docId}
";
			var isMonitored = connector.ExecuteScalar<int>(sqlIsMonitored) > 0;

			return isMonitored;
		}

		/// <summary>
		/// Copies every Vorgang of the document owning dokumentInfoId to newDokumentId, with new
		/// dates, the current user and a link to the source Vorgang. When several rows are copied,
		/// only the last identity is returned.
		/// </summary>
		public int CopyVorgangFrom(int dokumentInfoId, int newDokumentId, Vorgangsart? vorgangsart)
		{
			var vorgangsartSpaltenWert = GetVorgangsartSpaltenWert(vorgangsart);

			var sql = @"
INSERT INTO [dbo].[GBVorgang]
           ([#Auftrag]
           ,[#Vorgangsart]
           ,[Datum]
					 ,[Korrespondenznr]
           ,[#Adresse]
           ,[#Dokument]
           ,[_erzeugt]
           ,[#Benutzer#Bearbeiter]
					,[#Vorgang#übergeordnet])
SELECT #Auftrag,
			" + vorgangsartSpaltenWert + @" #Vorgangsart,
			CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" +
$@" Datum,
			Korrespondenznr,
			#Adresse,
			{newDokumentId} #Dokument,
			" + @"CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" +
$@" _erzeugt,
      {DokumentenManagementInfo.UserId} #Benutzer#Bearbeiter,
			GBVorgang.ID [#Vorgang#übergeordnet]
FROM GBVorgang WITH (NOLOCK)
join gbdokumentInfo WITH (NOLOCK) on gbdokumentInfo.#Dokument = GBVorgang.#Dokument
WHERE gbdokumentInfo.id = {dokumentInfoId};
select coalesce(Scope_Identity(),@@IDENTITY);
";
			return connector.ExecuteScalar<int>(sql);
		}

		/// <summary>
		/// With a value such as 7, the SELECT uses the literal 7 as #Vorgangsart. With null, the
		/// empty string leaves the source's own #Vorgangsart column.
		/// </summary>
		private string GetVorgangsartSpaltenWert(Vorgangsart? vorgangsart)
		{
			var vorgangsartSpaltenWert = string.Empty;
			if (vorgangsart.HasValue)
			{
				vorgangsartSpaltenWert = ((int)vorgangsart.Value).ToString();
			}
			return vorgangsartSpaltenWert;
		}

		/// <summary>
		/// Points the copied document at the source version it was made from. GetLinkedDokumentFrom
		/// follows this link back.
		/// </summary>
		public void AddOriginalLink(int dokumentId, int linkToDokumentInfoId)
		{
			var sql = $@"
UPDATE GBDokument
SET #DokumentInfo#Original={linkToDokumentInfoId}
WHERE ID={dokumentId};
";
			connector.ExecuteNonQuery(sql);
		}

		public void CopyFileName(int fromDokumentInfoId, int toDokumentId)
		{
			var copyLinkFileName =
				$@"
UPDATE GBDokument
SET Name=(
	SELECT a.Name
	FROM GBDokument a WITH (NOLOCK)
	JOIN GBDokumentInfo b WITH (NOLOCK) ON a.ID=b.#Dokument
	WHERE b.ID={fromDokumentInfoId}
)
WHERE ID={toDokumentId};
";
			connector.ExecuteNonQuery(copyLinkFileName);
		}

		/// <summary>
		/// An explicit interface implementation, callable only through IDokumentRepository. It
		/// returns documents whose #DokumentInfo#Original refers to any info row of docId.
		/// </summary>
		int[] IDokumentRepository.GetLinkedDokumentFrom(int docId)
		{
			var sql = $@"
SELECT ID
FROM GBDokument WITH (NOLOCK)
WHERE #DokumentInfo#Original IN
(
	SELECT GBDokumentInfo.ID
	FROM GBDokumentInfo WITH (NOLOCK)
	where #dokument={docId}
);
";
			var linkIds = new List<int>();
			using (var command = connector.CreateCommand(sql))
			using (var reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					linkIds.Add((int)reader[0]);
				}
			}

			return linkIds.ToArray();
		}

		public void SetDruckDokumentAktiv(int dokumentId, bool aktiv)
		{
			var sqlUpdate = $@"
UPDATE GBDruckliste
SET Aktiv={(aktiv ? 1 : 0)}
WHERE #Dokument ={dokumentId}";
			connector.ExecuteNonQuery(sqlUpdate);
		}

		/// <summary>
		/// Finds the document of a child Vorgang of type XRechnung whose parent Vorgang belongs to
		/// dokumentId. Returns null when there is none.
		/// </summary>
		public int? GetZugferdRechnungDokumentIdFrom(int dokumentId)
		{
			var sql =
		$@"
SELECT TOP 1 Xr.#Dokument
FROM GBVorgang WITH (NOLOCK)
JOIN GBVorgang Xr WITH (NOLOCK) ON Xr.#Vorgang#übergeordnet=GBVorgang.ID
WHERE GBVorgang.#Dokument={dokumentId} AND Xr.#Vorgangsart={(int)Vorgangsart.XRechnung}";

			var neueDokumentId = connector.ExecuteScalar<int?>(sql);
			return neueDokumentId;
		}

		/// <summary>
		/// Public overload by ID; it returns the stored type, or "" when it is NULL.
		/// </summary>
		public string GetExtension(int docId)
		{
			var selectString = $@"
SELECT ISNULL([Dokumenttyp],'')
  FROM [GBDokument] WITH (NOLOCK)
where ID={docId}";

			return connector.ExecuteScalar<string>(selectString);
		}

		public string GetProgrammpfadFor(int vorgangsartId)
		{
			var sql = $@"
SELECT GBVorgangsart.Programmpfad
FROM GBVorgangsart WITH (NOLOCK)
WHERE ID={vorgangsartId}";

			string programmPfad = connector.ExecuteScalar<string>(sql);

			return programmPfad;
		}

		/// <summary>
		/// Runs the rebuild SQL from FulltextIndex through the connector.
		/// </summary>
		public void RebuildVolltextKatalog()
		{
			connector.ExecuteNonQuery(FulltextIndex.Rebuild);
		}
	}
}
