/*
 * Starts a program through test subclasses of the four modules and the starter, then checks what
 * the container resolves and how a failing start is reported. NewProgram instantiates the modules
 * before the starter runs. Each test adds its own registrations through the starter's Register
 * hook before calling Run or Program.Start. Form views are checked end to end: the enum key picks
 * the form, and a Marker registered per view shows which scope built the form and when that scope
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraEditors;
using VELVORA.Core.Config;
using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Views;
using Xunit;

namespace VELVORA.Tests.Config
{
    /// <summary>
    /// A program starts through its own derived modules and starter: the container is built from the
    /// four modules, and an error of the start reaches the user as its innermost message.
    /// </summary>
    public class ProgramStarterTests
    {
        private enum Ansicht { Kunde }

        /// <summary>
        /// Records the view name it was created for and whether its scope disposed it.
        /// </summary>
        private class Marker : IDisposable
        {
            public Marker(string view) => View = view;
            public string View { get; }
            public bool Disposed { get; private set; }
            public void Dispose() => Disposed = true;
        }

        private class KundeForm : Form
        {
            public KundeForm(Marker marker) => Marker = marker;
            public Marker Marker { get; }
        }

        private class Views : ViewModule
        {
            protected override void Load(ContainerBuilder builder)
            {
                base.Load(builder);
                builder.RegisterType<KundeForm>();
                RegisterFormView<KundeForm, Ansicht>(builder, Ansicht.Kunde, modal: false);
            }

            /// <summary>
            /// Each view gets a Marker carrying the view's name, so for Ansicht.Kunde the form
            /// receives a Marker whose View is "Kunde".
            /// </summary>
            protected override void RegisterForView<V>(V view, ContainerBuilder builder) => builder.Register(c => new Marker(view.ToString()));
        }

        private class Bl : BLModule { }
        private class Dal : DALModule { }
        private class App : AppModule { }

        private class Starter : ProgramStarter
        {
            public bool Init = true;
            protected override bool RunInit() => Init;
        }

        private class Splash : ISplashScreen
        {
            public bool Hidden;
            public void Hide() => Hidden = true;
            public void SetText(string text) { }
            public void Show() { }
        }

        private class FailingRunner : IApplicationRunner
        {
            private readonly Exception error;
            public FailingRunner(Exception error) => this.error = error;
            public void Run() => throw error;
        }

        private static Starter NewProgram(bool init = true)
        {
            // The module objects are created and then dropped. Run still needs each one to have
            // been instantiated, as the test that clears DALModule.Instance shows.
            new Views(); new Bl(); new Dal(); new App();
            return new Starter { Init = init };
        }

        [Theory]
        [InlineData(typeof(InvalidOperationException), "Fehler")]
        [InlineData(typeof(OperationCanceledException), "Abbruch")]
        [InlineData(typeof(SilentException), null)]
        public void AStartErrorShowsItsInnermostMessageAfterTheSplashIsHidden(Type inner, string title)
        {
            using var starter = NewProgram();
            var splash = new Splash();
            // The outer exception wraps one of the theory's types with the message "Platte voll",
            // so the box must show that inner text and not "Start fehlgeschlagen".
            var error = new ApplicationException("Start fehlgeschlagen", (Exception)Activator.CreateInstance(inner, "Platte voll"));
            starter.Register = b => { b.RegisterInstance<IApplicationRunner>(new FailingRunner(error)); b.RegisterInstance<ISplashScreen>(splash); };

            var shown = new List<string>();
            // The message box blocks the start, so this timer ticks on the same thread every 50
            // ms. On each tick it records every open box with the splash state and the box's label
            // texts, then closes the box so Program.Start can return.
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (_, __) =>
                {
                    // Only the boxes of this thread: other tests may show theirs meanwhile.
                    foreach (var box in Application.OpenForms.OfType<XtraMessageBoxForm>().Where(f => !f.InvokeRequired).ToList())
                    {
                        shown.Add($"{splash.Hidden}|{box.Text}|{string.Join("", Texts(box))}");
                        box.Close();
                    }
                };
                timer.Start();
                Program.Start();
            }

            // For SilentException no box may appear at all. Otherwise exactly one box appears,
            // after the splash was hidden, titled "Fehler" or "Abbruch".
            Assert.Equal(title == null ? new string[0] : new[] { $"True|{title}|Platte voll" }, shown);
        }

        /// <summary>
        /// Collects label texts depth-first, descending only into controls that are not labels.
        /// </summary>
        private static IEnumerable<string> Texts(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => c is Label ? new[] { c.Text } : Texts(c));

        [Fact]
        public void RunRefusesWhenAModuleWasNeverCreated()
        {
            using var starter = NewProgram();
            DALModule.Instance = null;

            var e = Assert.Throws<NotImplementedException>(() => starter.Run());
            Assert.Equal("Die Klasse VELVORA.Core.Config.DALModule wurde nicht instanziert.", e.Message);
        }

        [Fact]
        public void AProcessIsFoundByItsLowercasedNameElseByTheDefault()
        {
            using var starter = NewProgram(init: false);
            starter.Register = b =>
            {
                // The unnamed registration is the fallback. The named one uses the lowercase key
                // "termin", so a lookup by "Termin" reaches it only because the name is lowercased
                // first.
                b.Register(c => new ProcessManager("GEObüro.exe"));
                b.Register(c => new ProcessManager("Terminkalender.exe")).Named<ProcessManager>("termin");
            };
            starter.Run();

            var processByTable = starter.IoC.Resolve<Func<string, IProcess>>();
            Assert.Equal("Terminkalender", processByTable("Termin").ProcessName);
            Assert.Equal("GEObüro", processByTable("Auftrag").ProcessName);
            // One object serves both IRequirements and IInitialization.
            Assert.Same(starter.IoC.Resolve<IRequirements>(), starter.IoC.Resolve<IInitialization>());
        }

        [Fact]
        public void AFormViewBuildsItsFormInAScopeOfItsOwnThatEndsWithTheForm()
        {
            using var starter = NewProgram(init: false);
            starter.Run();

            // The form view is also registered under the text of its enum value, "Kunde".
            Assert.IsType<FormView>(starter.IoC.ResolveNamed<IView>("Kunde"));
            starter.IoC.ResolveKeyed<IView>(Ansicht.Kunde).Show();
            var form = Application.OpenForms.OfType<KundeForm>().Single();
            Assert.Equal("Kunde", form.Marker.View);

            // Closing the form ends the scope that built it, which disposes the Marker resolved in
            // that scope.
            form.Close();
            Assert.True(form.Marker.Disposed);
        }
    }
}
