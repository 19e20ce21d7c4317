using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.AuftragAdresse.Behaviors;

public class AuftragAdresseDropOnAuftrag
{
    private Lazy<IUserCommunicator> userCommunicator;
    private Lazy<IDbConnector> dbConnector;

    private readonly Control dropControl;

    public AuftragAdresseDropOnAuftrag(
        Lazy<IUserCommunicator> userCommunicator,
        Lazy<IDbConnector> dbConnector,
        Control dropControl)
    {
        this.dropControl = dropControl;
        this.dbConnector = dbConnector;
        this.userCommunicator = userCommunicator;
    }

    public bool MoveAdresseToAuftrag(int auftragId, IDataObject dropData)
    {
        List<(int auftragId, int adresseId)> adressen = GetAdressenToMoveFrom(dropData);
        return MoveAdresseToAuftrag(auftragId, adressen);
    }

    private bool MoveAdresseToAuftrag(int targetAuftragId, List<(int auftragId, int adresseId)> adressIdsToMove)
    {
        if (!TryToSaveData())
        {
            return false;
        }

        if (!AdressenValidToMove(targetAuftragId, adressIdsToMove))
        {
            return false;
        }

        bool canMove = MoveAdressRowsToAuftrag(adressIdsToMove, targetAuftragId);
        if (canMove)
        {
            AktualisiereDaten();
        }

        return canMove;
    }

    private bool AdressenValidToMove(int targetAuftragId, List<(int auftragId, int adresseId)> adressIdsToMove)
    {
        if (!ExistAdressIdsInTargetAuftrag(adressIdsToMove, targetAuftragId))
        {
            return true;
        }

        userCommunicator.Value.Error("Adressen verschieben", "Die ausgewählten Adressen können nicht verschoben werden, da sie im Ziel-Auftrag bereits vorhanden sind.");
        return false;
    }

    private void AktualisiereDaten()
    {
        GetFormDetail().LoadData();
    }

    private bool TryToSaveData()
    {
        FormDetail formDetail = GetFormDetail();
        return TryToSaveDataIn(formDetail) != null;
    }

    private bool? TryToSaveDataIn(FormDetail formDetail)
    {
        return formDetail.SaveChangesMitAbbruch(true);
    }

    private FormDetail GetFormDetail()
    {
        return (FormDetail)dropControl.FindForm();
    }

    private bool ExistAdressIdsInTargetAuftrag(List<(int auftragId, int adresseId)> auftragAdressIdsToMove, int targetAuftragId)
    {
        string adresseWhere = GetAdressIdWhereIn(auftragAdressIdsToMove);
        return TryToFindOneId(targetAuftragId, adresseWhere);
    }

    private bool TryToFindOneId(int targetAuftragId, string adresseWhere)
    {
        string sql = $@"
SELECT TOP 1 ID
FROM (
	SELECT TOP 1 ID
	FROM GBAuftragAdresse
	WHERE #Auftrag={targetAuftragId} AND #Adresse IN({adresseWhere})

	UNION

	SELECT TOP 1 ID
	FROM GBAuftragAdresseInfo
	WHERE #Auftrag={targetAuftragId} AND #Adresse IN({adresseWhere})
) a
";
        int? id = dbConnector.Value.ExecuteScalar<int?>(sql);
        return id != null;
    }

    private static string GetAdressIdWhereIn(List<(int auftragId, int adresseId)> auftragAdressIdsToMove)
    {
        IEnumerable<int> adressIds = auftragAdressIdsToMove.Select(row => row.adresseId);
        return string.Join(",", adressIds);
    }

    private bool MoveAdressRowsToAuftrag(List<(int auftragId, int adresseId)> auftragAdressIds, int targetAuftragId)
    {
        GBDB.Instance.BeginTransaction();
        try
        {
            foreach ((int auftragId, int adresseId) in auftragAdressIds)
            {
                int oldAuftragId = auftragId;
                int oldAdresseId = adresseId;

                MoveAdresstypenToNewAuftrag(targetAuftragId, oldAuftragId, oldAdresseId);
                MoveAdressinfosToNewAuftrag(targetAuftragId, oldAuftragId, oldAdresseId);
            }

            GBDB.Instance.CommitTransaction();
            return true;
        }
        catch (Exception exception)
        {
            GBDB.Instance.RollbackTransaction();
            userCommunicator.Value.Error("Adresse verschieben", "Die Adresse(n) konnte(n) nicht verschoben werden.", exception);
            return false;
        }
    }

    private void MoveAdressinfosToNewAuftrag(int newAuftragId, int oldAuftragId, int oldAdresseId)
    {
        string sql = $@"
UPDATE GBAuftragAdresseInfo
SET
	#Auftrag={newAuftragId}
WHERE
	#Auftrag={oldAuftragId} AND
	#Adresse={oldAdresseId}";
        dbConnector.Value.ExecuteNonQuery(sql);
    }

    private void MoveAdresstypenToNewAuftrag(int auftragId, int oldAuftrag, int oldAdresse)
    {
        string sql = $@"
UPDATE GBAuftragAdresse
SET
	#Auftrag={auftragId}
WHERE
	#Auftrag={oldAuftrag} AND
	#Adresse={oldAdresse}";
        dbConnector.Value.ExecuteNonQuery(sql);
    }

    private List<(int auftragId, int adresseId)> GetAdressenToMoveFrom(IDataObject dropData)
    {
        DataRow[] dataRows = GetDataRowsFromDroppedData(dropData);
        return ConvertToTuple(dataRows); ;
    }

    private DataRow[] GetDataRowsFromDroppedData(IDataObject dropData)
    {
        return (DataRow[])dropData.GetData(typeof(DataRow[]));
    }

    private List<(int auftragId, int adresseId)> ConvertToTuple(DataRow[] rows)
    {
        List<(int auftragId, int adresseId)> ids = [];
        foreach (DataRow row in rows)
        {
            int auftragId = (int)row["#Auftrag"];
            int adresseId = (int)row["#Adresse"];
            (int auftragId, int adresseId) ids1 = (auftragId, adresseId);
            ids.Add(ids1);
        }

        return ids;
    }
}
