/*
 * Shares one record, given by table name and optional ID, in three ways: as a link copied to the
 * clipboard, as a share message pushed through the process message manager, or as a task row
 * inserted into GBAufgabe. The start message serves as the default task name and as the text
 * appended to share messages.
 */
using VELVORA.Core.Data;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using System;
using VELVORA.Core.NLog;

namespace VELVORA.GEObüro.BL.Controller;

public class TeilenController
{
    private readonly string _tableName;
    private readonly int? _id;
    private readonly IProcessMessageManager _processMessageManager;
    private readonly string _startMessage;
    private readonly IClipboard _clipboard;
    private readonly IDbConnector _dbConnector;
    private readonly IGEObüroParameter _geobüroParameter;

    public TeilenController(string tableName,
                            int? id,
                            IProcessMessageManager processMessageManager,
                            string startMessage,
                            IClipboard clipboard,
                            IDbConnector dbConnector,
                            IGEObüroParameter geobüroParameter)
    {
        _geobüroParameter = geobüroParameter;
        _dbConnector = dbConnector;
        _clipboard = clipboard;
        _startMessage = startMessage;
        _processMessageManager = processMessageManager;
        _id = id;
        _tableName = tableName;
    }

    public bool CanCreateHyperLink()
    {
        // A link needs both an ID and a table name that GBConnectLinks can map.
        return _id.HasValue && GBConnectLinks.GetTablenameOrNull(_tableName) != null;
    }

    public void CopyLinkToClipboard()
    {
        var tablename = GBConnectLinks.GetTablenameOrNull(_tableName);
        if (tablename == null)
        {
            // Does nothing for a table without a mapped name.
            return;
        }
        var uri = GBConnectLinks.GetHyperlinkForOpen(tablename, _id);

        _clipboard.SetDataObject(uri, true);
    }

    public void Share(int? toUserId, string? message)
    {
        var fullMessage = GetTextForMessage(message);
        _processMessageManager.PushOpenForShare(_tableName, _id, toUserId, fullMessage);
    }

    public void AddAufgabe(int aufgabenGruppe, string? message, int bearbeiterId, int? id = null, string? name = null)
    {
        var tableName = GBConnectLinks.GetTablenameOrNull(_tableName);
        // The ? placeholders are filled by position, so the argument order below must match the
        // column list. The mapped table name can be null, and id falls back to the controller's
        // own ID.
        var statement = @"
INSERT INTO GBAufgabe(#AufgabenGruppe,Name,Beschreibung,#Benutzer#Bearbeiter, Erstellt_am, #Benutzer#Erstellt_von, TableName, TableId)
VALUES (?,?,?,?,?,?,?,?)";
        _dbConnector.ExecuteNonQuery(statement,
                                        aufgabenGruppe,
                                        name ?? _startMessage,
                                        message ?? string.Empty,
                                        bearbeiterId,
                                        DateTime.Now,
                                        _geobüroParameter.UserID,
                                        tableName,
                                        id ?? _id);
    }

    private string GetTextForMessage(string? message)
    {
        // Example: the message "Bitte prüfen" gives "Bitte prüfen", a blank line, then the start
        // message. Empty or whitespace-only text gives the start message alone.
        return !string.IsNullOrWhiteSpace(message) ? $"{message}\r\n\r\n{_startMessage}" : _startMessage;
    }
}
