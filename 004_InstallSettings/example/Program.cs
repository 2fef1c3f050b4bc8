// Example host: does what InstallUtil does for the custom action, and no more.
using System;
using System.Collections;
using System.Configuration.Install;

namespace InstallSettings
{
    static class Program
    {
        static int Main(string[] args)
        {
            var installer = new Installer1();
            installer.Context = new InstallContext(null, args);
            try
            {
                installer.Install(new Hashtable());
                Console.WriteLine("The install completed.");
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return 1;
            }
        }
    }
}
