/*
 * Stores a selection of order ids as a named order list through the EF context. A new name creates
 * the list. For an existing name the user decides whether the ids are added or replace the old
 * entries. All changes are saved once, at the end, in one context.
 */
using System.Data.Entity;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.DAL.EF;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.DAL
{
	public class AuftragslisteManager
	{
		private readonly IDbConnector connector;
		private readonly System.Lazy<IUserCommunicator> user;

		public AuftragslisteManager(IDbConnector connector, System.Lazy<IUserCommunicator> user)
		{
			this.connector = connector;
			this.user = user;
		}

		public void AddAufträgeToAuftragsliste(string name, int[] ids)
		{
			using (GEObueroModel context = new GEObueroModel())
			{
				AuftragslisteRepository repository = new AuftragslisteRepository(context);
				var auftragsliste = repository.Get(name);

				if (auftragsliste == null)
					auftragsliste = repository.Create(name);
				else
				{
					var result = AskTheUserForAddOrReplace(name);
					// Cancel returns before SaveChanges, so nothing is stored. Choosing "No"
					// (Ersetzen) removes the existing entries before the new ids are added.
					if (result == null)
						return;
					if (!result.Value)
						repository.RemoveAufträge(auftragsliste);
				}
				repository.AddAufträge(auftragsliste, ids);
				context.SaveChanges();
			}
		}

		private bool? AskTheUserForAddOrReplace(string name)
		{
			var answers = new System.Collections.Generic.Dictionary<dynamic, string>
				{
					{ "Yes", "Hinzufügen" },
					{ "No", "Ersetzen" }
				};
			// The question repeats the list name three times, so the user sees which list would be
			// changed.
			var question = $"Die Auftragsliste '{name}' existiert bereits.\r\n" +
						   $"Sollen die ausgewählten Aufträge der Auftragsliste '{name}' hinzugefügt werden oder\r\n" +
						   $"sollen die bestehenden Aufträge der Auftragsliste '{name}' ersetzt werden?";
			return user.Value.QuestionCancel("Auftragsliste", question, defaultYes:true, answers);
		}
	}
}
