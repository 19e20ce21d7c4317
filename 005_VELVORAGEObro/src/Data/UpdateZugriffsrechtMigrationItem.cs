/*
 * Migration step that changes the stored access rights for one class name in every rights group.
 * It loads ID and Konfig of all GBRechtegruppe rows and deserialises each Konfig. On each matching
 * access right it overwrites only the flags whose nullable property has a value. Changed rows are
 * serialised again and written back through a command builder in one Update call, and flags left
 * null keep their stored value.
 */
using System;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Data
{
   public class UpdateZugriffsrechtMigrationItem : MigrationItem
   {
      /// <summary>
      /// Compared with ClassName using ordinal, case-sensitive string equality.
      /// </summary>
      string classname;
      /// <summary>
      /// Null leaves this right unchanged on matching entries. True or false replaces it with a new
      /// RechteObjekt built from that value.
      /// </summary>
      public bool? Aufrufen { get; set; }
      public bool? Neu { get; set; }
      public bool? Speichern { get; set; }
      public bool? Löschen { get; set; }
      public bool? Ansicht { get; set; }
      public bool? Drucken { get; set; }
      public bool? Verschmelzen { get; set; }
      public UpdateZugriffsrechtMigrationItem(Guid guid, string className)
         : base(guid, string.Format(ml.ml_string(5649,"Ändern der Rechtekonfiguration für {0}."), className))
      {
         classname = className;
      }

      protected override void ProcessMigration()
      {
         using (DataTable dt = new DataTable())
         using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter("select ID,Konfig from GBRechtegruppe", d =>
             {
                // The builder attaches itself to the adapter and generates the UPDATE.
                // CompareAllSearchableValues puts the original values into the WHERE clause, so a
                // row changed elsewhere in the meantime makes Update throw. SetAllValues false
                // writes only the changed columns.
                OleDbCommandBuilder cmdBuilder = new OleDbCommandBuilder(d)
                {
                   ConflictOption = ConflictOption.CompareAllSearchableValues,
                   SetAllValues = false
                };
             }))
         {
           
            da.Fill(dt);
            var rkFactory = new RechtekonfigurationsFactory(() => GBForm.GEObüroParameter, GBDB.Instance, CoreFactory.CreateUserCommunicatorLazy());

            foreach (DataRow row in dt.Rows)
            {
               // A DBNull Konfig is passed on as an empty string, because DBNull.ToString returns
               // one.
               Rechtekonfiguration konfig = rkFactory.CreateDeserializedRechtekonfiguration(row["Konfig"].ToString());
               bool changedFlag = false;

               foreach (GBZugriffsrecht zugriffsRecht in konfig.Zugriffsrechte)
               {
                  if (zugriffsRecht.ClassName == classname)
                  {
                     // A class-name match marks the row as changed even when every flag is null,
                     // so such rows are still rewritten with the newly serialised text.
                     changedFlag = true;
                     if(Aufrufen.HasValue)
                     {
                        zugriffsRecht.Aufrufen = new RechteObjekt(Aufrufen.Value);
                     }
                     if (Neu.HasValue)
                     {
                        zugriffsRecht.Neu = new RechteObjekt(Neu.Value);
                     }
                     if (Speichern.HasValue)
                     {
                        zugriffsRecht.Speichern = new RechteObjekt(Speichern.Value);
                     }
                     if (Löschen.HasValue)
                     {
                        zugriffsRecht.Löschen = new RechteObjekt(Löschen.Value);
                     }
                     if (Ansicht.HasValue)
                     {
                        zugriffsRecht.Ansicht = new RechteObjekt(Ansicht.Value);
                     }
                     if (Drucken.HasValue)
                     {
                        zugriffsRecht.Drucken = new RechteObjekt(Drucken.Value);
                     }
                     if (Verschmelzen.HasValue)
                     {
                        zugriffsRecht.Verschmelzen = new RechteObjekt(Verschmelzen.Value);
                     }
                  }
               }
               // Rows without a match are never assigned, stay Unchanged and are skipped by
               // Update.
               if (changedFlag)
               {
                  row["Konfig"] = rkFactory.CreateRechtekonfigString(konfig);
               }
            }
            // Sends one UPDATE for each modified row. A concurrency conflict on any of them throws
            // out of the step.
            da.Update(dt);
         }
      }
   }
}
