using System;
using System.IO;
using System.Linq;
using Ralnono;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A plug-in as a caller of the library would ship one.
    /// </summary>
    public class TestPlugin : IRalnonoAssemblyInformation
    {
        public string assemblyAuthor { get { return "tests"; } }
        public Version assemblyVersion { get { return new Version(1, 0); } }
        public string assemblyName { get { return "TestPlugin"; } }
        public string assemblyDescription { get { return ""; } }
    }

    public class PlatformTests
    {
        [Fact]
        public void pluginsAreFoundInSubfolders()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "plugins", "one"));
            File.Copy(typeof(TestPlugin).Assembly.Location, Path.Combine(folder, "plugins", "one", "Plugin.dll"));
            // A file that is no assembly is skipped.
            File.WriteAllText(Path.Combine(folder, "broken.dll"), "not an assembly");

            // The library's own DLL holds only the interface, which is left out.
            File.Copy(typeof(IRalnonoAssemblyInformation).Assembly.Location, Path.Combine(folder, "Ralnono.dll"));

            var found = RalnonoHelper.getAssemblyThatImplements(typeof(IRalnonoAssemblyInformation), new[] { folder });
            Assert.Equal(new[] { "TestPlugin" }, found.Select(t => t.Name).ToArray());
        }

        [Fact]
        public void smartCardMiniDriverPolicy()
        {
            // MONO_REGISTRY_PATH points at the stand-in machine's scratch registry (stubs/run).
            Assert.False(RalnonoHelper.checkIfSmartcardMiniDriverDisabled());
            RalnonoHelper.disableSmartCardMiniDriver();
            Assert.True(RalnonoHelper.checkIfSmartcardMiniDriverDisabled());
        }
    }
}
