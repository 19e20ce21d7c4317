/*
 * Sets up a DevExpress alert popup for a single call. It fixes the display timing and makes a
 * click on the alert body open or create the caller's address. It then adds seven buttons, each
 * bound to one of the controller's commands with the same PhoneCallInfo as its parameter. All work
 * happens in the constructor. The AlertControl field is kept only so InitButton can add buttons to
 * it.
 */
using DevExpress.XtraBars.Alerter;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Initializer;
using VELVORA.GEObüro.Phone.Models;
using System.Drawing;

namespace VELVORA.GEObüro.Phone.Initializers
{
	public class PhoneCallAlertInitializer
	{
		readonly AlertControl alertControl;

		public PhoneCallAlertInitializer(AlertControl alertControl, PhoneCallNotificationController controller, PhoneCallInfo phoneCallInfo)
		{
			this.alertControl = alertControl;
			alertControl.AutoHeight = true;
			alertControl.FormDisplaySpeed = AlertFormDisplaySpeed.Instantly;
			// AutoFormDelay is in milliseconds, so the popup closes by itself after 10 seconds.
			alertControl.AutoFormDelay = 10 * 1000;

			// A click anywhere on the alert outside the buttons passes this call's info to the
			// address command.
			alertControl.AlertClick += (a, _) => controller.OpenOrCreateAdressCommand.Execute(phoneCallInfo);

			InitButton(VELVORA.Ressource.Icons16.Folder_Closed_16x16, "Neuesten Auftrag öffnen", controller.OpenRecentAuftragCommand, phoneCallInfo);
			InitButton(VELVORA.Ressource.Icons16.star_gelb_16x16, "zu \"Schnellzugriff\" hinzufügen", controller.AddBookmarkCommand, phoneCallInfo);
			InitButton(VELVORA.Ressource.Icons16.Vorgang_anlegen_16x16, "Vorgang anlegen", controller.OpenOrCreateVorgangCommand, phoneCallInfo);
			InitButton(VELVORA.Ressource.Icons16.Calendar_16x16, "Termin anlegen", controller.CreateTerminCommand, phoneCallInfo);
			InitButton(VELVORA.Ressource.Icons16.e_mail_16x16, "E-Mail senden", controller.SendMailCommand, phoneCallInfo);
			InitButton(VELVORA.Ressource.Icons16.Copy_16x16, "Telefonnummer kopieren", controller.CopyCallerNumberCommand, phoneCallInfo);
			InitButton(VELVORA.Ressource.Icons16.Telephone_Green_16x16, "Anrufer zurückrufen", controller.CallBackCommand, phoneCallInfo);
		}

		private void InitButton(Image image, string hint, DefaultCommand command, PhoneCallInfo phoneCallInfo)
		{
			var button = new AlertButton() { Image = image, Hint = hint };
			alertControl.Buttons.Add(button);
			// The parameter lambda ignores its argument and always returns the call info captured
			// for this alert, so every button acts on the same call.
			new AlertButtonCommandInitializer(alertControl, button, command, o => phoneCallInfo);
		}
	}
}
