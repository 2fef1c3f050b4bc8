/*
 * Grants the built-in Users group write, delete and modify rights on a folder named by the
 * installer's "folder" parameter and on the files directly inside it. Install builds the three
 * allow rules once, applies them to the directory and then to each file, and passes control to the
 * base installer.
 */
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace InstallSettings
{
    /// <summary>
    /// Marks the class so installer tools run it.
    /// </summary>
    [RunInstaller(true)]
    public class Installer1 : Installer
    {
        private IContainer components;

        public Installer1()
        {
            InitializeComponent();
        }


        public override void Install(IDictionary stateSaver)
        {
            var folder = Context.Parameters["folder"];
            // The builtin Users group needs no domain, so null is passed as the domain SID.
            var securityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

            var writePermission = new FileSystemAccessRule(securityIdentifier,
                                                           FileSystemRights.Write, AccessControlType.Allow);
            var deletePermission = new FileSystemAccessRule(securityIdentifier,
                                                            FileSystemRights.Delete, AccessControlType.Allow);
            var modifyPermission = new FileSystemAccessRule(securityIdentifier,
                                                            FileSystemRights.Modify, AccessControlType.Allow);



            // A missing, empty or nonexistent folder skips all permission changes, and the install
            // still proceeds.
            if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
            {
                DirectorySecurity directorySecurity = Directory.GetAccessControl(folder);
                directorySecurity.AddAccessRule(writePermission);
                directorySecurity.AddAccessRule(deletePermission);
                directorySecurity.AddAccessRule(modifyPermission);

                Directory.SetAccessControl(folder, directorySecurity);

                // Only top-level files are listed, so subfolders and their contents are left
                // unchanged.
                var files = Directory.GetFiles(folder);

                foreach (var file in files)
                {
                    FileSecurity fileSecurity = File.GetAccessControl(file);
                    fileSecurity.AddAccessRule(writePermission);
                    fileSecurity.AddAccessRule(deletePermission);
                    fileSecurity.AddAccessRule(modifyPermission);
                    File.SetAccessControl(file, fileSecurity);
                }
            }

            // Runs after the rules are written, whether or not a folder was found.
            base.Install(stateSaver);
        }

        /// <summary>
        /// Releases the container created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
