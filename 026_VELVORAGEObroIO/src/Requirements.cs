/*
 * Runs the startup prerequisites in a fixed order inside the constructor. First it checks the
 * workstation setup, which may end the process. Then it registers the connect URI, offers to
 * switch the user currency to €, and validates number formatting. Last it requires a license file
 * and only then calls the start manager. Format and license failures surface as exceptions from
 * the constructor, while the setup and currency steps can exit or restart the process themselves.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Reflection;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using Microsoft.Win32;

namespace VELVORA.GEObüro.IO
{
	public class Requirements : IRequirements
	{
		/// <summary>
		/// Kept so later steps can resolve their own services from the container.
		/// </summary>
		private readonly IComponentContext container;

		public Requirements(IComponentContext container)
		{
			this.container = container;
			IGEObüroParameter parameter = container.Resolve<IGEObüroParameter>();
			IUserCommunicator userCommunicator = container.Resolve<IUserCommunicator>();

			VerifyWSSetup(parameter, userCommunicator);
			RegisterGEObüroConnectAsUri();
			AdjustWährung();
			CheckFormat();

			// SilentException is thrown after the format checks, so a missing license file stops
			// startup before Startup runs.
			if (!container.Resolve<ILizenzManager>().ExistLizenzFile())
			{
				throw new SilentException("Lizenzdatei ist nicht vorhanden.");
			}

			container.Resolve<IStartManager>().Startup();
		}

		private void RegisterGEObüroConnectAsUri()
		{
			GEObüroRegistry.RegisterGBConnectUri();
		}

		private void CheckFormat()
		{
			IGEObüroParameter parameter = container.Resolve<IGEObüroParameter>();
			CheckFormat(parameter);
		}

		private void CheckFormat(IGEObüroParameter parameter)
		{
			NumberFormatInfo number = parameter.Culture.NumberFormat;
			CheckNegativeSignal(number);
			CheckLändereinstellung(number);
			CheckSeparator(number);
		}

		private void CheckSeparator(NumberFormatInfo nf)
		{
			// Example: German settings use "," for decimals and "." for grouping in both number
			// and currency formats, which passes.
			if (nf.CurrencyDecimalSeparator != nf.NumberDecimalSeparator || nf.CurrencyGroupSeparator != nf.NumberGroupSeparator)
			{
				throw new ApplicationException("die Trennzeichen für Zahlen und Währungen den Regions- und Sprachoptionen müssen gleich sein !");
			}
		}

		private void CheckLändereinstellung(NumberFormatInfo nf)
		{
			if (nf.NumberGroupSeparator == " ")
			{
				throw new ApplicationException("das Symbol für Zifferngruppierung in den Regions- und Sprachoptionen darf kein Leerzeichen sein !");
			}
		}

		private void CheckNegativeSignal(NumberFormatInfo nf)
		{
			if (nf.NegativeSign != "-")
			{
				throw new ApplicationException("das negative Vorzeichen in den Regions- und Sprachoptionen muß '-' sein !");
			}
		}

		private void AdjustWährung()
		{
			IGEObüroParameter parameter = container.Resolve<IGEObüroParameter>();
			IUserCommunicator userCommunicator = container.Resolve<IUserCommunicator>();

			VerifyWährung(parameter, userCommunicator);
		}

		private void VerifyWährung(IGEObüroParameter parameter, IUserCommunicator userInteraktion)
		{
			try
			{
				// A missing key or value causes an exception that the empty catch swallows, so
				// startup goes on without a change.
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Control Panel\International", true))
				{
					string currency = key.GetValue("sCurrency").ToString();
					string msg = string.Format("Soll die Währung für den aktuellen Benutzer von {0} auf € umgestellt werden?", currency);
					// Only German cultures are asked, and only while sCurrency is not already "€".
					if (parameter.Culture.Name.StartsWith("de") && currency.CompareTo("€") != 0 && userInteraktion.Question("GEObüro", msg, true))
					{
						key.SetValue("sCurrency", "€");
						userInteraktion.Info("GEObüro", "das Programm wird neu aufgerufen");
						// The new currency setting takes effect only in a new process, so the
						// executable is started again and this process exits.
						Process.Start(parameter.ExecutablePath);
						Environment.Exit(0);
					}
				}
			}
			catch
			{ }
		}

		private void VerifyWSSetup(IGEObüroParameter parameter, IUserCommunicator userCommunicator)
		{
			bool checkWkSetupVersion = GEObüroRegistry.ExistWkSetupVersion("2025.1.0.0");
			bool checkIsMinVcRedistVersion = GEObüroRegistry.IsMinVcRedistVersion(14, 42, 34433);
			// The setup prompt is shown only when both the setup registry check and the VC
			// redistributable check fail.
			if (!(checkWkSetupVersion || checkIsMinVcRedistVersion))
			{
				InfoMissingWSSetup(parameter, userCommunicator);
			}
		}

		private void InfoMissingWSSetup(IGEObüroParameter parameter, IUserCommunicator userCommunicator)
		{
			try
			{
				// The setup program is expected under Setup\ArbeitsplatzSetup.exe next to the
				// executable.
				FileInfo setupFileInfo = new FileInfo(Path.Combine(Path.GetDirectoryName(parameter.ExecutablePath), @"Setup\ArbeitsplatzSetup.exe"));

				string caption = string.Format("GEObüro SQL {0} ({1})", parameter.ProductVersion, GetRevision());

                string message = string.Format("Für die Nutzung von GEObüro SQL {0} ist eine einmalige Arbeitsplatzinstallation erforderlich.\n", parameter.ProductVersion) +
                    "Hierzu wird GEObüro SQL nun beendet und das Programm \"" + setupFileInfo.FullName + "\" zum Einrichten des Arbeitsplatzsetups automatisch gestartet.\nFür den Startvorgang bitten wir um einen Moment Geduld.";

				if (userCommunicator.Question(caption, message, true))
				{
					Process.Start(setupFileInfo.FullName);
				}
			}
			catch (Exception ex)
			{
				userCommunicator.Error("GEObüro-Arbeitsplatzsetup", "Beim Prüfen des Arbeitsplatzsetups für GEObüro ist ein Fehler aufgetreten:\n\n" + ex.Message);
			}
			finally
			{
				// The process exits here in every case: after starting the setup, after the user
				// declines, or after an error.
				Environment.Exit(0);
			}
		}

		private string GetRevision()
		{
			System.Reflection.Assembly extAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			// "0" is returned when the executing assembly has no RevisionAttribute.
			string verFromAttr = "0";
			object[] attributes = extAssembly.GetCustomAttributes(typeof(RevisionAttribute), false);
			if (attributes.Length > 0)
			{
				verFromAttr = ((RevisionAttribute)attributes[0]).Value;
			}
			return verFromAttr;
		}
	}
}
