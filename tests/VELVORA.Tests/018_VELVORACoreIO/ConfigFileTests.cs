/*
 * Tests the XML file that maps one path to another. Entries are added, replaced and looked up
 * without regard to case, and incomplete entries or broken files are skipped instead of failing.
 * Each instance uses its own folder, which Dispose removes if a test created it.
 */
using System;
using System.IO;
using VELVORA.Core.IO;
using Xunit;

namespace VELVORA.Tests.CoreIO
{
    public class ConfigFileTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "velvora018-" + Guid.NewGuid());

        public void Dispose()
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void AddOrUpdatePathMapping_WritesFileAndReplacesKeyIgnoringCase()
        {
            // The "sub" folder does not exist yet, so the first call must create the missing
            // folders.
            string file = Path.Combine(folder, "sub", "paths.xml");
            ConfigFile.AddOrUpdatePathMapping(file, @"P:\Daten", @"\\server\daten");
            // This key differs from the first only in case, so it replaces that entry instead of
            // adding a second one.
            ConfigFile.AddOrUpdatePathMapping(file, @"p:\daten", @"Q:\Daten");

            Assert.Equal(@"Q:\Daten", ConfigFile.GetTargetPath(file, @"P:\DATEN"));
            Assert.Single(ConfigFile.ReadPathMappings(file));
            // A key with no mapping gives null.
            Assert.Null(ConfigFile.GetTargetPath(file, @"R:\"));
        }

        [Theory]
        [InlineData("<PathMappings><Path key=\"a\" value=\"\"/><Path value=\"b\"/><Path key=\"c\" value=\"d\"/></PathMappings>", 1)]
        [InlineData("not xml", 0)]
        public void ReadPathMappings_SkipsIncompleteEntriesAndBrokenFiles(string content, int count)
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "paths.xml");
            File.WriteAllText(file, content);

            Assert.Equal(count, ConfigFile.ReadPathMappings(file).Count);
        }
    }
}
