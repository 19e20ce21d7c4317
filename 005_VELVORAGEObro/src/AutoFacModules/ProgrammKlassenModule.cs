using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autofac;
using Autofac.Builder;
using Autofac.Features.AttributeFilters;
using Autofac.Features.ResolveAnything;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.AutoFacModules
{
    /// <summary>
    /// The program's own classes as the screens take them in their constructors: the main window
    /// opens a screen by resolving its control (FormDetail), and the control, its view model,
    /// policy, controller, repository and query are handed on to each other by the container.
    /// A class of the program or of its VELVORA libraries is made when it is asked for; an
    /// interface that exactly one of these classes implements is served by that class; the
    /// access rights are served by their names (Zugriffsrechte). Registrations made elsewhere
    /// (the other modules, and the keyed views of AnsichtenModule) come first.
    /// Forms are made new for each request; every other class once per lifetime scope, so that
    /// the parts of one screen (FormDetail opens a scope per screen) share their control and
    /// view model with the behaviours and initializers that hook into them.
    /// </summary>
    public class ProgrammKlassenModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(IsProgrammKlasse)
                .WithRegistrationsAs(registration =>
                {
                    registration.WithAttributeFiltering();
                    SetLifetime(registration, registration.ActivatorData.ImplementationType);
                }));

            RegisterEinzigeImplementierungen(builder);
            RegisterZugriffsrechte(builder);
        }

        /// <summary>
        /// The assemblies whose classes the container makes: the program and the VELVORA
        /// libraries it references.
        /// </summary>
        private static IEnumerable<Assembly> ProgrammAssemblies()
        {
            var programm = typeof(ProgrammKlassenModule).Assembly;
            yield return programm;
            foreach (var name in programm.GetReferencedAssemblies().Where(a => a.Name.StartsWith("VELVORA")))
            {
                yield return Assembly.Load(name);
            }
        }

        private static bool IsProgrammAssembly(Assembly assembly)
        {
            return assembly == typeof(ProgrammKlassenModule).Assembly || assembly.GetName().Name.StartsWith("VELVORA");
        }

        private static bool IsProgrammKlasse(Type type)
        {
            return type.IsClass && !type.IsAbstract && !type.IsGenericTypeDefinition
                && !type.Name.StartsWith("<")
                && IsProgrammAssembly(type.Assembly)
                && !typeof(Delegate).IsAssignableFrom(type)
                && !typeof(Attribute).IsAssignableFrom(type)
                && !typeof(Exception).IsAssignableFrom(type)
                && !typeof(Autofac.Core.IModule).IsAssignableFrom(type)
                && type.GetConstructors().Any(IsKonstruierbar);
        }

        /// <summary>
        /// A constructor the container can call by itself: each parameter is optional or asks for
        /// a service (no number, text, date, enum or other value that only the caller knows).
        /// Classes without one are made by their callers or by a screen's own registration.
        /// </summary>
        private static bool IsKonstruierbar(ConstructorInfo konstruktor)
        {
            return konstruktor.GetParameters().All(p => p.IsOptional
                || !(p.ParameterType.IsValueType || p.ParameterType == typeof(string) || p.ParameterType.IsArray));
        }

        private static void SetLifetime<TActivatorData, TStyle>(IRegistrationBuilder<object, TActivatorData, TStyle> registration, Type type)
        {
            if (typeof(Form).IsAssignableFrom(type))
            {
                registration.InstancePerDependency();
            }
            else
            {
                registration.InstancePerLifetimeScope();
            }
        }

        private static Type[] GetTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                // Classes whose base types cannot be loaded are left out; the others still count.
                return e.Types.Where(t => t != null).ToArray();
            }
        }

        /// <summary>
        /// An interface of the program or its libraries that exactly one of their classes
        /// implements is served by that class. Where several classes implement one interface the
        /// screen's own registration decides, and none is made here.
        /// </summary>
        private static void RegisterEinzigeImplementierungen(ContainerBuilder builder)
        {
            // Classes nested in another class are made by it, unless they are public.
            var klassen = ProgrammAssemblies().SelectMany(GetTypes)
                .Where(t => IsProgrammKlasse(t) && (!t.IsNested || t.IsNestedPublic))
                .ToList();
            var implementierungen = new Dictionary<Type, List<Type>>();
            foreach (var klasse in klassen)
            {
                foreach (var schnittstelle in klasse.GetInterfaces().Where(i => IsProgrammAssembly(i.Assembly) && !i.IsGenericTypeDefinition))
                {
                    if (!implementierungen.TryGetValue(schnittstelle, out var liste))
                    {
                        implementierungen[schnittstelle] = liste = new List<Type>();
                    }
                    liste.Add(klasse);
                }
            }

            // The main window exists once; AnsichtenModule serves its interfaces from the open one.
            foreach (var gruppe in implementierungen.Where(e => e.Value.Count == 1 && e.Value[0] != typeof(GEObüroMain)).GroupBy(e => e.Value[0], e => e.Key))
            {
                var registration = builder.RegisterType(gruppe.Key).As(gruppe.ToArray()).AsSelf()
                    .WithAttributeFiltering()
                    .PreserveExistingDefaults();
                SetLifetime(registration, gruppe.Key);
            }
        }

        /// <summary>
        /// The logged-on user's right for each entry of Zugriffsrechte, looked up by its name when
        /// a screen asks for it.
        /// </summary>
        private static void RegisterZugriffsrechte(ContainerBuilder builder)
        {
            foreach (Zugriffsrechte recht in Enum.GetValues(typeof(Zugriffsrechte)))
            {
                builder.Register(c => GEObüroMain.GetZugriffsRecht(recht))
                    .Keyed<IGBZugriffsrecht>(recht)
                    .ExternallyOwned();
            }
        }
    }
}
