/*
 * Provides the address-side variant of the order-address view and a query class that filters
 * order-address rows by the "#Adresse" column. The view passes its dependencies to
 * GBAuftragAdresse together with a fixed key. The query class uses an AdresseQueryBuilder for its
 * conditions.
 */
using System;
using VELVORA.GEObüro.Windows.Forms.Controls;

using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Adresse.Auftrag;
using VELVORA.GEObüro.AuftragAdresse.Behaviors;
using VELVORA.GEObüro.AuftragAdresse;
using VELVORA.Core.Data;
using SqlKata;
using VELVORA.GEObüro.AuftragAdresse.Dal;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Adresse.Auftrag
{
   public class GBAdresseAuftrag : GBAuftragAdresse
   {
      public GBAdresseAuftrag(AuftragAdresseViewModel viewModel, AuftragAdresseControl control, AuftragAdresseCreateNewAdresse auftragAdresseCreateNewAdresse, AuftragAdresseInitPolicies initPolicies)
         : base (viewModel, control, auftragAdresseCreateNewAdresse, initPolicies, "A35772B2-60BE-40EF-8048-FFC764FCDAE3")
      {
      }
   }

   public class GBAuftragAdresseFilterByAdresseQuery : BaseGBAuftragAdresseQuery
   {
      private readonly AdresseQueryBuilder adresseQueryBuilder;

      public GBAuftragAdresseFilterByAdresseQuery(AdresseQueryBuilder adresseQueryBuilder, Lazy<IIdSelections> idSelections)
        : base ("#Adresse", idSelections)
      {
         this.adresseQueryBuilder = adresseQueryBuilder;
         QueryCreated += OnCreateQuery;
      }

      /// <summary>
      /// Adds the builder's conditions, without a table alias, to the query the base class builds.
      /// </summary>
      protected override void AddWhere(Query query)
      {
         adresseQueryBuilder.AddWhere(query, null);
      }

      /// <summary>
      /// Runs on the base class's QueryCreated event and adds the builder's recursive conditions
      /// against the alias "t".
      /// </summary>
      private void OnCreateQuery(Query query)
      {
         adresseQueryBuilder.AddWhereRecursive(query, "t");
      }
   }
}
