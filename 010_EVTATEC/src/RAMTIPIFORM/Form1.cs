/*
 * Runs a Windows Forms tool that either shows the agency and machine credentials for editing (mode
 * 0), or, when started with a mode above zero, checks those credentials and carries out one task
 * against the RALNEVO web services before closing. The constructor parses the command line.
 * Form1_Load loads credentials from the registry or station.ini and from windent.ini. The first
 * Activated or Shown event then calls StartRALNEVO, which renews credentials when needed and
 * dispatches on iMode. Each exchange method builds a WCF client, checks the XML reply's info_err
 * element, moves zipped or XML payloads through local files and writes a results file for the
 * calling program. Passwords stay in plain text in memory and are written to storage only through
 * Encrypt, then read back through Decrypt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using Org.Mentalis.Files;
using System.Net;
using Microsoft.Win32;
using System.Security.Cryptography;
using System.Text;
using System.Resources;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Xml.Schema;

using System.ServiceModel;

using EVTATEC.ServObtnFichValidB2B;

using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;
using System.Net.Sockets;

using System.Net.Security;
using EVTATEC;

namespace RAMTIPIFORM
{
	/// <summary>
	/// One form holds both the interactive credential screen and the whole command-line workflow,
	/// so every exchange method reads and updates the same instance fields set up by the
	/// constructor and Form1_Load.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
    { 
		/// <summary>
		/// Caption used by every message box the form shows, including errors raised through
		/// DisplayError.
		/// </summary>
		static string        RALNEVOTitle = "RALNEVO-SYRA";
        /// <summary>
        /// Agency user id sent as the user name to the machine-id services; the agency number is
        /// taken from it by dropping its first three characters whenever no number came on the
        /// command line.
        /// </summary>
        string		IdAgencyUtil = string.Empty;
		string		PwdAgency = string.Empty;
		/// <summary>
		/// Agency number from the third command-line argument; Generate_MachineId and
		/// Activate_MachineId fill it from IdAgencyUtil when it is still empty.
		/// </summary>
		string		strIdAgency = string.Empty;
		string		IdMachine = string.Empty;
		string		PwdMachine = string.Empty;
		/// <summary>
		/// Machine password that was in use before the most recent successful activation;
		/// Activate_MachineId shifts PwdMachine into it.
		/// </summary>
		string		OldPwdMachine = string.Empty;
		string		IdDeveloper = string.Empty;
		string		strMode = string.Empty;
		/// <summary>
		/// Path of the input data file from the fourth argument; it is the file sent in modes 1 and
		/// 5 and the XML that button2 validates.
		/// </summary>
		string		strDPFile = string.Empty;
		string		strFCFile = string.Empty;
		/// <summary>
		/// Batch number from the sixth argument; it names the zip built for mode 1, so an empty
		/// value stops CreateOneZipFile and nothing is sent.
		/// </summary>
		string		strRAMBatchNO = string.Empty;
        /// <summary>
        /// Second argument; the value "ROBIN" in mode 0 makes Form1_Load show the password fields
        /// in clear.
        /// </summary>
        string      strExtraFlag = string.Empty;
        /// <summary>
        /// Read only from the registry branch of RetrieveRALNEVORegistryInfo; unless it holds "1",
        /// ToDebug writes nothing.
        /// </summary>
        string      strDebugMode = string.Empty;
        string      strDebug = string.Empty;
		/// <summary>
		/// Numeric mode from the first argument: 0 keeps the form open for editing, 1 to 7 each
		/// pick one task in StartRALNEVO, and any value above zero closes the form afterwards.
		/// </summary>
		int			iMode = 0;
        /// <summary>
        /// Selects what StoreRALNEVORegistryInfo writes in its registry branch; only enForMachine
        /// and enForBoth write anything there.
        /// </summary>
        enum RegUpdate { enForAgency = 0, enForMachine = 1, enForBoth = 2 }

        /// <summary>
        /// Key shared by Encrypt and Decrypt; anything stored with one pair of key and IV can only
        /// be read back with the same pair.
        /// </summary>
        static byte[] key = new byte[32];

        /// <summary>
        /// IV used with the key above; its 16 bytes match the 128-bit block size that
        /// RijndaelManaged uses by default.
        /// </summary>
        static byte[] iv = new byte[16];


        /// <summary>
        /// Looks up the localized prompts (GotoReg, RegExpired, NeedToReg and others) that
        /// StartRALNEVO shows.
        /// </summary>
        System.Resources.ResourceManager m_ResourceManager = null;

        /// <summary>
        /// Paths of the log, results and error files; the constructor places all three in the
        /// startup folder.
        /// </summary>
        string      strRALNEVOLog = string.Empty;
        string      strRALNEVORes = string.Empty;
        string      strRALNEVOErr = string.Empty;
        /// <summary>
        /// Registration site address, read from windent.ini or given a fixed default in
        /// RetrieveRALNEVOIniInfo.
        /// </summary>
        string      strRALNEVOWebsite = string.Empty;
        /// <summary>
        /// Base address that every service method prefixes to its own relative path; windent.ini
        /// can replace it.
        /// </summary>
        string      strRALNEVOServices = "https://www4.prod.ralnevo.gouv.qc.ca/TIP/OP/";
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Static, so StartRALNEVO runs only once per process, even though both Activated and Shown
        /// call the same handler.
        /// </summary>
        static bool init_once = true; 
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Button GenerateMachineId;
        private Button RegisterforRALNEVO;
        private Button RALNEVOWebsite;
        private GroupBox groupBox1;
        private Button EditAgency;
        private Button EditMachineId;
        private TextBox txtAgencyId;
        private TextBox txtAgencyIdUtil;
        private TextBox txtAgencyIdPwd;
        private TextBox txtMachineId;
        private TextBox txtMachineIdOldPwd;
        private TextBox txtMachineIdPwd;
        private GroupBox groupBox2;
        /// <summary>
        /// DateTime.MinValue marks a machine id that was never dated; StoreRALNEVORegistryInfo then
        /// skips writing MachineDate, and StartRALNEVO treats it as expired.
        /// </summary>
        DateTime dtIdMachineDate = DateTime.MinValue;
        private Button ActivateMachineId;
        private Label AgencyExpirary;
        private Label MachineExpirary;
        DateTime dtIdAgencyDate = DateTime.MinValue;
        private Button button1;
        private Button button2;
        /// <summary>
        /// Asks for the statement of accounts in format "01", the same call StartRALNEVO makes for
        /// mode 3.
        /// </summary>
        private void Statement_of_Account(object sender, EventArgs e)
        {
            Request_StatementOfAccounts("01");
        }
        /// <summary>
        /// Asks for the error batch in format "01", the same call StartRALNEVO makes for mode 2.
        /// </summary>
        private void Request_Errors(object sender, EventArgs e)
        {
            Request_Errors("01");
        }
        /// <summary>
        /// Activates the current machine id and, only when both service steps succeed, stamps today
        /// as the machine date and saves the rotated passwords.
        /// </summary>
        private void Activate_MachineId(object sender, EventArgs e)
        {
            UseWaitCursor = true ;
            if ( Activate_MachineId() )
            {
                dtIdMachineDate = DateTime.Now ;
                MachineExpirary.Text = dtIdMachineDate.ToLongDateString();
                StoreRALNEVORegistryInfo(RegUpdate.enForMachine);
            }
            UseWaitCursor = false;
        }
        /// <summary>
        /// Generation is followed at once by activation; the date and the new credentials are saved
        /// only when both steps return true.
        /// </summary>
        private void Generate_MachineId(object sender, EventArgs e)
        {
            UseWaitCursor = true;
            if( Generate_MachineId() )
            {
                if( Activate_MachineId() )
                {
                    dtIdMachineDate = DateTime.Now;
                    MachineExpirary.Text = dtIdMachineDate.ToLongDateString();
                    StoreRALNEVORegistryInfo(RegUpdate.enForMachine);
                }
            }
            UseWaitCursor = false;
        }
        private void RALNEVO_Website(object sender, EventArgs e)
        {
            RALNEVOExtraNetSite();
        }
        /// <summary>
        /// Opens the registration site, then the agency dialog; only when the dialog is confirmed
        /// does today become the agency date and get written to windent.ini.
        /// </summary>
        private void Register_for_RALNEVO(object sender, EventArgs e)
        {
            AutoRegSite();
            if (Edit_Agency())
            {
                dtIdAgencyDate = DateTime.Now ;
                AgencyExpirary.Text = dtIdAgencyDate.ToLongDateString();
                StoreRALNEVOIniInfo();
            }
        }
        /// <summary>
        /// Sends a line to the log file only when the registry value DebugMode is "1"; the INI
        /// branch never sets that value, so in that setup nothing is logged.
        /// </summary>
        void ToDebug(string strString)
        {
            if (strDebugMode != null && strDebugMode  == "1" )  
                ToRALNEVOLogFile(strString) ; 
        }
		/// <summary>
		/// Appends one line to the log, prefixed with the short date and unpadded hour, minute and
		/// second, so 9 h 5 min 3 s is written as "9:5:3".
		/// </summary>
		void ToRALNEVOLogFile(string strString)
		{
            StreamWriter sw = File.AppendText(strRALNEVOLog);
			sw.Write("{0} {1}:{2}:{3} :" ,DateTime.Now.ToShortDateString(),DateTime.Now.Hour,DateTime.Now.Minute ,DateTime.Now.Second);    
			sw.WriteLine (strString);     
			sw.Flush();
			sw.Close();
		}
		/// <summary>
		/// Writes one line to the results file as "mode,text": with iMode 2 and text "a.txt" the
		/// line is "2,a.txt", while the text "ERROR" always gets the prefix "0". Without
		/// bAppendText the file is recreated, so each call without it erases what earlier calls
		/// wrote.
		/// </summary>
		void ToRALNEVOResultsFile(string strString,bool bAppendText = false)
		{
            StreamWriter sw = null;
            if (!bAppendText)
                sw = File.CreateText(strRALNEVORes) ;
            else
                sw = File.AppendText(strRALNEVORes);
			if(strString == "ERROR")
				sw.Write("{0}," ,"0");   
            else
				sw.Write("{0}," ,iMode.ToString());   
			sw.WriteLine (strString);     
			sw.Flush();
			sw.Close();
		}


		/// <summary>
		/// Writes the text in UTF-16 (Encoding.Unicode), replacing any existing file of that name.
		/// </summary>
		void ToSYRAResultsFile(string strString, string FileName)
		{
            System.IO.File.WriteAllText(FileName, strString, Encoding.Unicode);
 		}
		/// <summary>
		/// Recreates the error file on each call, so it holds only the latest message under a
		/// timestamp line; bare "\n" line ends become "\r\n".
		/// </summary>
		void ToRALNEVOErrorFile(string strString)
		{
			StreamWriter sw = File.CreateText(strRALNEVOErr) ;
			sw.Write("{0} {1}:{2}:{3}\r\n" ,DateTime.Now.ToShortDateString(),DateTime.Now.Hour,DateTime.Now.Minute ,DateTime.Now.Second);    
			sw.WriteLine (strString.Replace("\n" ,"\r\n"));     
			sw.Flush();
			sw.Close();
		}
		/// <summary>
		/// Reads up to six positional arguments and sets defaults for credentials that Form1_Load
		/// will replace from storage; an existing results file is deleted at the end so the caller
		/// never reads output from an earlier run.
		/// </summary>
		public Form1(string[] args)
		{
            InitializeComponent();

            IdDeveloper = "00000";
            IdAgencyUtil = "AGP00000";
            PwdAgency = "<agency-password>";
            IdMachine = "";
            PwdMachine = "";
            OldPwdMachine = "";
            dtIdMachineDate = DateTime.MinValue;
            dtIdAgencyDate = DateTime.MinValue;

            // All three files sit in the startup folder, independent of the current directory.
            strRALNEVOLog = Application.StartupPath + "\\RAMQlog.txt";
			strRALNEVORes = Application.StartupPath + "\\RAMQSYRA.txt";
            strRALNEVOErr = Application.StartupPath + "\\SYRAError.txt";

            // The base name must match the embedded resource name, otherwise GetString fails when
            // StartRALNEVO first needs a prompt.
            m_ResourceManager = new ResourceManager("EVTATEC.ralnevo", Assembly.GetExecutingAssembly());
            // The |= adds TLS 1.1 and 1.2 to the protocols already enabled instead of replacing
            // them.
            System.Net.ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
			// Arguments are positional; a missing one simply leaves its field empty, so a call
			// with only "0" opens the editor.
			for(int i = 0; i < args.Length; i++)
			{
				if(i == 0)
				{
					strMode = args[i]; 
					// int.Parse throws on a non-numeric first argument, and nothing in the
					// constructor catches it.
					iMode = int.Parse(strMode) ;
				}
                else if (i == 1)
                {
                    strExtraFlag = args[i];
                }
                else if (i == 2)
				{
					strIdAgency = args[i];
				}
				else if(i == 3)
				{
					strDPFile = args[i];
				}
				else if(i == 4)
				{
					strFCFile = args[i];
				}
				else if(i == 5)
				{
					strRAMBatchNO = args[i];
				}
			}
			//for "Request for Errors" and "Request for statement of accounts" if record already exist we'll delete it first

			if(File.Exists(strRALNEVORes) == true)
				File.Delete(strRALNEVORes);    
		}

		/// <summary>
		/// Disposes the designer container together with the base form; the WCF clients created
		/// elsewhere are not tracked here.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.txtAgencyId = new System.Windows.Forms.TextBox();
            this.txtAgencyIdUtil = new System.Windows.Forms.TextBox();
            this.txtAgencyIdPwd = new System.Windows.Forms.TextBox();
            this.txtMachineId = new System.Windows.Forms.TextBox();
            this.txtMachineIdOldPwd = new System.Windows.Forms.TextBox();
            this.txtMachineIdPwd = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.GenerateMachineId = new System.Windows.Forms.Button();
            this.ActivateMachineId = new System.Windows.Forms.Button();
            this.RegisterforRALNEVO = new System.Windows.Forms.Button();
            this.RALNEVOWebsite = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.AgencyExpirary = new System.Windows.Forms.Label();
            this.EditAgency = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.MachineExpirary = new System.Windows.Forms.Label();
            this.EditMachineId = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtAgencyId
            // 
            resources.ApplyResources(this.txtAgencyId, "txtAgencyId");
            this.txtAgencyId.Name = "txtAgencyId";
            this.txtAgencyId.ReadOnly = true;
            // 
            // txtAgencyIdUtil
            // 
            resources.ApplyResources(this.txtAgencyIdUtil, "txtAgencyIdUtil");
            this.txtAgencyIdUtil.Name = "txtAgencyIdUtil";
            this.txtAgencyIdUtil.ReadOnly = true;
            // 
            // txtAgencyIdPwd
            // 
            resources.ApplyResources(this.txtAgencyIdPwd, "txtAgencyIdPwd");
            this.txtAgencyIdPwd.Name = "txtAgencyIdPwd";
            this.txtAgencyIdPwd.ReadOnly = true;
            // 
            // txtMachineId
            // 
            resources.ApplyResources(this.txtMachineId, "txtMachineId");
            this.txtMachineId.Name = "txtMachineId";
            this.txtMachineId.ReadOnly = true;
            // 
            // txtMachineIdOldPwd
            // 
            resources.ApplyResources(this.txtMachineIdOldPwd, "txtMachineIdOldPwd");
            this.txtMachineIdOldPwd.Name = "txtMachineIdOldPwd";
            this.txtMachineIdOldPwd.ReadOnly = true;
            // 
            // txtMachineIdPwd
            // 
            resources.ApplyResources(this.txtMachineIdPwd, "txtMachineIdPwd");
            this.txtMachineIdPwd.Name = "txtMachineIdPwd";
            this.txtMachineIdPwd.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // GenerateMachineId
            // 
            resources.ApplyResources(this.GenerateMachineId, "GenerateMachineId");
            this.GenerateMachineId.Name = "GenerateMachineId";
            this.GenerateMachineId.Click += new System.EventHandler(this.Generate_MachineId);
            // 
            // ActivateMachineId
            // 
            resources.ApplyResources(this.ActivateMachineId, "ActivateMachineId");
            this.ActivateMachineId.Name = "ActivateMachineId";
            this.ActivateMachineId.Click += new System.EventHandler(this.Activate_MachineId);
            // 
            // RegisterforRALNEVO
            // 
            resources.ApplyResources(this.RegisterforRALNEVO, "RegisterforRALNEVO");
            this.RegisterforRALNEVO.Name = "RegisterforRALNEVO";
            this.RegisterforRALNEVO.Click += new System.EventHandler(this.Register_for_RALNEVO);
            // 
            // RALNEVOWebsite
            // 
            resources.ApplyResources(this.RALNEVOWebsite, "RALNEVOWebsite");
            this.RALNEVOWebsite.Name = "RALNEVOWebsite";
            this.RALNEVOWebsite.Click += new System.EventHandler(this.RALNEVO_Website);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.AgencyExpirary);
            this.groupBox1.Controls.Add(this.EditAgency);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // AgencyExpirary
            // 
            this.AgencyExpirary.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.AgencyExpirary, "AgencyExpirary");
            this.AgencyExpirary.Name = "AgencyExpirary";
            // 
            // EditAgency
            // 
            resources.ApplyResources(this.EditAgency, "EditAgency");
            this.EditAgency.Name = "EditAgency";
            this.EditAgency.Click += new System.EventHandler(this.Edit_Agency);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.MachineExpirary);
            this.groupBox2.Controls.Add(this.EditMachineId);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // MachineExpirary
            // 
            this.MachineExpirary.BackColor = System.Drawing.Color.Transparent;
            this.MachineExpirary.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.MachineExpirary, "MachineExpirary");
            this.MachineExpirary.Name = "MachineExpirary";
            // 
            // EditMachineId
            // 
            resources.ApplyResources(this.EditMachineId, "EditMachineId");
            this.EditMachineId.Name = "EditMachineId";
            this.EditMachineId.Click += new System.EventHandler(this.Edit_MachineId);
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // Form1
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.RALNEVOWebsite);
            this.Controls.Add(this.RegisterforRALNEVO);
            this.Controls.Add(this.ActivateMachineId);
            this.Controls.Add(this.GenerateMachineId);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtMachineIdPwd);
            this.Controls.Add(this.txtMachineIdOldPwd);
            this.Controls.Add(this.txtMachineId);
            this.Controls.Add(this.txtAgencyIdPwd);
            this.Controls.Add(this.txtAgencyIdUtil);
            this.Controls.Add(this.txtAgencyId);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupBox1);
            this.Name = "Form1";
            this.Activated += new System.EventHandler(this.Form1_Activated);
            // Shown too: a display without a window manager never activates the form.
            this.Shown += new System.EventHandler(this.Form1_Activated);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion;

		/// <summary>
		/// Chooses the UI culture before the form is built, so that resource lookups and designer
		/// resources use French when windent.ini asks for it.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// windent.ini is found through DBDirectory in station.ini, the same two-step lookup
			// that RetrieveRALNEVOIniInfo and StoreRALNEVOIniInfo repeat.
			string strStationIni = Application.StartupPath + "\\station.ini";
			IniReader ConfigFile = new IniReader(strStationIni);
			ConfigFile.Section =	"STATIONINFO";
			string strDBDirectory = ConfigFile.ReadString("DBDirectory");
			string strOdontLoginIni = strDBDirectory + "\\windent.ini";

			IniReader LoginIni = new IniReader(strOdontLoginIni) ;
			LoginIni.Section =	"System";
			string strLang = LoginIni.ReadString("Language");
			// Only "fr-ca" and "fr-CA" change the culture; any other value leaves the system
			// default in place.
			if(strLang != null)
			{
				if(strLang == "fr-ca" || strLang == "fr-CA")
				{
					System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(strLang ,false) ;
					System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(strLang ,false);
				}
			}
			// Mono's web service client can wait forever for a reply that it hands to the UI
			// thread's synchronization context; nothing here needs that context.
			WindowsFormsSynchronizationContext.AutoInstall = false;
			// The parsed mode travels into the form through its constructor; Application.Run
			// returns once StartRALNEVO calls Close or the user closes the window.
			Application.Run (new Form1(args));
		}
        /// <summary>
        /// Opens the RALNEVO site for mode 4; it shares the address used for registration.
        /// </summary>
        private void RALNEVOExtraNetSite()
        {
            OpenOnDesktop(strRALNEVOWebsite);
        }
        /// <summary>
        /// Opens the registration site; StartRALNEVO and the Register button call it before showing
        /// the agency dialog.
        /// </summary>
        private void AutoRegSite()
        {
            OpenOnDesktop(strRALNEVOWebsite);
        }
        /// <summary>
        /// Opens an address or a file in the desktop's program for it (xdg-open).
        /// </summary>
        static Process OpenOnDesktop(string target)
        {
            // The target is wrapped in quotes so an address or path with spaces reaches xdg-open
            // as one argument; the process is started directly, with shell execution switched off.
            return System.Diagnostics.Process.Start(new ProcessStartInfo("xdg-open", "\"" + target + "\"") { UseShellExecute = false });
        }
		/// <summary>
		/// Loads the agency user id, password and date and the two web addresses from the [System]
		/// section of windent.ini; any exception is shown and the remaining fields keep their
		/// earlier values.
		/// </summary>
		void RetrieveRALNEVOIniInfo()
		{
			try
			{
				string strStationIni = Application.StartupPath + "\\station.ini";
				IniReader ConfigFile = new IniReader(strStationIni);
				ConfigFile.Section =	"STATIONINFO";
				string strDBDirectory = ConfigFile.ReadString("DBDirectory");
				string strOdontLoginIni = strDBDirectory + "\\windent.ini";

				IniReader LoginIni = new IniReader(strOdontLoginIni) ;
				LoginIni.Section =	"System";

				IdAgencyUtil = LoginIni.ReadString("AgencyUtil");
				string strPwdAgency = LoginIni.ReadString("AgencyPwd");

				// An empty stored password leaves PwdAgency untouched, so the constructor's
				// default stays in effect.
				if(strPwdAgency.Length > 0)
				{
					PwdAgency = Decrypt(strPwdAgency);
				}
				
				string temp = LoginIni.ReadString("AgencyDate");
				// The date is stored as yyyyMMdd, so only an eight-character value is parsed:
				// characters 0 to 3 give the year, 4 and 5 the month, 6 and 7 the day.
				if(temp != null && temp.Length == 8)
				{
					int year = System.Convert.ToInt32(temp.Substring(0, 4));
					int month = System.Convert.ToInt32(temp.Substring(4, 2));
					int day = System.Convert.ToInt32(temp.Substring(6, 2));
					dtIdAgencyDate = new System.DateTime(year, month, day);
				}
                strRALNEVOWebsite = LoginIni.ReadString("RALNEVOWebsite");
                // An empty setting falls back to a fixed registration address.
                if (strRALNEVOWebsite.Length == 0)
                     strRALNEVOWebsite = "https://www4.prod.ralnevo.gouv.qc.ca/ags/yr/yrm_gestauthn/yrm1_authn_iut/fr/authn.aspx";
                // The base address of the web services; the production one unless set.
                if (LoginIni.ReadString("RALNEVOServices").Length > 0)
                     strRALNEVOServices = LoginIni.ReadString("RALNEVOServices");
			}
			catch(Exception Err)
			{
				DisplayError(Err);
			}
		}

        /// <summary>
        /// Reads the machine id, both machine passwords and the machine date from station.ini when
        /// [RAMQINFO] UseINI is "1", and otherwise from a registry key under HKLM\SOFTWARE,
        /// creating the missing keys along the way.
        /// </summary>
        void RetrieveRALNEVORegistryInfo()
        {
            string strStationIni = Application.StartupPath + "\\station.ini";
            IniReader ConfigFile = new IniReader(strStationIni);
            ConfigFile.Section = "RAMQINFO";
            string strUseINI = ConfigFile.ReadString("UseINI");
            // The INI branch reads only machine values and leaves strDebugMode empty, which turns
            // off debug logging.
            if (strUseINI == "1")
            {
                string strMachineId = ConfigFile.ReadString("MachineId");
                if (strMachineId.Length > 0)
                {
                    IdMachine = strMachineId;
                    string strPwdMachine = ConfigFile.ReadString("MachinePwd");
                    if (strPwdMachine.Length > 0)
                        PwdMachine = Decrypt(strPwdMachine);
                    string OldMachinePwd = ConfigFile.ReadString("MachineOldPwd");
                    if (OldMachinePwd.Length > 0)
                        OldPwdMachine = Decrypt(OldMachinePwd);

                    string temp = ConfigFile.ReadString("MachineDate");
                    // Same yyyyMMdd layout as AgencyDate; any other length leaves dtIdMachineDate
                    // at MinValue.
                    if (temp.Length == 8)
                    {
                        int year = System.Convert.ToInt32(temp.Substring(0, 4));
                        int month = System.Convert.ToInt32(temp.Substring(4, 2));
                        int day = System.Convert.ToInt32(temp.Substring(6, 2));
                        dtIdMachineDate = new System.DateTime(year, month, day);
                    }
                }
            }
            else
            {
                // Keys are opened writable because the same path is created when it is missing; a
                // failure to create any level shows the error and returns with the fields already
                // cleared.
                RegistryKey rk = Registry.LocalMachine;
                RegistryKey sk1 = rk.OpenSubKey("SOFTWARE", true);
                // The registry branch clears the agency fields too; Form1_Load calls
                // RetrieveRALNEVOIniInfo afterwards, which restores them from windent.ini.
                IdAgencyUtil = string.Empty;
                PwdAgency = string.Empty;
                IdMachine = string.Empty;
                PwdMachine = string.Empty;
                OldPwdMachine = string.Empty;
                if (sk1 == null)
                {
                    try
                    {
                        sk1 = rk.CreateSubKey("SOFTWARE");
                    }
                    catch (Exception Err)
                    {
                        DisplayError(Err);
                        return;
                    }
                }

                string KeyName = "Pelnomex Bradeto Software Inc.";

                // Vendor key under SOFTWARE, with the EVTATEC subkey below it;
                // StoreRALNEVORegistryInfo walks the same path.
                RegistryKey rk2 = sk1.OpenSubKey(KeyName, true);
                if (rk2 == null)
                {
                    try
                    {
                        rk2 = sk1.CreateSubKey(KeyName);
                    }
                    catch (Exception Err)
                    {
                        DisplayError(Err);
                        return;
                    }
                }
                string SubKeyName = "EVTATEC";
                RegistryKey sk2 = rk2.OpenSubKey(SubKeyName, true);
                if (sk2 == null)
                {
                    try
                    {
                        sk2 = rk2.CreateSubKey(SubKeyName);
                    }
                    catch (Exception Err)
                    {
                        DisplayError(Err);
                        return;
                    }
                }

                // A missing MachineId value skips every machine field, so the password and date
                // are only read for a known id.
                string strMachineId = (string)sk2.GetValue("MachineId");
                if (strMachineId != null)
                {
                    IdMachine = strMachineId;
                    string strPwdMachine = (string)sk2.GetValue("MachinePwd");
                    if (strPwdMachine != null)
                        PwdMachine = Decrypt(strPwdMachine);
                    string OldMachinePwd = (string)sk2.GetValue("MachineOldPwd");
                    if (OldMachinePwd != null)
                        OldPwdMachine = Decrypt(OldMachinePwd);

                    string temp = (string)sk2.GetValue("MachineDate");
                    if (temp != null && temp.Length == 8)
                    {
                        int year = System.Convert.ToInt32(temp.Substring(0, 4));
                        int month = System.Convert.ToInt32(temp.Substring(4, 2));
                        int day = System.Convert.ToInt32(temp.Substring(6, 2));
                        dtIdMachineDate = new System.DateTime(year, month, day);
                    }
                }
                // Debug logging is switched on only by this registry value.
                strDebugMode = (string)sk2.GetValue("DebugMode");
            }
        }
		/// <summary>
		/// Writes the agency user id and encrypted password to the [System] section of windent.ini,
		/// plus the date when one is set; errors are shown and nothing is rethrown.
		/// </summary>
		void StoreRALNEVOIniInfo()
		{
			try
			{
				string strStationIni = Application.StartupPath + "\\station.ini";
				IniReader ConfigFile = new IniReader(strStationIni);
				ConfigFile.Section =	"STATIONINFO";
				string strDBDirectory = ConfigFile.ReadString("DBDirectory");
				string strOdontLoginIni = strDBDirectory + "\\windent.ini";
				IniReader LoginIni = new IniReader(strOdontLoginIni) ;

				LoginIni.Write("System", "AgencyUtil", IdAgencyUtil);
				string strEncPwdAgency = Encrypt(PwdAgency);
				LoginIni.Write("System", "AgencyPwd", strEncPwdAgency);

				// Builds yyyyMMdd by hand: month 3 becomes "03" and day 12 stays "12", giving the
				// eight characters that RetrieveRALNEVOIniInfo expects.
				if(dtIdAgencyDate != DateTime.MinValue)
				{
					string temp = System.Convert.ToString(dtIdAgencyDate.Year);
					if(dtIdAgencyDate.Month < 10)
						temp += "0";
					temp +=  System.Convert.ToString(dtIdAgencyDate.Month);
					
					if(dtIdAgencyDate.Day < 10)
						temp += "0";
					temp +=  System.Convert.ToString(dtIdAgencyDate.Day);
					
					LoginIni.Write("System", "AgencyDate", temp);
				}

			}
			catch(Exception Err)
			{
				DisplayError(Err);
			}
		}
        /// <summary>
        /// Persists the machine id, both encrypted passwords and the date to the same store that
        /// RetrieveRALNEVORegistryInfo reads, chosen by UseINI in station.ini.
        /// </summary>
        void StoreRALNEVORegistryInfo(RegUpdate Mode)
        {
            string strStationIni = Application.StartupPath + "\\station.ini";
            IniReader ConfigFile = new IniReader(strStationIni);
            ConfigFile.Section = "RAMQINFO";
            string strUseINI = ConfigFile.ReadString("UseINI");
            // The INI branch ignores Mode and always writes the machine values.
            if (strUseINI == "1")
            {
                ConfigFile.Write("RAMQINFO", "MachineId", IdMachine);
                string temp = Encrypt(PwdMachine);
                ConfigFile.Write("RAMQINFO", "MachinePwd", temp);
                temp = Encrypt(OldPwdMachine);
                ConfigFile.Write("RAMQINFO", "MachineOldPwd", temp);

                // Same zero-padding as StoreRALNEVOIniInfo, so the value round-trips through the
                // eight-character check on read.
                if (dtIdMachineDate != DateTime.MinValue)
                {
                    string strIdMachineDate = System.Convert.ToString(dtIdMachineDate.Year);
                    if (dtIdMachineDate.Month < 10)
                        strIdMachineDate += "0";
                    strIdMachineDate += System.Convert.ToString(dtIdMachineDate.Month);

                    if (dtIdMachineDate.Day < 10)
                        strIdMachineDate += "0";
                    strIdMachineDate += System.Convert.ToString(dtIdMachineDate.Day);

                    ConfigFile.Write("RAMQINFO", "MachineDate", strIdMachineDate);
                }
            }
            else
            {
                RegistryKey rk = Registry.LocalMachine;
                RegistryKey sk1 = rk.OpenSubKey("SOFTWARE", true);
                if (sk1 == null)
                {
                    try
                    {
                        sk1 = rk.CreateSubKey("SOFTWARE");
                    }
                    catch (Exception Err)
                    {
                        DisplayError(Err);
                        return;
                    }
                }

                string KeyName = "Pelnomex Bradeto Software Inc.";

                RegistryKey rk2 = sk1.OpenSubKey(KeyName, true);
                if (rk2 == null)
                {
                    try
                    {
                        rk2 = sk1.CreateSubKey(KeyName);
                    }
                    catch (Exception Err)
                    {
                        DisplayError(Err);
                        return;
                    }
                }
                string SubKeyName = "EVTATEC";
                RegistryKey sk2 = rk2.OpenSubKey(SubKeyName, true);
                if (sk2 == null)
                {
                    try
                    {
                        sk2 = rk2.CreateSubKey(SubKeyName);
                    }
                    catch (Exception Err)
                    {
                        DisplayError(Err);
                        return;
                    }
                }
                try
                {
                    // enForAgency matches no case, so in the registry branch that mode writes
                    // nothing.
                    switch (Mode)
                    {
                        case RegUpdate.enForMachine:
                        case RegUpdate.enForBoth:
                            sk2.SetValue("MachineId", IdMachine);
                            string temp = Encrypt(PwdMachine);
                            sk2.SetValue("MachinePwd", temp);
                            temp = Encrypt(OldPwdMachine);
                            sk2.SetValue("MachineOldPwd", temp);

                            if (dtIdMachineDate != DateTime.MinValue)
                            {
                                string strIdMachineDate = System.Convert.ToString(dtIdMachineDate.Year);
                                if (dtIdMachineDate.Month < 10)
                                    strIdMachineDate += "0";
                                strIdMachineDate += System.Convert.ToString(dtIdMachineDate.Month);

                                if (dtIdMachineDate.Day < 10)
                                    strIdMachineDate += "0";
                                strIdMachineDate += System.Convert.ToString(dtIdMachineDate.Day);

                                sk2.SetValue("MachineDate", strIdMachineDate);
                            }
                            break;
                    }
                }
                catch (Exception Err)
                {
                    DisplayError(Err);
                }
            }
        }
		/// <summary>
		/// Shows the exception type, message and stack trace in a box, but logs only the message.
		/// </summary>
		void DisplayError(Exception ex)
		{
			MessageBox.Show(ex.GetType() + "\n\n" + ex.Message + "\n\n"+ex.StackTrace , RALNEVOTitle, MessageBoxButtons.OK,MessageBoxIcon.Error);
			ToRALNEVOLogFile(ex.Message );
		}
		/// <summary>
		/// Shows a plain error text and appends it to the log.
		/// </summary>
		void DisplayError(string Error)
		{
			MessageBox.Show(Error , RALNEVOTitle,MessageBoxButtons.OK,MessageBoxIcon.Error);
			ToRALNEVOLogFile(Error);
		}
		/// <summary>
		/// Asks the generation service for a new machine id and password using the agency
		/// credentials, then confirms that pair; it returns true only when both calls leave the
		/// error string empty.
		/// </summary>
		bool Generate_MachineId()
		{
			string error = string.Empty;
			try
			{
			EVTATEC.TESTServGenerIdMachn.ServGenerIdMachnClient objserv = new EVTATEC.TESTServGenerIdMachn.ServGenerIdMachnClient("BasicHttpBinding_IServGenerIdMachn");
			objserv.ClientCredentials.UserName.UserName = IdAgencyUtil;
			objserv.ClientCredentials.UserName.Password = PwdAgency;
				objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(strRALNEVOServices + "OPY_InscSuspAgenc/OPY1_ServGenerIdMachn_svc/ServGenerIdMachn.svc");
				// Drops the first three characters of the agency user id: "AGP00000" yields
				// "00000". An id shorter than three characters throws and lands in the catch.
				if(strIdAgency.Length == 0)
					strIdAgency = IdAgencyUtil.Substring(3, IdAgencyUtil.Length-3);
			// The service fills IdMachine and PwdMachine through ref, so the fields change even if
			// the confirmation step later fails.
			objserv.GenererIDMachine(ref error, strIdAgency, IdAgencyUtil, PwdAgency, ref IdMachine, ref PwdMachine);
                    
			strDebug = "GenererIDMachine : strNoIntervenant = " + strIdAgency + " IdAgencyUtil = " + IdAgencyUtil + " PwdAgency = ****" + " IdMachine = " + IdMachine + " PwdMachine = ****";
			ToDebug(strDebug);
            // A non-empty error string is the service's XML error, which DisplayRALNEVOError
            // parses for a readable message.
            if ( error.Length > 0 )
            {
                DisplayRALNEVOError( error );
                return false;
            }
			// The confirmation sends back the id and password just received; only after it
			// succeeds should the caller activate the id.
			objserv.ConfirmerGenerationIDMachine(ref error, strIdAgency, IdMachine, PwdMachine);
			if ( error.Length > 0 )
			{
                strDebug = "ConfirmerGenerationIDMachine : strIdAgency =" + strIdAgency + " IdDeveloper = " + IdDeveloper + " IdMachine = " + IdMachine + " PwdMachine = ****";
                ToDebug(strDebug);
				DisplayRALNEVOError( error );
				return false;
			}
            return true;
			}
			catch(Exception ex)
			{
				DisplayError(ex);
                return false;
			}	
		}
		/// <summary>
		/// Activates the machine id and receives a new password, confirms the change with both old
		/// and new passwords, and only then rotates the fields and updates the text boxes.
		/// </summary>
		bool Activate_MachineId()
		{
			string error = string.Empty;
			string newPwd = string.Empty;
			try
			{
				EVTATEC.TESTServActivIdMachn.ServActivIdMachnClient objserv = new EVTATEC.TESTServActivIdMachn.ServActivIdMachnClient("BasicHttpBinding_IServActivIdMachn");
				objserv.ClientCredentials.UserName.UserName = IdAgencyUtil;
				objserv.ClientCredentials.UserName.Password = PwdAgency;
				objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(strRALNEVOServices + "OPY_InscSuspAgenc/OPY1_ServActivIdMachn_svc/ServActivIdMachn.svc");

				if(strIdAgency.Length == 0)
					strIdAgency = IdAgencyUtil.Substring(3, IdAgencyUtil.Length-3);

                strDebug = "ActiverIDMachine : strIdAgency = " + strIdAgency + " IdMachine = " + IdMachine + " PwdMachine = ****";
                ToDebug(strDebug);
                // Uses the current PwdMachine as the old password; newPwd is the one the service
                // issues.
                objserv.ActiverIDMachine(ref error, strIdAgency, IdMachine, PwdMachine, ref newPwd);
				if(error.Length > 0)
				{
					DisplayRALNEVOError( error );
					objserv.Close();
                    return false;
				}

                strDebug = "ConfirmerActivationIdMachine : IdDeveloper = " + IdDeveloper + " IdMachine = " + IdMachine + " PwdMachine = ****" + " strNouvPwdMachine = ****";
                ToDebug(strDebug);
                // Both passwords are sent, so the fields must not be rotated before this call.
                objserv.ConfirmerActivationIdMachine(ref error, strIdAgency, IdMachine, PwdMachine, newPwd);
				if(error.Length > 0)
				{
					DisplayRALNEVOError( error );
					objserv.Close();
                    return false;
				}

				txtMachineId.Text = IdMachine;
				txtMachineIdOldPwd.Text = PwdMachine;
				txtMachineIdPwd.Text = newPwd;
				// Rotation comes after confirmation, so a failed call leaves the in-memory pair as
				// it was; the caller saves the result with StoreRALNEVORegistryInfo.
				OldPwdMachine = PwdMachine;
				PwdMachine = newPwd;
				strDebug = "ActiverIDMachine : Old PwdMachine = ****" + " New PwdMachine = ****";
				ToDebug(strDebug);

				objserv.Close();

			}
			catch(Exception ex)
			{
				DisplayError(ex);
                return false;
			}	
            return true;
		}
		/// <summary>
		/// Downloads the error batch: DemanderLot returns an XML header plus zipped bytes, the zip
		/// is written and extracted, the name of the extracted file goes to the results file, and
		/// CorrellerDemander acknowledges the receipt number. Every failure writes "0,ERROR".
		/// </summary>
		void Request_Errors(string _strTypeOfFormat)
		{	
			EVTATEC.TESTServEchgLotFichErrSortant.ServEchgLotFichErrSortantClient objserv = new EVTATEC.TESTServEchgLotFichErrSortant.ServEchgLotFichErrSortantClient("BindingAuthBasicMtom");

			EVTATEC.TESTServEchgLotFichErrSortant.EnteteRALNEVO entete = new EVTATEC.TESTServEchgLotFichErrSortant.EnteteRALNEVO();
			// The header carries the agency number with type "NT"; it is passed by ref, so the
			// service can update it, including NoEchgFich.
			entete.IdEntIntvnEchg = strIdAgency;
			entete.TypEntIntvnEchg = "NT";
			objserv.ClientCredentials.UserName.UserName = IdMachine;
			objserv.ClientCredentials.UserName.Password = PwdMachine;
            // Only the address is rebuilt from the configured base; the identity and headers from
            // the named binding are kept.
            objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(new Uri(strRALNEVOServices + "OPX_GereEchgInfoPaimt/OPX2_ServEchgLotFichDP_svc/ServEchgLotFichErrSortant.svc"), objserv.Endpoint.Address.Identity, objserv.Endpoint.Address.Headers);

            string noAccu = string.Empty;
			string fileName = string.Empty;
			string strMode = _strTypeOfFormat;
			string strError = string.Empty;
			string strFileData;
			byte[] byteFileData = null;
			strMode = _strTypeOfFormat;
			string strNoEchgFich = string.Empty;
            string strReturnVal = "";
            string strData = "";
            try
			{
				// A reply without an info_err element throws when indexed below and ends in the
				// catch, which writes ERROR.
				objserv.DemanderLot(ref strReturnVal, ref entete, ref byteFileData);
                
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strReturnVal);
                // An empty info_err means success, and only then are the receipt number and file
                // name read.
                if (doc.GetElementsByTagName("info_err")[0].InnerText.Trim() == "")
                {
                    noAccu = doc.GetElementsByTagName("no_accu_recept")[0].InnerText.Trim();
                    fileName = doc.GetElementsByTagName("nom_fich")[0].InnerText.Trim();
                }
                else
                {
                    ToRALNEVOResultsFile("ERROR");
                    strError = strReturnVal;
                    DisplayRALNEVOError(strError);
                    return;
                }
                if (!string.IsNullOrEmpty(entete.NoEchgFich))
                {
                    strNoEchgFich = entete.NoEchgFich;
                }

                // An empty payload still sends the acknowledgement, after writing ERROR.
                if ( byteFileData != null && byteFileData .Length > 0 )
				{
                    string zipFileName = Application.StartupPath + "\\RequestErrors.zip";
                    //Stream to write to file.
                    strDebug = "Request_Errors : sFileName = " + zipFileName;
                    ToDebug(strDebug);
                    using (FileStream fs = new FileStream(zipFileName, FileMode.CreateNew))
					{
						fs.Write(byteFileData, 0, byteFileData.Length);
						fs.Flush();
						fs.Close();
					}
					string strFile = string.Empty;
					// Extracts into the current directory and returns the name of the last file
					// written, or null if extraction threw.
					strFile = UnZipFile(zipFileName , ref strFile);

                    if ( strFile  != null )
                    {
                        ToRALNEVOResultsFile(strFile);    
                    }
                    else
    					ToRALNEVOResultsFile("ERROR");
					File.Delete(zipFileName);

				    // The acknowledgement is the receipt number wrapped in
				    // <param><no_accu_recept>; an empty number is sent as an empty element.
				    strData = "<param><no_accu_recept>" + noAccu  + "</no_accu_recept></param>";
					objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);

				}
				else
				{
					ToRALNEVOResultsFile("ERROR");
				    strData = "<param><no_accu_recept>" + noAccu  + "</no_accu_recept></param>";
					objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);
				}
			}
			catch(Exception ex)
			{
				ToRALNEVOResultsFile("ERROR");
				DisplayError(ex);
			}	
		}
        /// <summary>
        /// Same request, extract and acknowledge sequence as Request_Errors against the eligibility
        /// service, but every extracted file is reported, not only the last.
        /// </summary>
        void Request_Eligibility(string _strTypeOfFormat)
        {
            EVTATEC.TESTServEchgLotFichDPSortant.ServEchgLotFichDPSortantClient objserv = new EVTATEC.TESTServEchgLotFichDPSortant.ServEchgLotFichDPSortantClient("BindingAuthBasicMtom");

            EVTATEC.TESTServEchgLotFichDPSortant.EnteteRALNEVO entete = new EVTATEC.TESTServEchgLotFichDPSortant.EnteteRALNEVO();
            entete.IdEntIntvnEchg = strIdAgency;
            entete.TypEntIntvnEchg = "NT";
            objserv.ClientCredentials.UserName.UserName = IdMachine;
            objserv.ClientCredentials.UserName.Password = PwdMachine;
            objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(new Uri(strRALNEVOServices + "OPX_GereEchgInfoPaimt/OPX2_ServEchgLotFichDP_svc/ServEchgLotFichDPSortant.svc"), objserv.Endpoint.Address.Identity, objserv.Endpoint.Address.Headers);

            string noAccu = string.Empty;
            string fileName = string.Empty;
            string strMode = _strTypeOfFormat;
            string strError = string.Empty;
            string strFileData;
            byte[] byteFileData = null;
            strMode = _strTypeOfFormat;
            string strNoEchgFich = string.Empty;
            string strReturnVal = "";
            string strData = "";
            try
            {
                objserv.DemanderLot(ref strReturnVal, ref entete, ref byteFileData);
                 
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strReturnVal);
                if (doc.GetElementsByTagName("info_err")[0].InnerText.Trim() == "")
                {
                    noAccu = doc.GetElementsByTagName("no_accu_recept")[0].InnerText.Trim();
                    fileName = doc.GetElementsByTagName("nom_fich")[0].InnerText.Trim();
                }
                else
                {
                    ToRALNEVOResultsFile("ERROR");
                    strError = strReturnVal;
                    DisplayRALNEVOError(strError);
                    return;
                }
                if (!string.IsNullOrEmpty(entete.NoEchgFich))
                {
                    strNoEchgFich = entete.NoEchgFich;
                }
 
                if (byteFileData != null && byteFileData.Length > 0)
                {
                    string zipFileName = Application.StartupPath + "\\RequestEligibilty.zip";
                    //Stream to write to file.
                    strDebug = "Request_Eligbility : sFileName = " + zipFileName;
                    ToDebug(strDebug);
                    using (FileStream fs = new FileStream(zipFileName, FileMode.CreateNew))
                    {
                        fs.Write(byteFileData, 0, byteFileData.Length);
                        fs.Flush();
                        fs.Close();
                    }
                    // The list overload of UnZipFile collects every file name in archive order.
                    List<string> strFile = new List<string>();
                    UnZipFile(zipFileName, ref strFile);

                    if (strFile.Count > 0)
                    {
                        // The first write recreates the results file with the server's file name,
                        // and each extracted name is then appended; every line carries the mode
                        // prefix, so two files in mode 6 give three "6," lines.
                        ToRALNEVOResultsFile(fileName);
                        foreach (string file in strFile) ToRALNEVOResultsFile(file,true);
                    }
                    else
                        ToRALNEVOResultsFile("ERROR");
                    File.Delete(zipFileName);

                    strData = "<param><no_accu_recept>" + noAccu + "</no_accu_recept></param>";
                    objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);

                }
                else
                {
                    ToRALNEVOResultsFile("ERROR");
                    strData = "<param><no_accu_recept>" + noAccu + "</no_accu_recept></param>";
                    objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);
                }
            }
            catch (Exception ex)
            {
                ToRALNEVOResultsFile("ERROR");
                DisplayError(ex);
            }
        }
        /// <summary>
        /// Same sequence as Request_Eligibility against the calculation-explanation service, with
        /// its own zip name in the startup folder.
        /// </summary>
        void Explain_Calculations(string _strTypeOfFormat)
        {
            EVTATEC.TESTServEchgLotFichExplnSortant.ServEchgLotFichExplnSortantClient objserv = new EVTATEC.TESTServEchgLotFichExplnSortant.ServEchgLotFichExplnSortantClient("BindingAuthBasicMtom");

            EVTATEC.TESTServEchgLotFichExplnSortant.EnteteRALNEVO entete = new EVTATEC.TESTServEchgLotFichExplnSortant.EnteteRALNEVO();
            entete.IdEntIntvnEchg = strIdAgency;
            entete.TypEntIntvnEchg = "NT";
            objserv.ClientCredentials.UserName.UserName = IdMachine;
            objserv.ClientCredentials.UserName.Password = PwdMachine;
            objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(new Uri(strRALNEVOServices + "OPX_GereEchgInfoPaimt/OPX2_ServEchgLotFichDP_svc/ServEchgLotFichExplnSortant.svc"), objserv.Endpoint.Address.Identity, objserv.Endpoint.Address.Headers);
            
            string noAccu = string.Empty;
            string fileName = string.Empty;
            string strMode = _strTypeOfFormat;
            string strError = string.Empty;
            string strFileData;
            byte[] byteFileData = null;
            strMode = _strTypeOfFormat;
            string strNoEchgFich = string.Empty;
            string strReturnVal = "";
            string strData = "";
            try
            {
                objserv.DemanderLot(ref strReturnVal, ref entete, ref byteFileData);
                
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(strReturnVal);
                if (doc.GetElementsByTagName("info_err")[0].InnerText.Trim() == "")
                {
                    noAccu = doc.GetElementsByTagName("no_accu_recept")[0].InnerText.Trim();
                    fileName = doc.GetElementsByTagName("nom_fich")[0].InnerText.Trim();
                }
                else
                {
                    ToRALNEVOResultsFile("ERROR");
                    strError = strReturnVal;
                    DisplayRALNEVOError(strError);
                    return;
                }
                if (!string.IsNullOrEmpty(entete.NoEchgFich))
                {
                    strNoEchgFich = entete.NoEchgFich;
                }

                if (byteFileData != null && byteFileData.Length > 0)
                {
                    string zipFileName = Application.StartupPath + "\\ExplainCalculations.zip";
                    //Stream to write to file.
                    strDebug = "Explain_Calculations : sFileName = " + zipFileName;
                    ToDebug(strDebug);
                    using (FileStream fs = new FileStream(zipFileName, FileMode.CreateNew))
                    {
                        fs.Write(byteFileData, 0, byteFileData.Length);
                        fs.Flush();
                        fs.Close();
                    }
                    List<string> strFile = new List<string>();
                    UnZipFile(zipFileName, ref strFile);

                    if (strFile.Count > 0)
                    {
                        ToRALNEVOResultsFile(fileName);
                        foreach (string file in strFile) ToRALNEVOResultsFile(file,true);
                    }
                    else
                        ToRALNEVOResultsFile("ERROR");
                    File.Delete(zipFileName);

                    strData = "<param><no_accu_recept>" + noAccu + "</no_accu_recept></param>";
                    objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);

                }
                else
                {
                    ToRALNEVOResultsFile("ERROR");
                    strData = "<param><no_accu_recept>" + noAccu + "</no_accu_recept></param>";
                    objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);
                }
            }
            catch (Exception ex)
            {
                ToRALNEVOResultsFile("ERROR");
                DisplayError(ex);
            }
        }
		/// <summary>
		/// Mode 1 pipeline: convert the data file to UTF-8, zip the copy under the batch number,
		/// send it, then delete both temporary files. If zipping fails nothing is sent, and the zip
		/// name stays empty, so only the UTF-8 copy is deleted.
		/// </summary>
		void ProcessBatchFile()
		{
            string strTmpFile = string.Empty;
            CreateUTF8EncodedFile(strDPFile, ref strTmpFile);
            string zipFileName = string.Empty;
            if (CreateOneZipFile(strTmpFile, ref zipFileName))
            {
                SendBatchFiles(zipFileName, "01");
            }

            strDebug = "File.Delete :" + strTmpFile;
            ToDebug(strDebug);
            // The length test skips deletion when CreateUTF8EncodedFile failed before naming its
            // output.
            if (strTmpFile.Length > 0)
                File.Delete(strTmpFile);

            strDebug = "File.Delete :" + zipFileName;
            ToDebug(strDebug);
            if (zipFileName.Length > 0)
                File.Delete(zipFileName);
		}
		/// <summary>
		/// Rewrites a file read as Windows-1252 into UTF-8 with a byte-order mark, placed in the
		/// startup folder under the input's file name; the out parameter receives that path.
		/// </summary>
		bool CreateUTF8EncodedFile(string strFile , ref string strUTF8File)
		{
            try
            {
                // The whole input is read and closed before the output is created, so the two
                // paths can coincide.
                FileStream FC = File.OpenRead(strFile);
                byte[] buffer = new byte[FC.Length];
                FC.Read(buffer, 0, buffer.Length);
                FC.Close();

                // Only the file name is kept: an input "C:\data\lot.xml" becomes
                // "<startup>\lot.xml".
                strUTF8File = Application.StartupPath + "\\" + ParseFileName(strFile);
                strDebug = "CreateUTF8EncodedFile : strFile = " + strFile + " strUTF8File = " + strUTF8File;
                ToDebug(strDebug);
                FileStream FCUTF8 = File.Create(strUTF8File);
                UTF8Encoding utf8Encoding = new UTF8Encoding(true);

                // UTF8Encoding(true) supplies the byte-order mark as its preamble, written ahead
                // of the text.
                Byte[] encodedBytes = utf8Encoding.GetPreamble();
                FCUTF8.Write(encodedBytes, 0, encodedBytes.Length);

                #region convert from Windows-1252 to UTF-8

                char[] asciiCharArray = new char[buffer.Length];
                // Each byte decodes to one character under code page 1252; é, for example, is one
                // byte there and becomes two bytes in UTF-8.
                System.Text.Encoding.GetEncoding(1252).GetChars(buffer, 0, buffer.Length, asciiCharArray, 0);

                Byte[] utf8Bytes = utf8Encoding.GetBytes(asciiCharArray);

                #endregion

                FCUTF8.Write(utf8Bytes, 0, utf8Bytes.Length);
                FCUTF8.Close();

                return true;
            }
            catch (Exception ex)
            {
                DisplayError(ex);
                return false;
            }
		}
		/// <summary>
		/// Builds "&lt;batch&gt;.zip" in the startup folder holding both converted files. It
		/// requires the DP file, the FC file and the batch-number fields to be set, and returns
		/// false when any is empty or any entry fails.
		/// </summary>
		bool CreateZipFiles(string strUTF8FCFile, string strUTF8DPFile , ref string strZipFileName)
		{
            if (strDPFile.Length > 0 && strFCFile.Length > 0 && strRAMBatchNO.Length > 0)
            {
                try
                {
                    Crc32 crc = new Crc32();
                    strZipFileName = Application.StartupPath + "\\" + strRAMBatchNO + ".zip";
                    strDebug = "CreateZipFiles : strZipFileName = " + strZipFileName;
                    ToDebug(strDebug);

                    ZipOutputStream s = new ZipOutputStream(File.Create(strZipFileName));
                    s.SetLevel(5);
                    // The FC file is added first; && stops at the first failed entry, and the
                    // stream is still finished and closed.
                    if (ZipAFile(strUTF8FCFile, crc, s) && ZipAFile(strUTF8DPFile, crc, s))
                    {
                        s.Finish();
                        s.Close();
                        return true;
                    }
                    else
                    {
                        s.Finish();
                        s.Close();
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                    return false;
                }
            }
            else
                return false;
		}
        /// <summary>
        /// Like CreateZipFiles with one entry, at compression level 5, and it checks the given path
        /// instead of the FC field. The zip is finished and closed on both outcomes so the file
        /// handle is released.
        /// </summary>
        bool CreateOneZipFile(string strUTF8DPFile, ref string strZipFileName)
        {
            if (strUTF8DPFile.Length > 0 && strRAMBatchNO.Length > 0)
            {
                try
                {
                    Crc32 crc = new Crc32();
                    strZipFileName = Application.StartupPath + "\\" + strRAMBatchNO + ".zip";
                    strDebug = "CreateZipFiles : strZipFileName = " + strZipFileName;
                    ToDebug(strDebug);

                    ZipOutputStream s = new ZipOutputStream(File.Create(strZipFileName));
                    s.SetLevel(5);
                    if (ZipAFile(strUTF8DPFile, crc, s))
                    {
                        s.Finish();
                        s.Close();
                        return true;
                    }
                    else
                    {
                        s.Finish();
                        s.Close();
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    DisplayError(ex);
                    return false;
                }
            }
            else
                return false;
        }
        /// <summary>
        /// Extracts every file entry into paths resolved under the current directory and returns
        /// the last entry's file name, or null when anything throws.
        /// </summary>
        string UnZipFile(string strFileName , ref string strReturnVal)
        {
            try
            {
                strDebug = "UnZipFile :strFileName = " + strFileName;
                ToDebug(strDebug);
                ZipInputStream s = new ZipInputStream(File.OpenRead(strFileName));
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName =
                    Path.GetDirectoryName(theEntry.Name);
                    string fileName =
                    Path.GetFileName(theEntry.Name);

                    strDebug = "UnZipFile : " + fileName;
                    ToDebug(strDebug);
                    // Directory entries have an empty file name and are skipped; their folders are
                    // not created.
                    if (fileName != String.Empty)
                    {
                        // Throws when the entry's name points outside the current directory, which
                        // ends the extraction in the catch.
                        string entryPath = ResolveEntryPath(theEntry.Name);
                        strReturnVal = fileName;
                        FileStream streamWriter = File.Create(entryPath);

                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            // ZipInputStream.Read returns 0 at the end of the current entry, which
                            // ends the copy for that file.
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        streamWriter.Close();
                    }
                }
                s.Close();
                // With no file entries the incoming value comes back unchanged; the callers pass
                // an empty string.
                return strReturnVal;

            }
            catch (Exception ex)
            {
                DisplayError(ex);
                return null;
            }
        }
        /// <summary>
        /// Same extraction as the string overload but appends every file name to the list; true
        /// means the loop finished without an exception.
        /// </summary>
        bool UnZipFile(string strFileName, ref List<string> strReturnVal)
        {
            try
            {
                strDebug = "UnZipFile :strFileName = " + strFileName;
                ToDebug(strDebug);
                ZipInputStream s = new ZipInputStream(File.OpenRead(strFileName));
                ZipEntry theEntry;
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    string directoryName =
                    Path.GetDirectoryName(theEntry.Name);
                    string fileName =
                    Path.GetFileName(theEntry.Name);

                    strDebug = "UnZipFile : " + fileName;
                    ToDebug(strDebug);
                    if (fileName != String.Empty)
                    {
                        string entryPath = ResolveEntryPath(theEntry.Name);
                        strReturnVal.Add(fileName);
                        FileStream streamWriter = File.Create(entryPath);

                        int size = 2048;
                        byte[] data = new byte[2048];
                        while (true)
                        {
                            size = s.Read(data, 0, data.Length);
                            if (size > 0)
                            {
                                streamWriter.Write(data, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }

                        streamWriter.Close();
                    }
                }
                s.Close();
                return true;
            }
            catch (Exception ex)
            {
                DisplayError(ex);
                return false;
            }
        }

        /// <summary>
        /// Joins an entry name to the current directory and accepts the result only if it still
        /// starts with that directory plus a separator. With base "/w/", "a/b.txt" gives
        /// "/w/a/b.txt", while "../b.txt" resolves outside and throws IOException.
        /// </summary>
        private static string ResolveEntryPath(string entryName)
        {
            string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseDir += Path.DirectorySeparatorChar;
            // GetFullPath collapses "." and ".." first, so the prefix test sees the final
            // location.
            string fullPath = Path.GetFullPath(Path.Combine(baseDir, entryName));
            // The added trailing separator keeps a sibling such as "/w2/" from passing as "/w/";
            // case is ignored in the comparison.
            if (!fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Zip entry path is outside the extraction folder: " + entryName);
            return fullPath;
        }

        /// <summary>
        /// Returns the text after the last backslash, or after the last slash if there is no
        /// backslash: "C:\x\y.xml" gives "y.xml".
        /// </summary>
        string ParseFileName(string strFullFileNamePath)
		{
			//parce from the right to the left, stop at the first right most '/' or '\\'
			int k = strFullFileNamePath.LastIndexOf('\\');
			if(k < 0)
				k = strFullFileNamePath.LastIndexOf('/');
			// A separator at index 0 is not treated as one, so "\y.xml" is returned whole.
			if(k > 0)
				return strFullFileNamePath.Substring(k+1,strFullFileNamePath.Length-(k+1));
			else
				return strFullFileNamePath;
		}
		/// <summary>
		/// Adds one file as an entry of the open zip stream and leaves the stream open; the caller
		/// finishes and closes it.
		/// </summary>
		bool ZipAFile(string strFile , Crc32 crc , ZipOutputStream s )
		{
			try
            {
                strDebug = "ZipAFile : strFile = " + strFile ;
                ToDebug(strDebug);

                FileStream FS = File.OpenRead(strFile);
                byte[] buffer = new byte[FS.Length];
                FS.Read(buffer, 0, buffer.Length);

                string entryName = string.Empty;
                int i = strFile.LastIndexOf('\\');
                if (i < 0)
                    i = strFile.LastIndexOf('/');
                if (i > 0)
                    entryName = strFile.Substring(i + 1, strFile.Length - (i + 1));
                else
                    entryName = strFile;

                // The entry name is the bare file name, found with the same last-separator rule as
                // ParseFileName.
                ZipEntry entry = new ZipEntry(entryName);
                entry.DateTime = DateTime.Now;
                entry.Size = FS.Length;
                FS.Close();

                // The CRC object is shared between entries, so it is reset before each file is
                // hashed; size and CRC are set before PutNextEntry so the entry header carries
                // them.
                crc.Reset();
                crc.Update(buffer);
                entry.Crc = crc.Value;

                s.PutNextEntry(entry);
                s.Write(buffer, 0, buffer.Length);

                return true;
            }
            catch (Exception ex)
            {
                DisplayError(ex);
                return false;
            }
		}

		/// <summary>
		/// Sends a zipped batch in three calls that share the header: InitierEnvoi opens the
		/// exchange, EnvoyerLotFichier uploads the bytes, and CorrellerEnvoyer acknowledges the
		/// receipt number. On success the receipt number becomes the results line.
		/// </summary>
		void SendBatchFiles(string strBatchFile, string _strTypeOfFormat)
		{
            EVTATEC.TESTServEchgLotFichDPEntrant.DestinataireEntrantClient objserv = new EVTATEC.TESTServEchgLotFichDPEntrant.DestinataireEntrantClient("IDestinataireEntrantClient");

            EVTATEC.TESTServEchgLotFichDPEntrant.EnteteRALNEVO entete = new EVTATEC.TESTServEchgLotFichDPEntrant.EnteteRALNEVO();
			// Keeps only digits and dots of the agency user id: "AGP00000" gives "00000"; unlike
			// the download methods, it ignores strIdAgency.
			string temp = Regex.Replace(IdAgencyUtil, @"[^0-9.]", "");
			entete.IdEntIntvnEchg = temp;
			entete.TypEntIntvnEchg = "NT";
			objserv.ClientCredentials.UserName.UserName = IdMachine;
			objserv.ClientCredentials.UserName.Password = PwdMachine;
            objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(new Uri(strRALNEVOServices + "OPX_GereEchgInfoPaimt/OPX2_ServEchgLotFichDP_svc/ServEchgLotFichDPEntrant.svc"), objserv.Endpoint.Address.Identity, objserv.Endpoint.Address.Headers);

            string error = string.Empty;
			string strNoEchgFich = string.Empty;

			string strZipFile = strBatchFile;
            string strReturnVal = "";
            string strData = "";

            XmlDocument doc = new XmlDocument();
            try
			{

				strDebug = "SendBatchFiles : svcDestinataire.InitierEnvoi ";
				ToDebug(strDebug);
				// The header comes back updated by ref, and the later calls send that updated
				// header.
				objserv.InitierEnvoi(ref strReturnVal, ref entete);
                doc.LoadXml(strReturnVal);
                // A non-empty info_err ends the send before any bytes are uploaded.
                if (doc.GetElementsByTagName("info_err")[0].InnerText.Trim() != "")
                {
                    ToRALNEVOResultsFile("ERROR");
                    error = strReturnVal;
                    ToDebug ("ERROR");
                    DisplayRALNEVOError(error);
                    return;
                }

				strNoEchgFich = entete.NoEchgFich;
			}
			catch(Exception ex)
			{
				ToRALNEVOResultsFile("ERROR");
				DisplayError(ex);
				return;
			}	

			string noAccu = string.Empty;
            
			string xmlstring;
            byte[] byteFileData = null;
            string strMode = _strTypeOfFormat;

            try
			{
				string sFileName = string.Empty;
				int k = strZipFile.LastIndexOf('\\');
				if(k < 0)
					k = strZipFile.LastIndexOf('/');
				if(k > 0)
					sFileName = strZipFile.Substring(k+1,strZipFile.Length-(k+1));
				else
					sFileName = strZipFile;

				error = string.Empty;
				strDebug = "SendBatchFiles : wsSendBatchFiles.EnvoyerLotFichier  strZipEntry = " + sFileName;
				ToDebug(strDebug);

                xmlstring = "";
                // The uploaded name is the bare zip name, for example "<batch>.zip".
                strData = "<param><nom_fich>" + Path.GetFileName(sFileName) + "</nom_fich></param>";
                using (FileStream fs = new FileStream(strZipFile, FileMode.Open))
                {
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        try
                        {
                            byteFileData = br.ReadBytes((int)fs.Length);
                            // The whole file is read into memory and sent in one call; the reply
                            // XML replaces the document checked below.
                            objserv.EnvoyerLotFichier(strData, byteFileData, ref xmlstring ,ref entete);
                            doc.LoadXml(xmlstring);
                            ToDebug(xmlstring);
                        }
                        catch (Exception ex)
                        {
                            ToRALNEVOResultsFile("ERROR");
                            DisplayError(ex);
                        }
                    }
                }

				// Success is read from the upload reply's info_err; the receipt number is then
				// written to the results file before the acknowledgement is sent.
				if(doc.GetElementsByTagName("info_err")[0].InnerText.Trim() == "" )
				{		
					try
					{
						noAccu = doc.GetElementsByTagName("no_accu_recept")[0].InnerText.Trim();
						// This line recreates the results file as "1,<receipt>" in mode 1; a
						// failed acknowledgement afterwards only shows an error.
						ToRALNEVOResultsFile(noAccu);
                        strData = "<param><no_accu_recept>" + noAccu + "</no_accu_recept></param>";

                        // xmlstring is reused for the acknowledgement reply, so it now holds the
                        // answer to CorrellerEnvoyer.
                        objserv.CorrellerEnvoyer(strData , ref xmlstring , ref entete);
                        XmlDocument correlateDoc = new XmlDocument();
                        correlateDoc.LoadXml(xmlstring);
                        ToDebug(xmlstring);
                        if (correlateDoc.GetElementsByTagName("info_err")[0].InnerText.Trim() != "")
                        {
                            // The whole answer, which DisplayRALNEVOError reads as XML.
                            error = xmlstring;
                            DisplayRALNEVOError(error);
                        }
                    }
                    catch(Exception ex)
					{
						ToRALNEVOResultsFile("ERROR");
						DisplayError(ex);
						return;
					}					

				}
				else
				{
                    error = xmlstring;
                    ToRALNEVOResultsFile("ERROR");
					DisplayRALNEVOError( error );
				}						
            }
			catch(Exception ex)
			{
				ToRALNEVOResultsFile("ERROR");
				DisplayError(ex);
			}					
		}

		/// <summary>
		/// Shows the parsed service error, or the raw text when parsing produced nothing.
		/// </summary>
		public void DisplayRALNEVOError(string strErrorXML)
		{
			string strError = string.Empty;
			ParseRAMQXMLString(strErrorXML , ref strError);
			DisplayError(strError.Length > 0 ? strError : strErrorXML);
		}


		/// <summary>
		/// Extracts a message from a service reply and appends it to strError. It prefers the first
		/// Erreurs_DT under param/info_err/Erreurs_DS, formatted "Erreur : CodeErreur" (Erreur "X"
		/// and code "12" give "X : 12"), and otherwise takes the trimmed text of the first
		/// info_err. Text that is not XML throws.
		/// </summary>
		public string ParseRAMQXMLString (string strErrorXML , ref string strError)
		{
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(strErrorXML);
            // The parsed reply is also written to Error.xml in the current directory on each call.
            doc.Save("Error.xml");
			XmlNodeList elemlist = doc.SelectNodes("//param/info_err/Erreurs_DS/Erreurs_DT");
			if(elemlist.Count > 0)
			{
				// A missing child yields null through ?. and adds nothing, so an entry without
				// Erreur and CodeErreur gives just " : ".
				strError += elemlist[0]["Erreur"]?.InnerText;
				strError = strError + " : ";
				strError += elemlist[0]["CodeErreur"]?.InnerText;
			}
			else
			{
				XmlNodeList nodes = doc.GetElementsByTagName("info_err");
				if(nodes.Count > 0)
				{
					strError = strError + nodes[0].InnerText.Trim();
				}
			}
			return strError;
		}
        /// <summary>
        /// Mode 3: the same request, extract and acknowledge sequence as Request_Errors against the
        /// statement-of-accounts service, reporting the name of the last extracted file.
        /// </summary>
        void Request_StatementOfAccounts(string _strTypeOfFormat)
        {
            EVTATEC.TESTServEchgLotFichECSortant.ServEchgLotFichECSortantClient objserv = new EVTATEC.TESTServEchgLotFichECSortant.ServEchgLotFichECSortantClient("BindingAuthBasicMtom");

            EVTATEC.TESTServEchgLotFichECSortant.EnteteRALNEVO entete = new EVTATEC.TESTServEchgLotFichECSortant.EnteteRALNEVO();
            entete.IdEntIntvnEchg = strIdAgency;
            entete.TypEntIntvnEchg = "NT";
            objserv.ClientCredentials.UserName.UserName = IdMachine;
            objserv.ClientCredentials.UserName.Password = PwdMachine;
            objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(new Uri(strRALNEVOServices + "OPX_GereEchgInfoPaimt/OPX2_ServEchgLotFichDP_svc/ServEchgLotFichECSortant.svc"), objserv.Endpoint.Address.Identity, objserv.Endpoint.Address.Headers);

            string noAccu = string.Empty; 
			string fileName = string.Empty;
			string strMode = _strTypeOfFormat;
			string strError = string.Empty;
			string strFileData;
			byte[] byteFileData = null;
			strMode = _strTypeOfFormat;
			string strNoEchgFich = string.Empty;
            string strReturnVal = "";
            string strData = "";
            try
			{
				objserv.DemanderLot(ref strReturnVal, ref entete, ref byteFileData);

				XmlDocument doc = new XmlDocument();
				doc.LoadXml(strReturnVal);
				if(doc.GetElementsByTagName("info_err")[0].InnerText.Trim() == "" )
				{
					noAccu = doc.GetElementsByTagName("no_accu_recept")[0].InnerText.Trim();
					fileName = doc.GetElementsByTagName("nom_fich")[0].InnerText.Trim();
				}
				else
				{
					ToRALNEVOResultsFile("ERROR");
					strError = strReturnVal;
					DisplayRALNEVOError(strError);
					return;
				}
                if (!string.IsNullOrEmpty(entete.NoEchgFich))
                {
                    strNoEchgFich = entete.NoEchgFich;
                }
 
                if (byteFileData != null && byteFileData.Length > 0)
				{
					string zipFileName = Application.StartupPath + @"\StatmentofAccounts.zip";
					//Stream to write to file.
					strDebug = "Request_StatementOfAccounts : sFileName = " + zipFileName;
					ToDebug(strDebug);
					using (FileStream fs = new FileStream(zipFileName, FileMode.CreateNew))
					{
						fs.Write(byteFileData, 0, byteFileData.Length);
						fs.Flush();
						fs.Close();
					}
					string strFile = string.Empty;
					strFile = UnZipFile(zipFileName, ref strFile);

                    if ( strFile  != null )
                    {
                        ToRALNEVOResultsFile(strFile);    
                    }
                    else
    					ToRALNEVOResultsFile("ERROR");
					File.Delete(zipFileName);
 
					strData = "<param><no_accu_recept>" + noAccu + "</no_accu_recept></param>";
					objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);
				}
				else
				{
					ToRALNEVOResultsFile("ERROR");
					strData = ("<param><no_accu_recept>" + noAccu + "</no_accu_recept></param>");
					objserv.CorrellerDemander(strData, ref strReturnVal, ref entete);
				}
			}
			catch(Exception ex)
			{
				ToRALNEVOResultsFile("ERROR");
				DisplayError(ex);
			}	
		}
		/// <summary>
		/// For any mode above zero, checks the agency credentials and then the machine credentials,
		/// offering renewal when they are missing or old; it then runs the task for iMode and
		/// closes the form. The credentials are checked first because every task sends them.
		/// </summary>
		public void StartRALNEVO()
		{
			bool bDoit;
            // Missing agency id, password or date sends the user to registration without any age
            // check.
            if (iMode > 0 && (IdAgencyUtil.Length == 0 || PwdAgency.Length == 0 || dtIdAgencyDate == DateTime.MinValue))
            {
                if (MessageBox.Show(m_ResourceManager.GetString("GotoReg"), RALNEVOTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    AutoRegSite();
                }
                if (Edit_Agency())
                {
                    dtIdAgencyDate = DateTime.Now;
                    AgencyExpirary.Text = dtIdAgencyDate.ToLongDateString();
                    StoreRALNEVOIniInfo();
                }
            }
            else if (iMode > 0)
            {
                // Age in whole days since the agency date; 90 or more means expired, 60 to 89
                // warns with the days left, so 75 days shows 15.
                int nDaysDiff = -1;
                if (dtIdAgencyDate != DateTime.MinValue)
                {
                    DateTime dtToday = DateTime.Now;
                    nDaysDiff = (dtToday - dtIdAgencyDate).Days;
                }
                string strMsg = null;
                // In either case the agency dialog follows, whether or not the user chose to open
                // the site.
                if (nDaysDiff >= 90 || nDaysDiff == -1)
                {
                    strMsg = m_ResourceManager.GetString("RegExpired");
                }
                else if (nDaysDiff >= 60 && nDaysDiff < 90)
                {
                    strMsg = m_ResourceManager.GetString("NeedToReg");
                    strMsg += " ";
                    strMsg += System.Convert.ToString(90 - nDaysDiff);
                    strMsg += " ";
                    strMsg += m_ResourceManager.GetString("NeedToReg2");
                }

                if (strMsg != null)
                {
                    if (MessageBox.Show(strMsg, RALNEVOTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        AutoRegSite();
                    }
                    if (Edit_Agency())
                    {
                        dtIdAgencyDate = DateTime.Now;
                        AgencyExpirary.Text = dtIdAgencyDate.ToLongDateString();
                        StoreRALNEVOIniInfo();
                    }
                }
            }
            // Without a machine id or password the user either generates and activates a new one
            // (Yes) or types an existing one (No).
            if (iMode > 0 && (IdMachine.Length == 0 || PwdMachine.Length == 0))
            {
                if (MessageBox.Show(m_ResourceManager.GetString("GotoGenId"), RALNEVOTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (Generate_MachineId())
                    {
                        if (Activate_MachineId())
                        {
                            dtIdMachineDate = DateTime.Now;
                            MachineExpirary.Text = dtIdMachineDate.ToLongDateString();
                            StoreRALNEVORegistryInfo(RegUpdate.enForMachine);
                        }
                    }
                }
                else
                {
                    if (Edit_MachineId())
                    {
                        dtIdMachineDate = DateTime.Now;
                        MachineExpirary.Text = dtIdMachineDate.ToLongDateString();
                        StoreRALNEVORegistryInfo(RegUpdate.enForMachine);
                    }
                }
            }
            else if (iMode > 0)
            {
                // Same 90-day and 60-day thresholds for the machine: 90 or more, or no date at
                // all, reactivates without asking, while 60 to 89 asks first.
                int nDaysDiff = -1;
                if (dtIdMachineDate != DateTime.MinValue)
                {
                    DateTime dtToday = DateTime.Now;
                    nDaysDiff = (dtToday - dtIdMachineDate).Days;
                }
                bDoit = false;
                if (nDaysDiff >= 90 || nDaysDiff == -1)
                {
                    bDoit = true;
                }
                else if (nDaysDiff >= 60 && nDaysDiff < 90)
                {
                    string strMsg = null;
                    strMsg = m_ResourceManager.GetString("NeedToRegMachine");
                    strMsg += " ";
                    strMsg += System.Convert.ToString(90 - nDaysDiff);
                    strMsg += " ";
                    strMsg += m_ResourceManager.GetString("NeedToRegMachine2");

                    if (MessageBox.Show(strMsg, RALNEVOTitle, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                    {
                        bDoit = true;
                    }
                }
                if (bDoit)
                {
                    if (Activate_MachineId())
                    {
                        dtIdMachineDate = DateTime.Now;
                        MachineExpirary.Text = dtIdMachineDate.ToLongDateString();
                        StoreRALNEVORegistryInfo(RegUpdate.enForMachine);
                    }
                }
            }
            // Each mode runs one task: 1 send batch, 2 errors, 3 statement, 4 website, 5 SYRA
            // send, 6 eligibility, 7 calculation explanations; other values run nothing.
            if (iMode == 1)
                ProcessBatchFile();
            else if (iMode == 2)
                Request_Errors("01");
            else if (iMode == 3)
                Request_StatementOfAccounts("01");
            else if (iMode == 4)
                RALNEVOExtraNetSite();
            else if (iMode == 5)
                ProcessSYRABatch();
            else if (iMode == 6)
                Request_Eligibility("01");
            else if (iMode == 7)
                Explain_Calculations("01");

            // Batch modes end the program here; mode 0 and negative values leave the form open.
            if (iMode > 0)
				Close();
		}
		/// <summary>
		/// Loads stored credentials into the fields and text boxes, and in batch modes disables the
		/// buttons that edit or renew credentials.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
            // The order matters: the registry branch clears the agency fields, and the INI read
            // that follows refills them.
            RetrieveRALNEVORegistryInfo();
            RetrieveRALNEVOIniInfo();

            // PasswordChar set to char 0 shows the text in clear; this happens only in editing
            // mode with the "ROBIN" flag.
            if (iMode == 0 && strExtraFlag == "ROBIN")
            {
                txtAgencyIdUtil.PasswordChar = (char)0;
                txtAgencyIdPwd.PasswordChar = (char)0;
                txtMachineIdOldPwd.PasswordChar = (char)0;
                txtMachineIdPwd.PasswordChar = (char)0;
            }

			// The agency number shown comes from the command line when given, otherwise from the
			// user id without its first three characters.
			if(strIdAgency.Length > 0)
				txtAgencyId.Text = strIdAgency;
			else if(IdAgencyUtil.Length > 0)
				txtAgencyId.Text = IdAgencyUtil.Substring(3,IdAgencyUtil.Length-3);
				
			txtAgencyIdUtil.Text = IdAgencyUtil;
			txtAgencyIdPwd.Text = PwdAgency;
			
			txtMachineId.Text = IdMachine;
			txtMachineIdOldPwd.Text = OldPwdMachine;
			txtMachineIdPwd.Text = PwdMachine;

			AgencyExpirary.Text = dtIdAgencyDate.ToLongDateString();
			MachineExpirary.Text = dtIdMachineDate.ToLongDateString();
            // With these buttons off, StartRALNEVO alone drives renewal in batch modes.
            if (iMode > 0)
            {
                GenerateMachineId.Enabled = false;
                ActivateMachineId.Enabled = false;
                EditAgency.Enabled = false;
                EditMachineId.Enabled = false;
            }
		}

		/// <summary>
		/// Starts the workflow on the first activation or first showing only; the static flag is
		/// cleared before the call, so nested activations from dialogs do nothing.
		/// </summary>
		private void Form1_Activated(object sender, System.EventArgs e)
		{	
			if(init_once == true)
			{
				// Repaints the form before StartRALNEVO opens any modal dialog over it.
				this.Refresh();
				init_once = false;
				StartRALNEVO();
			}
		}

		/// <summary>
		/// Stamps today as the agency date and saves to windent.ini only when the dialog is
		/// confirmed.
		/// </summary>
		private void Edit_Agency(object sender, System.EventArgs e)
		{
			if(Edit_Agency())
			{
				dtIdAgencyDate = DateTime.Now ;
				AgencyExpirary.Text = dtIdAgencyDate.ToLongDateString();
				StoreRALNEVOIniInfo();
			}
		}
		/// <summary>
		/// Opens the agency dialog prefilled with the current values; OK copies the new user id and
		/// password into the fields and text boxes.
		/// </summary>
		bool Edit_Agency()
		{
			RalnevoInfo objDialog = new RalnevoInfo(IdAgencyUtil, PwdAgency);
			objDialog.ShowDialog();
			DialogResult dlgResult = objDialog.DialogResult ;
			if (dlgResult == DialogResult.OK)
			{
				IdAgencyUtil = objDialog.GetAgencyUtilId();
				PwdAgency = objDialog.GetAgencyUtilPwd();
				txtAgencyIdUtil.Text = IdAgencyUtil;
				txtAgencyIdPwd.Text = PwdAgency;
				// Derives the agency number shown; an id shorter than three characters throws
				// here.
				txtAgencyId.Text = IdAgencyUtil.Substring(3, IdAgencyUtil.Length-3);
                return true;
			}
            return false;
		}

		/// <summary>
		/// On confirmation, dates the machine id today and saves it to the registry or station.ini.
		/// </summary>
		private void Edit_MachineId(object sender, System.EventArgs e)
		{
			if(Edit_MachineId())
			{
				dtIdMachineDate = DateTime.Now;
				MachineExpirary.Text = dtIdMachineDate.ToLongDateString();
                StoreRALNEVORegistryInfo(RegUpdate.enForMachine);
			}
		}
		/// <summary>
		/// Lets the user type the machine id and both passwords; OK replaces all three fields and
		/// text boxes at once.
		/// </summary>
		bool Edit_MachineId()
		{
			RalnevoMachineId objDialog = new RalnevoMachineId(IdMachine, PwdMachine, OldPwdMachine);
			objDialog.ShowDialog();
			DialogResult dlgResult = objDialog.DialogResult ;
			if (dlgResult == DialogResult.OK)
            {
                IdMachine = objDialog.GetMachineId();
                PwdMachine = objDialog.GetMachinePwd();
                OldPwdMachine = objDialog.GetMachineOldPwd();

                txtMachineId.Text = IdMachine;
                txtMachineIdOldPwd.Text = OldPwdMachine;
                txtMachineIdPwd.Text = PwdMachine;
                return true;
            }
            return false;
		}
	
		/// <summary>
		/// Encrypts the UTF-16 bytes of the text with RijndaelManaged's defaults (128-bit blocks,
		/// CBC, PKCS7 padding) and returns Base64. Each password is stored in this form.
		/// </summary>
		private string Encrypt(string plainText)
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			ICryptoTransform encryptor = rijndael.CreateEncryptor(key, iv);

			// Convert the clear text into a byte array
			byte[] clearText = System.Text.Encoding.Unicode.GetBytes(plainText);

			// Use the transform on the clear text
			return Convert.ToBase64String(encryptor.TransformFinalBlock(clearText, 0, clearText.Length));
		}

		/// <summary>
		/// Reverses Encrypt: Base64 to bytes, decrypt, then read UTF-16; text that is not Base64,
		/// or bytes encrypted under another key, throws to the caller.
		/// </summary>
		private string Decrypt(string encryptedText)
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			ICryptoTransform decryptor = rijndael.CreateDecryptor(key, iv);

			byte[]  cipherText = Convert.FromBase64String(encryptedText);

			// Use the transform to decrypt the bytes.
			return System.Text.Encoding.Unicode.GetString(decryptor.TransformFinalBlock(cipherText, 0, cipherText.Length));
		}

        #region EVTATEC test changes

        /// <summary>
        /// Downloads a file from the validation-file service with the machine credentials, saves it
        /// under the name the service returns, relative to the current directory, and opens it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                UseWaitCursor = true;
                ParamObtnFichValidSorti paramSOutput = new ParamObtnFichValidSorti();
                ParamObtnFichValidEntre paramEntr = new ParamObtnFichValidEntre();

                ServObtnFichValidB2BClient obtFile = new ServObtnFichValidB2BClient("BasicHttpBinding_IServObtnFichValidB2B");
                obtFile.Endpoint.Address = new System.ServiceModel.EndpointAddress(strRALNEVOServices + "RFP/NPB4_ObtnFichValidB2B_svc/ServObtnFichValidB2B.svc");
                obtFile.ClientCredentials.UserName.UserName = IdMachine;
                obtFile.ClientCredentials.UserName.Password = PwdMachine;
                // The input parameter object is sent empty.
                paramSOutput = obtFile.ObtnFichValid(paramEntr);

                // Overwrites any existing file of that name, then hands the path to the desktop
                // opener.
                File.WriteAllBytes(paramSOutput.NomFichier, paramSOutput.Donnees);
                OpenOnDesktop(paramSOutput.NomFichier);
                UseWaitCursor = false;
            }
            catch (Exception ex)
            {
                UseWaitCursor = false;
                MessageBox.Show(ex.Message + ex.StackTrace);
            }
        }


        /// <summary>
        /// Validates the XML data file against an XSD. The schema path starts empty, so the dialog
        /// always asks for both files; if either is still empty afterwards, nothing is validated.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            string strDPtmp = "";
            string strXSD = "";
            try
            {
                if (strXSD.Length == 0 || strDPFile.Length == 0)
                {
                    Validate objValid = new Validate(strDPFile, strXSD);
                    objValid.ShowDialog();
                    DialogResult dlgResult = objValid.DialogResult;
                    if (dlgResult == DialogResult.OK)
                    {
                        strDPFile = objValid.strXML;
                        strXSD = objValid.strXSD;
                    }
                }
                if (strXSD.Length == 0 || strDPFile.Length == 0)
                    return;


                bool errors = false;
                System.Xml.Schema.XmlSchemaSet schema = new System.Xml.Schema.XmlSchemaSet();
                // The schema is registered under the "urn:ralnevo-gouv-qc-ca:RFP" target
                // namespace; elements in another namespace are not checked against it.
                schema.Add("urn:ralnevo-gouv-qc-ca:RFP", strXSD);
                // Validation reads the UTF-8 copy made in the startup folder, not the original
                // file.
                CreateUTF8EncodedFile(strDPFile ,ref strDPtmp);
                System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Load(strDPtmp);
                // Each schema problem shows its own message and marks the run as failed; the
                // success box appears only when the callback never fired.
                doc.Validate(schema, (o, ex) =>
                {
                    DisplayError(ex.Message);
                    errors = true;
                });
                if (!errors)
                {
                    MessageBox.Show(strDPFile + " : Valid XML", RALNEVOTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                DisplayError(ex);
            }
        }

         /// <summary>
         /// Mode 5: converts the data file to a UTF-8 copy and sends it; an empty path does nothing
         /// and writes no results.
         /// </summary>
         private void ProcessSYRABatch()
        {
            if (strDPFile.Length > 0 )
            {
                string strTmpFile = string.Empty;
                CreateUTF8EncodedFile(strDPFile, ref strTmpFile);
                SYRASendBatch(strTmpFile);
            }
        }
        /// <summary>
        /// Sends one XML request as text through TransmettreElctrDem. Service messages, or a
        /// reception status of "2", write ERROR plus the error file, while status "1" writes the
        /// server's invoice number, an optional token, and a reply file next to the input.
        /// </summary>
        void SYRASendBatch(string xmlFile)
        {
            try
            {
                EVTATEC.TESTSINGLENMA_RecvrDem.ServGereEchgElctrB2BClient objserv = new EVTATEC.TESTSINGLENMA_RecvrDem.ServGereEchgElctrB2BClient("TEST_IServGereEchgElctrB2B");
                objserv.Endpoint.Address = new System.ServiceModel.EndpointAddress(strRALNEVOServices + "RFP/NMA5_GereEchgElctrB2B_svc/ServGereEchgElctrB2B.svc");
                objserv.ClientCredentials.UserName.UserName = IdMachine;
                objserv.ClientCredentials.UserName.Password = PwdMachine;
                strDebug = "SYRASendBatch : UserName = " + IdAgencyUtil + " Password = ****";
                ToDebug(strDebug);
                EVTATEC.TESTSINGLENMA_RecvrDem.ParamTrnsmElctrDemEntre input = new EVTATEC.TESTSINGLENMA_RecvrDem.ParamTrnsmElctrDemEntre();
                string xml = System.IO.File.ReadAllText(xmlFile);

                // The request is the file's text, so the byte-order mark written by
                // CreateUTF8EncodedFile is handled by ReadAllText.
                input.ValContXmlDemRecu = xml;

                EVTATEC.TESTSINGLENMA_RecvrDem.ParamTrnsmElctrDemSorti  output = objserv.TransmettreElctrDem(input);

                EVTATEC.TESTSINGLENMA_RecvrDem.MsgTrait[] msgtraits = output.InfoMsgTrait;
                // Any entry in InfoMsgTrait counts as a rejection; the messages are joined as
                // "IdMsg - TxtMsgFran", one per line.
                if (msgtraits.Length > 0)
                {
                    ToRALNEVOResultsFile("ERROR");
                    string msg = "";
                    foreach (EVTATEC.TESTSINGLENMA_RecvrDem.MsgTrait msgtrait in msgtraits)
                    {
                        if (msg.Length > 0) msg += "\n";
                        msg += msgtrait.IdMsg;
                        msg += " - ";
                        msg += msgtrait.TxtMsgFran;
                    }
                    ToRALNEVOErrorFile(msg);
                    DisplayError(msg);
                }
                else
                {
                    string xmlResult = output.ResulRecev;
                    XmlDocument resultdoc = new XmlDocument();
                    resultdoc.LoadXml(xmlResult);
                    string status = resultdoc.GetElementsByTagName("sta_recev")[0].InnerText.Trim();
                    // Status "2" lists every msg_expl_recev as "code - text"; a value other than
                    // "1" or "2" writes nothing at all.
                    if (status == "2")
                    {
                        string msg = "";
                        XmlNodeList msgexprecv = resultdoc.GetElementsByTagName("msg_expl_recev");
                        foreach (XmlNode node in msgexprecv)
                        {
                            string code = node["cod_msg_expl_recev"].InnerText;
                            string text = node["txt_msg_expl_recev"].InnerText;
                            if (msg.Length > 0) msg += "\n";
                            msg += code + " - " + text;
                        }
                        ToRALNEVOResultsFile("ERROR");
                        ToRALNEVOErrorFile(msg);
                        DisplayError(msg);
                    }
                    else if (status == "1")
                    {
                        // The results file starts with the RALNEVO invoice number, and the token,
                        // when present, is appended as a second line.
                        string noFactExt = "";
                        if (resultdoc.GetElementsByTagName("no_fact_ext")[0] != null)
                            noFactExt = resultdoc.GetElementsByTagName("no_fact_ext")[0].InnerText.Trim();
                        string noFactRalnevo = "";
                        if (resultdoc.GetElementsByTagName("no_fact_ralnevo")[0] != null)
                            noFactRalnevo = resultdoc.GetElementsByTagName("no_fact_ralnevo")[0].InnerText.Trim();
                        ToRALNEVOResultsFile(noFactRalnevo);
                        if (resultdoc.GetElementsByTagName("jeton_comm")[0] != null)
                        {
                            string jetonComm = resultdoc.GetElementsByTagName("jeton_comm")[0].InnerText.Trim();
                            ToRALNEVOResultsFile(jetonComm, true);
                        }
                        // The full reply is saved beside the input with "Y" before ".xml":
                        // "lot.xml" becomes "lotY.xml"; a path without ".xml" after its first
                        // character saves nothing.
                        int i = strDPFile.LastIndexOf(".xml");
                        if (i > 0)
                        {
                            string yFile = strDPFile.Insert(i, "Y");
                            ToSYRAResultsFile(xmlResult, yFile);
                        }
                    }
                }
                objserv.Close();
            }
            catch (Exception ex)
            {
                ToRALNEVOResultsFile("ERROR");
                DisplayError(ex);
            }
        }

        #endregion EVTATEC test changes end
    }
}
