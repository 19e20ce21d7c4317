/*
 * Rewrites the saved search definitions stored as text in the GBParameter row named Suchabfragen,
 * then writes the patched text back to the same row. No update is made when the row is missing or
 * its value is empty or not a string.
 */
using System;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;


namespace VELVORA.GEObüro.Data
{
    class SuchabfrageBearbeitungsstandMigrationItem : MigrationItem
    {
        public SuchabfrageBearbeitungsstandMigrationItem(Guid guid)
            : base(guid, "Suchabfragen für neue Bearbeitungsstände anpassen.")
        {
        }

        protected override void ProcessMigration()
        {
            string suchabfragen = null;
            using (var command = GBDB.Instance.CreateCommand("SELECT Wert FROM GBParameter where Name = 'Suchabfragen'"))
            {
                suchabfragen = command.ExecuteScalar() as string;
            }

            if (!string.IsNullOrEmpty(suchabfragen))
            {
                var newAbfragen = PatchAbfragen(suchabfragen);
                using (var command = GBDB.Instance.CreateCommand("UPDATE GBParameter SET Wert = ? where Name = 'Suchabfragen'"))
                {
                    command.Parameters.Add(new OleDbParameter("Suchabfragen", newAbfragen));
                    command.ExecuteNonQuery();
                }
            }
        }

        string PatchAbfragen(string suchabfragen)
        {
            // The patterns are matched as XML-escaped text, as the value holds its schema and data
            // with &lt; and &gt; escapes. The grid control name is changed, and the schema type of
            // Verknüpfung goes from string with default AND to int with default 1. Values are
            // mapped as empty to 0, AND to 1, OR to 2 and (OR) to 3. The minOccurs schema line is
            // not matched by the shorter pattern, since text follows its default attribute. A
            // patched text matches no pattern, so a second run changes nothing.
            suchabfragen = suchabfragen.Replace(
                "<ControlName>Auftrag_Bearbeitungsstand</ControlName>", "<ControlName>gridControlBearbeitungsstand</ControlName>")
                    .Replace(@"&lt;xs:element name=""Verknüpfung"" type=""xs:string"" default=""AND"" /&gt;",
                              @"&lt;xs:element name=""Verknüpfung"" type=""xs:int"" default=""1"" /&gt;")
                    .Replace(@"&lt;xs:element name=""Verknüpfung"" type=""xs:string"" default=""AND"" minOccurs=""0"" /&gt;", 
                              @"&lt;xs:element name=""Verknüpfung"" type=""xs:int"" default=""1"" minOccurs=""0"" /&gt;")
                    .Replace(@"&lt;Verknüpfung /&gt;", @"&lt;Verknüpfung&gt;0&lt;/Verknüpfung&gt;")
                    .Replace(@"&lt;Verknüpfung&gt;AND&lt;/Verknüpfung&gt;", @"&lt;Verknüpfung&gt;1&lt;/Verknüpfung&gt;")
                    .Replace(@"&lt;Verknüpfung&gt;OR&lt;/Verknüpfung&gt;", @"&lt;Verknüpfung&gt;2&lt;/Verknüpfung&gt;")
                    .Replace(@"&lt;Verknüpfung&gt;(OR)&lt;/Verknüpfung&gt;", @"&lt;Verknüpfung&gt;3&lt;/Verknüpfung&gt;");

            return suchabfragen;
        }
    }
}
