using System.IO;
using LanraVel;
using Xunit;

namespace Client.Tests.LanraVel
{
    public class PathTests
    {
        [Fact]
        public void AppDirIsTheParentOfTheLibraryFolder()
        {
            PathHelper paths = new PathHelper();

            // CodeBase, not Location: the test runner may run a shadow copy.
            string binDir = Path.GetDirectoryName(new System.Uri(typeof(PathHelper).Assembly.CodeBase).LocalPath);
            Assert.Equal(Directory.GetParent(binDir).FullName, paths.AppDir);
            Assert.Equal(Path.Combine(paths.AppDir, "temp\\"), paths.TempDir);
        }

        [Fact]
        public void SettingAppDirMovesEveryFolder()
        {
            IPathHelper paths = new PathHelper();
            paths.AppDir = "/opt/em";

            Assert.Equal(Path.Combine("/opt/em", "data\\"), paths.DataDir);
            Assert.Equal(Path.Combine("/opt/em", "temp\\"), paths.TempDir);
        }
    }
}
