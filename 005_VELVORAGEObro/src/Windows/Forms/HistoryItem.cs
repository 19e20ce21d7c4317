/*
 * Restores the last value a user picked for a combo box type from the main form's history, but
 * only if that value still resolves in the database. Both GetLastHistoryItem overloads take the
 * last ComboItem for the type and pass its value to IsWertAbrufbar. If that check returns null,
 * they return null; the type "Suche" skips the lookup.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms
{
   public class HistoryItem
   {
      /// <summary>
      /// For a combo box that is not a GBComboBoxAuftrag, the flag for running entries only is
      /// false.
      /// </summary>
      public static object GetLastHistoryItem(GBComboBox cbo)
      {
         var history = GEObüroMain.History.GetLast(cbo.Typ) as BaseComboBox.ComboItem;
         if (history == null)
         {
            return null;
         }
         object wert = history.Wert;
         if (IsWertAbrufbar(cbo.Typ, wert, () => (cbo as GBComboBoxAuftrag)?.IsNurLaufendeEinträgeAktiv() == true) != null)
         {
            return wert;
         }
         else
         {
            return null;
         }
      }

      public static object GetLastHistoryItem(string typ, Func<bool> isNurLaufendeEinträgeAktiv)
      {
         var history = GEObüroMain.History.GetLast(typ) as BaseComboBox.ComboItem;
         if (history == null)
         {
            return null;
         }
         object wert = history.Wert;
         if (IsWertAbrufbar(typ, wert, isNurLaufendeEinträgeAktiv) != null)
         {
            return wert;
         }
         else
         {
            return null;
         }
      }

      /// <summary>
      /// Returns a non-null result when the value may be restored: true for "Suche", otherwise the
      /// ID the query reads. The type must be word characters only and the value must parse as an
      /// integer. For example, "Adresse" with 42 queries GBAdresse for ID 42, while "4a" returns
      /// null without running a query.
      /// </summary>
      private static object IsWertAbrufbar(string typ, object wert, Func<bool> isNurLaufendeEinträgeAktiv)
      {
         if (string.Equals(typ, "Suche", StringComparison.OrdinalIgnoreCase))
         {
            return true;
         }
         if (!Regex.IsMatch(typ ?? string.Empty, @"^\w+\z") ||
             !long.TryParse(Convert.ToString(wert, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out long id))
         {
            return null;
         }
         string strSql = string.Format(
@"/* HistoryItem->IsWertAbrufbar */
if exists (
	select * from sysobjects where name='GB{0}'
)
select ID
from GB{1}
where ID={2}
", typ, typ, id.ToString(CultureInfo.InvariantCulture));
         // An Auftrag value must also pass the archive filter, which applies only when running
         // entries alone are active, and the main form's current Auftrag filter, which needs
         // gbform to be set.
         if (string.Equals(typ, "Auftrag", System.StringComparison.OrdinalIgnoreCase))
         {
            if (isNurLaufendeEinträgeAktiv())
            {
               strSql += " and archiviert=0";
            }
            strSql += " and " + GEObüroMain.gbform.AuftragFilterCombobox.GetAuftragFilterExpression("ID", true, false);
         }

         var next = GBDB.Instance;
         return next.ExecuteScalar<object>(strSql);
      }
   }
}
