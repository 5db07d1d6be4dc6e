using System.ComponentModel;
using System.Configuration.Install;
using System.Security;
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Security.Policy;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// SMS Installation for setting the addin while installing the app to grant permissions.
    /// </summary>
    [RunInstaller(true)]
    public class SMSInstaller : Installer
    {
        /// <summary>
        /// Required Designer Field
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// SMSInstaller Invokation
        /// </summary>
        public SMSInstaller()
        {
            InitializeComponent();
            // Runs whenever the installer class is created, so stored sender and data files are
            // removed before install.
            removeFolder();
        }


        /// <summary>
        /// Override of Install for securing the installation of addin.
        /// Set stateSaver save the state
        /// </summary>
        /// <param name="stateSaver"></param>
        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            try
            {
                PolicyLevel machinePolicy = null;

                IEnumerator levelenum = SecurityManager.PolicyHierarchy();
                while (levelenum.MoveNext())
                {
                    PolicyLevel pl = (PolicyLevel)levelenum.Current;

                    if (pl.Label == "Machine")
                    {
                        machinePolicy = pl;
                        break;
                    }
                }

                if (machinePolicy == null)
                {
                    throw new ApplicationException("Could not find Machine Policy level. Code Access Security is not configured for this application.");
                }
                System.Security.PermissionSet permSet = new NamedPermissionSet("FullTrust");
                // Mono's installutil gives the installer no Context; the assembly it installs is this one.
                string path = Context != null ? Context.Parameters["assemblypath"] : GetType().Assembly.Location;
                // Cuts the file name off the assembly path, leaving its folder.
                string group = path.Substring(0, path.LastIndexOf(Path.DirectorySeparatorChar));
                if (!group.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    group += Path.DirectorySeparatorChar;
                }

                // The trailing "*" makes the URL condition match every file in the install folder
                // and below it.
                group += "*";

                System.Security.Policy.IMembershipCondition membershipCondition = new UrlMembershipCondition(group);
                System.Security.Policy.PolicyStatement policyStatement = new PolicyStatement(permSet);
                // A union code group grants the FullTrust set to any assembly matching the folder
                // condition.
                System.Security.Policy.CodeGroup objcodeGroup = new UnionCodeGroup(membershipCondition, policyStatement);

                objcodeGroup.Description = "VSTO Permissions for Jalretix AS Plugins";
                objcodeGroup.Name = "Jalretix AS";

                machinePolicy.RootCodeGroup.AddChild(objcodeGroup);

                // Without saving, the new group lives only in memory and is lost when setup ends.
                SecurityManager.SavePolicy();
            }
            catch (Exception ex)
            {
                // Errors are shown but not rethrown, so setup goes on even if the policy was not
                // changed.
                MessageBox.Show("Ex1:" + ex.ToString(), "Installer error");
            }
        }
        /// <summary>
        /// Remove the Folder if exists from inital installation.
        /// </summary>
        public void removeFolder()
        {
            string Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SMSExcel";
            if (Directory.Exists(Path))
            {
                Directory.Delete(Path, true);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
           
        }
        #endregion

    }
}
