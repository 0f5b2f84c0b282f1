/*
 * Starts the application by running the evaluation license check first. It then takes the schema
 * tool's path and the working directory from app settings, command-line switches, environment
 * variables or fixed defaults, and passes both to the main form before running it. On a first run
 * the check writes a license file and a registry build value; on later runs it compares both
 * against the product key. ProdK keeps the loaded key for use elsewhere. The other static methods
 * open web pages or the local help file.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace VisualXsd
{
	static class VisualXsdProgram
	{
        /// <summary>
        /// Set in Main from the current directory before the working directory may be changed.
        /// </summary>
        static string StartUpDir;
        public static string MsgBoxCaption = "VisualXSD";
        /// <summary>
        /// Loaded from the license file by LicenseCheck and null until that runs.
        /// </summary>
        public static FNFrmw.FNProductKey ProdK;

        static readonly string ConfigKeyXsdPath = "xsdpath";
        static readonly string ConfigKeyWorkingDirectory = "workingdirectory";
        
		[STAThread]
		static void Main(string[] args)
		{
            String xsdPath = "";
            String workingDirectory = "";

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
            
            StartUpDir = Environment.CurrentDirectory;

            // If the user does not accept the evaluation dialog, the program exits before any form
            // is built.
            if (!LicenseCheck())
                return;

            MainForm mainForm = new MainForm();

            // A missing setting and a failed read both end up at the fallbacks further down.
            try
            {
                xsdPath = System.Configuration.ConfigurationSettings.AppSettings[ConfigKeyXsdPath];
            }
            catch
            {
                xsdPath = "";
            }
            try
            {
                workingDirectory = System.Configuration.ConfigurationSettings.AppSettings[ConfigKeyWorkingDirectory];
            }
            catch
            {
                workingDirectory = "";
            }

            // Each argument must have the form -p:value or /w:value, with a case-insensitive
            // switch letter, and be longer than three characters, so "-p:" with no value is
            // rejected. Any other argument only shows a message box and parsing goes on. A later
            // valid switch overwrites an earlier one and the settings value.
            for (int i = 0; i < args.Length; i++)
            {
                String s = args[i];
                Boolean found = false;
                
                if (s.Length > 3)
                {
                    if (s[0] == '-' || s[0] == '/')
                    {
                        if (s[2] == ':')
                        {
                            switch (char.ToLower(s[1]))
                            {
                                case 'p':
                                    xsdPath = s.Substring(3);
                                    found = true;
                                    break;
                                case 'w':
                                    workingDirectory = s.Substring(3);
                                    found = true;
                                    break;
                            }
                        }
                    }
                }
                if (!found)
                    MessageBox.Show("Invalid programargument: " + args[i], MsgBoxCaption);
            }
            // Fallback order is XSDPATH, then VSINSTALLDIR plus the SDK bin folder, then a fixed
            // install path; xsd.exe is appended to the first two. For example, VSINSTALLDIR=C:\VS
            // gives C:\VS\sdk\v2.0\bin\xsd.exe.
            if (xsdPath == null || xsdPath.Length < 1)
            {
                string vsinstalldir = Environment.GetEnvironmentVariable("XSDPATH");
                if (vsinstalldir == null)
                {
                    vsinstalldir = Environment.GetEnvironmentVariable("VSINSTALLDIR");
                    if (vsinstalldir != null)
                        vsinstalldir += "\\sdk\\v2.0\\bin";
                }
                if (vsinstalldir != null)
                    vsinstalldir += "\\xsd.exe";
                else
                    vsinstalldir = "C:\\Program Files\\Microsoft Visual Studio 8\\SDK\\v2.0\\Bin\\xsd.exe";
                xsdPath = vsinstalldir;
            }
            // Setting the process's current directory makes later relative paths resolve against
            // it. If that fails, the error is reported and the existing directory is kept.
            if (workingDirectory == null || workingDirectory.Length < 1)
                workingDirectory = Environment.CurrentDirectory;
            else
            {
                try
                {
                    Environment.CurrentDirectory = workingDirectory;
                }
                catch
                {
                    MessageBox.Show("Unable to change working directory to: " + workingDirectory, MsgBoxCaption);
                    workingDirectory = Environment.CurrentDirectory;
                }
            }
            mainForm.SetRunParameters(xsdPath, workingDirectory);
            Application.Run(mainForm);
		}

        /// <summary>
        /// Returns false only when the user closes an evaluation dialog without OK. In every other
        /// case ProdK is loaded from the license file and the method returns true.
        /// </summary>
        static Boolean LicenseCheck()
        {
            Boolean xmlcreated = false;
            DlgEvaluation dlgEval = null;
            DialogResult dlgResult;

            RegistryKey RegKey = Application.CommonAppDataRegistry;
            
            String XmlLicensePath = Application.CommonAppDataPath + "\\VisualXsdLicenseFile.xml";

            // First run: once the user accepts, a permanent evaluation key is made and serialized
            // as a License object into the common application data folder.
            if (!File.Exists(XmlLicensePath))
            {
                dlgEval = new DlgEvaluation();
                dlgEval.SetModus(DlgEvaluationModus.Firsttime);
                dlgResult = dlgEval.ShowDialog();
                if (dlgResult != DialogResult.OK)
                    return false;
                xmlcreated = true;


                FNFrmw.FNProductKey prodKey;

                // Read before the key is made, so an existing registry value is kept and not
                // overwritten below.
                String BuildNumber = (String)RegKey.GetValue("Buildno");

                prodKey = new FNFrmw.FNProductKey(XmlLicensePath);
                prodKey.MakePermanentEvaluationKey("Evaluation User", "VXSD", "Visual XSD", 31);

                License lic = new License();
                lic.CompanyName = prodKey.CompanyName;
                lic.ProductCode = prodKey.ProductCode;
                lic.ProductName = prodKey.ProductName;
                lic.LicenseKey = prodKey.Key;
                System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(License), "http://www.vendor.example");
                TextWriter writer = new StreamWriter(XmlLicensePath);
                ser.Serialize(writer, lic);
                writer.Close();
                // The file's creation time is set to the key's issue time so the later start-up
                // check can compare the two; Mono reads the creation time from the write time.
                System.IO.File.SetCreationTime(XmlLicensePath, prodKey.KeyIssuedDateTime);
                System.IO.File.SetLastWriteTime(XmlLicensePath, prodKey.KeyIssuedDateTime);
                long bTk;

                // The issue time's ticks are stored only when no value exists yet. If the license
                // file is recreated while an older value stays, the new key's issue time no longer
                // matches, and the next start sees that at the check further down.
                if (BuildNumber == null)
                {
                    bTk = prodKey.KeyIssuedDateTime.Ticks;
                    RegKey.SetValue("Buildno", bTk.ToString());
                }
                
            }

            ProdK = new FNFrmw.FNProductKey(XmlLicensePath);
            // Runs only for evaluation keys, and is skipped on the run that just created the file.
            // Any of the three checks can switch the dialog to expired mode, and the last two also
            // invalidate the key. The dialog is shown on every evaluation start, expired or not.
            if (ProdK.IsEvalKey && !xmlcreated)
            {
                dlgEval = new DlgEvaluation();
                String BuildNumber = (String)RegKey.GetValue("Buildno");
                long BuildTicks;
                if (BuildNumber != null)
                    BuildTicks = Int64.Parse(BuildNumber);
                else
                    BuildTicks = 0;



                // For example, a missing Buildno value gives 0 and counts as expired, as do ticks
                // saved from a different key's issue time.
                if (BuildTicks == 0 || new DateTime(BuildTicks) != ProdK.KeyIssuedDateTime)
                {
                    dlgEval.SetModus(DlgEvaluationModus.ExpieredEvaluation);
                }

                // Check if License file is expired
                //
                if (ProdK.ValidUntilDateTime <= DateTime.Now)
                {
                    dlgEval.SetModus(DlgEvaluationModus.ExpieredEvaluation);
                    ProdK.SetKeyInvalid();
                }

                // Check If the File Create Time Has Been Changed
                //
                if (System.IO.File.GetCreationTime(XmlLicensePath) != ProdK.KeyIssuedDateTime)
                {
                    dlgEval.SetModus(DlgEvaluationModus.ExpieredEvaluation);
                    ProdK.SetKeyInvalid();
                }

                // Even an expired dialog lets startup continue if it returns OK; what the
                // invalidated key then allows is left to code that reads ProdK.
                dlgResult = dlgEval.ShowDialog();
                if (dlgResult != DialogResult.OK)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Each of these starts the given address through the shell's default handler.
        /// </summary>
        public static void StartASPPage()
        {
            System.Diagnostics.Process.Start("http://www.asp-shareware.com/");
        }
        public static void StartGarvaTraVisualXsdPage()
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/VisualXSDforNet/VisualXSDforNET/tabid/132/Default.aspx");
        }
        public static void StartGarvaTraVisualXsdPageBuyPage()
        {
            System.Diagnostics.Process.Start("http://www.vendor.example/VisualXSDforNet/VisualXSDpurchase/tabid/135/Default.aspx");
        }
        public static void StartDoumentationPage()
        {
            // The help file is expected in a Documentation folder next to the executable. If
            // starting it throws, the path and error are shown instead of being passed up.
            String path = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
            path = path + @"\Documentation\Documentation.htm";
            try
            {
                System.Diagnostics.Process.Start(path);
            }
            catch (Exception ex)
            {	
	            MessageBox.Show("Help file not found on: " + path + ".\r\n\r\nPlease reinnstall VisualXSD\r\n\r\nError:" + ex.Message, MsgBoxCaption);
            }
        }
	}
}
