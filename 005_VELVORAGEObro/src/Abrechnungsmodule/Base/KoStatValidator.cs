/*
 * Adds KoStat checks on top of DefaultValidator for calculations that implement IKoStatBerechnung.
 * The constructor registers a warning for missing external hours, skipped for
 * IKeineAussendienstStundenPflicht, and an error for missing internal hours; both apply only when
 * KoStat data exists. GetWarningMessage appends the KoStat errors and then the KoStat warnings to
 * the base warning text, but only while KoStat is active in the settings. Every KoStat message has
 * its prefix cleared.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class KoStatValidator : DefaultValidator
	{
		public List<ValidatorMessage> KoErrorValidatorMessages { get; } = new List<ValidatorMessage>();
		public List<ValidatorMessage> KoWarningValidatorMessages { get; } = new List<ValidatorMessage>();


		/// <summary>
		/// Protected, so only subclasses create it.
		/// </summary>
		protected KoStatValidator(AbrechnungsartBerechnung berechnung, bool kostatStundenActive = true) : base(
			berechnung, kostatStundenActive) {
			if (berechnung is IKoStatBerechnung koStatBerechnung) {
				AddWarnings(koStatBerechnung);
				AddErrors(koStatBerechnung);
			}
		}

		/// <summary>
		/// After AddToList returns the message, its Prefix is set to null.
		/// </summary>
		protected void AddKoValidatorMessageToErrors(Func<bool> predict, string message) {
			var validatorMessage = AddToList(predict, message, KoErrorValidatorMessages);
			InitKoValidatorMessage(validatorMessage);
		}

		private void InitKoValidatorMessage(ValidatorMessage validatorMessage) {
			validatorMessage.Prefix = null;
		}

		protected void AddKoValidatorMessageToWarnings(Func<bool> predict, string message) {
			var validatorMessage = AddToList(predict, message, KoWarningValidatorMessages);
			InitKoValidatorMessage(validatorMessage);
		}

		protected void AddKoValidatorMessageToWarnings(Func<bool> predict, Func<string> message) {
			var validatorMessage = AddToList(predict, message, KoWarningValidatorMessages);
			InitKoValidatorMessage(validatorMessage);
		}

		protected override string GetWarningMessage() {
			var baseMessage = base.GetWarningMessage();

			if (!IsKostatAktiv()) {
				return baseMessage;
			}

			// The text is joined in this order: base message, KoStat errors, KoStat warnings.
			var koMessages = GetMessagesFromValidatorMessagesOrNull(KoWarningValidatorMessages);

			var koErrorMessages = GetMessagesFromValidatorMessagesOrNull(KoErrorValidatorMessages);
			return Concat(baseMessage, koErrorMessages, koMessages);
		}

		protected bool IsKostatAktiv() {
			return GEObüroMain.GBEinstellungen.IsKoStatAktiv();
		}

		private void AddWarnings(IKoStatBerechnung koStatBerechnung) {
			// The lambda reads the berechnung field from the base class, not koStatBerechnung, for
			// the external-hours list.
			AddKoValidatorMessageToWarnings(() => koStatBerechnung.ExistKoStatDaten() &&
							!(koStatBerechnung is IKeineAussendienstStundenPflicht) &&
							!ExistKostatStunden(berechnung.KoStatZeitabrechnungAussen),
						"KoStat-Außenstunden müssen eingegeben werden.");
		}

		private void AddErrors(IKoStatBerechnung koStatBerechnung) {
			AddKoValidatorMessageToErrors(() => koStatBerechnung.ExistKoStatDaten() &&
							ExistKostatStunden(berechnung.KoStatZeitabrechnungInnen) == false,
						"KoStat-Innendienststunden müssen eingegeben werden.");
		}

		private bool ExistKostatStunden(IEnumerable<ZeitabrechnungsPosition> zeitabrechnungen) {
			// Hours exist when at least one entry has a Dauer greater than 0. A null list counts
			// as having no hours.
			return zeitabrechnungen?.FirstOrDefault(item => item.Dauer > 0) != null;
		}
	}
}
