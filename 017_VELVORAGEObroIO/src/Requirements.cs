/*
 * Runs the start-up checks in the constructor, in a fixed order: workstation setup, URI
 * registration, currency setting, number format, licence file, then the start manager. Several
 * steps can end the process through Environment.Exit or throw an exception, so a later step runs
 * only if the earlier ones pass. The checks fetch their services from the Autofac container kept
 * here.
 */
using Autofac;
using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Reflection;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.IO;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Globalization;

namespace VELVORA.GEObüro.IO
{
    public class Requirements : IRequirements
    {
        private readonly IComponentContext container;

        public Requirements(IComponentContext container)
        {
            this.container = container;
            var parameter = container.Resolve<IGEObüroParameter>();
            var userCommunicator = container.Resolve<IUserCommunicator>();
            // Set before any check, so that DataDirectory can reach the user dialog service
            // lazily.
            DataDirectory.UserCommunicator = container.Resolve<Lazy<IUserCommunicator>>();
            VerifyWSSetup(parameter, userCommunicator);
            RegisterGEObüroConnectAsUri();
            AdjustWährung();
            CheckFormat();
            var lizenzManager = container.Resolve<ILizenzManager>();
            // A missing licence file ends start-up with a SilentException before the start manager
            // runs.
            if (!lizenzManager.ExistLizenzFile())
                throw new SilentException("Lizenzdatei ist nicht vorhanden.");
            var startManager = container.Resolve<IStartManager>();
            // Startup runs only after every check above has passed.
            startManager.Startup();
        }

        private void RegisterGEObüroConnectAsUri()
        {
            GEObüroRegistry.RegisterGBConnectUri();
        }

        private void CheckFormat()
        {
            var parameter = container.Resolve<IGEObüroParameter>();
            CheckFormat(parameter);
        }

        /// <summary>
        /// Each check throws an ApplicationException with a German message, and the first one that
        /// fails wins. Example: sign "-" with decimal "," and group "." for both numbers and
        /// currency passes all three.
        /// </summary>
        private void CheckFormat(IGEObüroParameter parameter)
        {
            NumberFormatInfo nf = parameter.Culture.NumberFormat;
            CheckNegativeSignal(nf);
            CheckLändereinstellung(nf);
            CheckSeparator(nf);
        }

        private void CheckSeparator(NumberFormatInfo nf)
        {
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
            var parameter = container.Resolve<IGEObüroParameter>();
            var userCommunicator = container.Resolve<IUserCommunicator>();
            VerifyWährung(parameter, userCommunicator);
        }

        private void VerifyWährung(IGEObüroParameter parameter, IUserCommunicator userInteraktion)
        {
            // Any exception is swallowed, including the one caused by a missing registry key
            // leaving key null, so a failed read or write here is silently skipped.
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Control Panel\International", true))
                {
                    string currency = key.GetValue("sCurrency").ToString();
                    string text = $"Soll die Währung für den aktuellen Benutzer von {currency} auf € umgestellt werden?";
                    // Asks only when the culture name starts with "de" and the user's currency
                    // symbol is not already "€". On yes, the value is written, the program is
                    // started again, and this process exits.
                    if (parameter.Culture.Name.StartsWith("de") && currency.CompareTo("€") != 0 && userInteraktion.Question("GEObüro", text))
                    {
                        key.SetValue("sCurrency", "€");
                        userInteraktion.Info("GEObüro", $"das Programm wird neu aufgerufen");
                        Process.Start(parameter.ExecutablePath);
                        Environment.Exit(0);
                    }
                }
            }
            catch
            {
            }
        }

        private void VerifyWSSetup(IGEObüroParameter parameter, IUserCommunicator userCommunicator)
        {
            // InfoMissingWSSetup runs only when both ExistWkSetupVersion and IsMinVcRedistVersion
            // return false.
            if (!GEObüroRegistry.ExistWkSetupVersion("2025.1.0.0") && !GEObüroRegistry.IsMinVcRedistVersion(14,42,34433))
                InfoMissingWSSetup(parameter, userCommunicator); 
        }

        private void InfoMissingWSSetup(IGEObüroParameter parameter, IUserCommunicator userCommunicator)
        {
            try
            {
                // The setup program is expected in a Setup folder beside the executable.
                var fileInfo = new FileInfo(Path.Combine(Path.GetDirectoryName(parameter.ExecutablePath), @"Setup\ArbeitsplatzSetup.exe"));
                string title = $"GEObüro SQL {parameter.ProductVersion} ({GetRevision()})";
                string text = $"Für die Nutzung von GEObüro SQL {parameter.ProductVersion} ist eine einmalige Arbeitsplatzinstallation erforderlich.\n" +
                        $"Hierzu wird GEObüro SQL nun beendet und das Programm \"{fileInfo.FullName}\" zum Einrichten des Arbeitsplatzsetups automatisch gestartet.\n" +
                        $"Für den Startvorgang bitten wir um einen Moment Geduld.";
                if(userCommunicator.Question(title, text))
                    Process.Start(fileInfo.FullName);
            }
            catch (Exception ex)
            {
                userCommunicator.Error("GEObüro-Arbeitsplatzsetup", $"Beim Prüfen des Arbeitsplatzsetups für GEObüro ist ein Fehler aufgetreten:\n\n{ex.Message}");
            }
            finally
            {
                // The process exits in every case, whether the user accepts, declines or sees an
                // error, so start-up does not continue past this point.
                Environment.Exit(0);
            }
        }

        private string GetRevision()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string revision = "0";
            // Falls back to "0" when the executing assembly has no RevisionAttribute.
            object[] attributes = assembly.GetCustomAttributes(typeof(RevisionAttribute), false);
            if (attributes.Length > 0)
            {
                revision = ((RevisionAttribute)attributes[0]).Value;
            }
            return revision;
        }
    }
}
