/*
 * Feeds a sample command line to the parameter class and checks the value each option sets.
 */
using VELVORA.GEObüro;
using VELVORA.GEObüro.Contracts;
using Xunit;

namespace VELVORA.Tests.GEObueroForms
{
    /// <summary>
    /// The start parameters of the program come from its command line.
    /// </summary>
    public class GEObueroParameterTests
    {
        private class Parameter : GEObüroParameter
        {
            public Parameter() : base(null, null)
            {
            }

            /// <summary>
            /// Exposes the protected HandleCommandLineArgs. The first argument is the program name,
            /// as on a real command line.
            /// </summary>
            public void Handle(params string[] args) => HandleCommandLineArgs(args);
        }

        [Fact]
        public void TheOptionsOfTheCommandLineSetTheParameters()
        {
            var parameter = new Parameter();

            // "-TAGEBUCH" in capitals is accepted. Only the first colon separates an option's name
            // from its value, so "-pw:ge:heim" yields "ge:heim".
            parameter.Handle("GEObüro.exe", "-udl:büro.udl", "-TAGEBUCH", "-qs", "-benutzer:Anna", "-pw:ge:heim", "-ohnelizenz:A,B");

            Assert.Equal("büro.udl", parameter.UdlFile);
            Assert.Equal(StartModi.Tagebucheingabe, parameter.StartModus);
            Assert.True(parameter.Admin);
            Assert.Equal("Anna", parameter.UserName);
            Assert.Equal("ge:heim", parameter.Password);
            Assert.Equal(new[] { "A", "B" }, parameter.ModuleNichtLizensiert);
        }
    }
}
