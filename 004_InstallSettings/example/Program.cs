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
            // As InstallUtil: each /key=value without its leading / or -, the value as it was typed
            // (Mono's InstallContext keeps the slash in the key and lower-cases both).
            installer.Context = new InstallContext();
            foreach (string arg in args)
            {
                string[] pair = arg.TrimStart('/', '-').Split(new[] { '=' }, 2);
                installer.Context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "";
            }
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
