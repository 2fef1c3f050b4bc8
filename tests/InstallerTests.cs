using System;
using System.IO;
using System.Reflection;
using Xunit;

public class InstallerTests
{
    // The example program does the host's part, as its README command runs it; Mono's Installer
    // raises no AfterInstall, so the example says that the install completed when Install returns.
    static string Install(string folder, int exitCode)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        var main = Assembly.Load("InstallExample").EntryPoint;
        Assert.Equal(exitCode, main.Invoke(null, new object[] { new[] { "/folder=" + folder } }));
        return output.ToString();
    }

    // Mono on Linux applies no Windows access rules: the folder reaches GetAccessControl, which throws.
    [Fact]
    public void InstallOnFolderWithFilesReachesTheAccessRules()
    {
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "Settings");
        Directory.CreateDirectory(folder);
        File.WriteAllText(Path.Combine(folder, "settings.xml"), "<x/>");
        string output = Install(folder, 1);
        Assert.Contains("PlatformNotSupportedException", output);
        Assert.Contains("GetAccessControl", output);
    }

    [Fact]
    public void InstallOnMissingFolderCompletes()
    {
        Assert.Contains("The install completed.", Install(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), 0));
    }
}
