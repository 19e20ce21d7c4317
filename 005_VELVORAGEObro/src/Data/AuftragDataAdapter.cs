/*
 * Loads and saves single valuation fields of an order between a control and AuftragRepository,
 * passing each enum member's name as the field name. Laden turns DBNull into null before handing
 * the value to the provider.
 */
using System;
using System.ComponentModel;

using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Data;

public class AuftragDataAdapter : Component
{
    private AuftragRepository repository;

    public AuftragDataAdapter()
    {
        repository = new AuftragRepository(GBDB.Instance);
    }

    public void Laden(IAuftragDataProvider provider, ValidFields field, int auftragsID)
    {
        object value = GetValue(field, auftragsID);
        if (value is DBNull)
        {
            value = null;
        }

        provider.SetValueToControl(field, value);
    }

    public void Speichern(IAuftragDataProvider provider, ValidFields field, int auftragsID)
    {
        object value = provider.GetValueFromControl();
        repository.UpdateFieldValue(field.ToString(), auftragsID, value);
    }

    /// <summary>
    /// Returns the raw stored value, including DBNull.
    /// </summary>
    public object GetValue(ValidFields field, int auftragsID)
    {
        return repository.GetFieldValue<object>(field.ToString(), auftragsID);
    }

    public enum ValidFields
    {
        Bodenwert,
        Gebäudewert,
        Normalherstellungskosten
    }
}
