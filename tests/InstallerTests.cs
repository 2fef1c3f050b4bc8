using System.Collections;
using System.Configuration.Install;
using System.IO;
using InstallSettings;
using Xunit;

public class InstallerTests
{
    // Mono's Installer raises no AfterInstall, so an install completes when Install returns.
    static void Install(string folder)
    {
        var installer = new Installer1();
        installer.Context = new InstallContext(null, new[] { "/folder=" + folder });
        installer.Install(new Hashtable());
    }

    [Fact]
    public void InstallOnFolderWithFilesCompletes()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "settings.xml"), "<x/>");
        Install(folder);
        Assert.True(File.Exists(Path.Combine(folder, "settings.xml")));
    }

    [Fact]
    public void InstallOnMissingFolderCompletes()
    {
        Assert.Null(Record.Exception(() => Install(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()))));
    }
}
