/*
 * Drives start-up and shutdown through an Autofac scope. It sets DPI, text rendering, exception
 * mode, clipboard and skin, shows a splash screen and resolves the requirement and initialization
 * services. It then runs the main view inside a child lifetime scope. Any exception other than
 * SilentException is reduced to its innermost cause and shown to the user. Finish runs after the
 * try block whether or not it failed. ProzessAfterFinish runs only when IsLoop returned true after
 * the main view ended. Subclasses hook in through the four virtual methods.
 */
using System;
using System.Windows.Forms;
using Autofac;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;
using DevExpress.Utils.Drawing;

using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Extensions;

namespace VELVORA.Core.Forms.Views
{
	public class ApplicationRunner : IApplicationRunner
	{
		protected readonly ILifetimeScope context;

		public ApplicationRunner(ILifetimeScope context) {
			this.context = context;
		}

		public void Run() {
			ProcessDpi.SetDpiUnaware();
			Application.SetCompatibleTextRenderingDefault(false);
			//Catch unhandled exceptions.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			SetClipboardForCommunicator();
			SetLookAndFeel();

			//Show Splash Screen
			var splashScreen = context.Resolve<ISplashScreen>();
			splashScreen.Show();
			splashScreen.SetText("Prüfe System");

			//Check requirements
			context.Resolve<IRequirements>();

			// loop is set only after the main view returns normally, so a failed run never reaches
			// ProzessAfterFinish.
			bool loop = false;
			try {
				splashScreen.SetText("Initialisierung");
				context.Resolve<IInitialization>();
				Initialize();
				splashScreen.SetText("Öffne Dialoge");
				using(var scope = context.BeginLifetimeScope()) {
					var activation = scope.Resolve<IMainViewRunner>();
					activation.Run();
					loop = this.IsLoop();
				}
			}
			catch(Exception ex) {
				if(!(ex is SilentException)) {
					var innermost = ex;
					// Follows the InnerException chain to its end, so an exception wrapping a
					// wrapped IOException reports the IOException message.
					while(innermost.InnerException != null) { innermost = innermost.InnerException; }
					var baseError = innermost.Message;
					context.Resolve<IUserCommunicator>().Error(
						$"{Application.ProductName} Programmabbruch",
						baseError, innermost
					);
				}
			}
			finally {
				Finish();
			}
			if(loop)
				ProzessAfterFinish();
		}

		protected virtual bool IsLoop() {
			return false;
		}

		protected virtual void ProzessAfterFinish() {
		}

		protected virtual void Finish() {
		}
		protected virtual void Initialize() {
		}

		public static void SetClipboardForCommunicator() {
			CommunicatorExtensions.Clipboard = new ClipboardAccess();
		}

		public static void SetLookAndFeel() {
			BonusSkins.Register();
			UserLookAndFeel.Default.SetSkinStyle("WXI");
			SkinManager.DisableFormSkins();
			SkinManager.DisableMdiFormSkins();
			if(Environment.Version.Major > 1)
				Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.DoEvents();
			BackgroundPaintHelper.DefaultDisabledColor = System.Drawing.Color.Transparent;
		}
	}
}
