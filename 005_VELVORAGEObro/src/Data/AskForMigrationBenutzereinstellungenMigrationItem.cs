/*
 * Confirmation step that lists the settings tables to be deleted and asks whether the migration
 * should go on. TabellenNamen is static and shared, so names must be added before construction for
 * the caption's count to include them.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace VELVORA.GEObüro.Data;

internal class AskForMigrationBenutzereinstellungenMigrationItem : ConfirmationMigrationItem
{
    public static List<string> TabellenNamen { get; private set; } = new List<string>();

    public AskForMigrationBenutzereinstellungenMigrationItem(Guid guid) : base(guid, $"Nutzerbestätigung: Löschen {TabellenNamen.Count} Tabellenkonfigurationen")
    {
        message = AskForMigrationMessage;
    }

    private string AskForMigrationMessage()
    {
        StringBuilder tabellen = CreateVerbundText();
        var text = $"Bei folgenden Dialogen werden die Benutzereinstellungen (individuelle Anpassung der Tabellen im Dialog) gelöscht, da diese aktualisiert werden: \r\n\r\n{tabellen}\r\n\r\nSoll die Migration fortgeführt werden?";
        return text;
    }

    private StringBuilder CreateVerbundText()
    {
        // Sorts the shared list in place.
        TabellenNamen.Sort();

        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < TabellenNamen.Count; i++)
        {
            // Starts a new line every ten names, so the text begins with a line break. Example: 12
            // names give one line of ten and one line of two.
            if (i % 10 == 0)
            {
                builder.AppendLine();
                builder.Append(TabellenNamen[i]);
            }
            else
            {
                builder.Append(", ");
                builder.Append(TabellenNamen[i]);
            }
        }

        return builder;
    }
}
