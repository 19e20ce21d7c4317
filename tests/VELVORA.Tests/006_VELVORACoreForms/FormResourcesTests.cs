using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Xunit;

namespace VELVORA.Tests.Forms
{
    /// <summary>
    /// Every form and control whose designer code reads its layout and texts through a
    /// ComponentResourceManager opens: InitializeComponent finds each entry that it reads, of the
    /// type that it casts it to.
    /// </summary>
    public class FormResourcesTests
    {
        // the assemblies whose forms are opened; the program's forms join with one line here
        // (typeof(<a program form>).Assembly) once the test project references the program
        private static readonly Assembly[] Assemblies =
        {
            typeof(VELVORA.Core.Forms.VELVORAForm).Assembly,
        };

        // forms whose constructors take arguments, opened with plain ones
        private static readonly Dictionary<Type, Func<object>> WithArguments = new Dictionary<Type, Func<object>>
        {
            [typeof(VELVORA.Core.Forms.XtraControlBox<>)] = () => new VELVORA.Core.Forms.XtraControlBox<string>("Text", new VELVORA.Core.Forms.TextEditProvider(), false),
        };

        // forms whose constructors need the database: they are not opened here
        private static readonly HashSet<string> NeedDatabase = new HashSet<string>
        {
        };

        [Fact]
        public void EveryFormThatReadsResourcesOpens()
        {
            var forms = Assemblies.SelectMany(a => a.GetTypes()).Where(ReadsResources).ToList();
            var failures = new List<string>();
            foreach (var type in forms.Where(t => !NeedDatabase.Contains(t.FullName)))
            {
                Func<object> open = WithArguments.TryGetValue(type, out var withArguments) ? withArguments
                    : type.IsGenericTypeDefinition || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null
                    : () => Activator.CreateInstance(type, nonPublic: true);
                if (open == null)
                {
                    failures.Add(type.FullName + ": no constructor without parameters; open it with arguments or name it among the forms that need the database");
                    continue;
                }
                try
                {
                    (open() as IDisposable)?.Dispose();
                }
                catch (Exception e)
                {
                    failures.Add(type.FullName + ": " + ((e as TargetInvocationException)?.InnerException ?? e));
                }
            }

            Assert.NotEmpty(forms);
            Assert.Empty(failures);
        }

        /// <summary>Whether the type's own InitializeComponent creates a ComponentResourceManager.</summary>
        private static bool ReadsResources(Type type)
        {
            if (type.IsAbstract)
                return false;
            var init = type.GetMethod("InitializeComponent", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            var il = init?.GetMethodBody()?.GetILAsByteArray();
            if (il == null)
                return false;
            for (var i = 0; i + 4 < il.Length; i++)
            {
                if (il[i] != 0x73) // newobj
                    continue;
                try
                {
                    if (type.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1))?.DeclaringType == typeof(ComponentResourceManager))
                        return true;
                }
                catch (ArgumentException)
                {
                    // the byte was an operand, not the opcode
                }
            }
            return false;
        }
    }
}
