/*
 * Holds the watchdog's settings, loaded from its own INI file, the game's confs.ini and the
 * command line. Load reads the fields from the INI through CIniFile and hands the same file to
 * Program.m_Missions. It then scans m_aCmdLineArgs and calls VerifyConfig, which checks that the
 * launcher and confs.ini exist and asks for them through file dialogs if not. VerifyConfig then
 * derives the log path and the console port, and Load refreshes the main window last. Save
 * rewrites the whole INI from the current fields, and it does nothing until Load has supplied a
 * path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace WatchDog
{
	public class CConfig
	{
		#region VARIABLES

		/// <summary>
		/// File names such as confs.ini and Watchdog.log are appended to this directly, so it needs
		/// a trailing separator.
		/// </summary>
		public string m_sUserdocPath { get; private set; } = null;              // path to folder of confs.ini
        public string m_sLauncher64 { get; private set; } = null;               // full path to <cod_pth>launcher64.exe
        public string m_sLauncher64Params { get; set; } = null;                 // parameters to path of launcher64.exe
        /// <summary>
        /// Set only by UpdateConsolePort, from the [Console] IP entry of confs.ini; it is 0 until
        /// then.
        /// </summary>
        public int m_iConsolePort { get; private set; }
        /// <summary>
        /// Set by VerifyConfig to Watchdog.log inside m_sUserdocPath.
        /// </summary>
        public string m_sLogFile { get; private set; }

        // Watchdog.ini/[WATCHDOG]
        //
        public string m_sLastAddMissionPath { get; set; } = "";
		/// <summary>
		/// These initial values are the defaults Load passes to CIniFile.Get, so they apply when a
		/// key is missing or is not an integer.
		/// </summary>
		public int m_iGuiLogLevel { get; set; } = 1;


		public int m_WinPosLeft { get; set; } = 50;
		public int m_WinPosTop { get; set; } = 50;


		// Watchdog.ini/[SERVER]
		//

		public bool m_bExecBeforeLaunch;
        /// <summary>
        /// VerifyConfig sets m_bExecBeforeLaunch to false when this path is empty or the file does
        /// not exist.
        /// </summary>
        public string m_sExecBeforeLaunch = "";
        public string m_sExecBeforeLaunchParams = "";

        private int _iAddMissionName;
		public int m_iAddMissionName 
		{
			get { return _iAddMissionName; }		// 0 = title only, 1 = filename only, 2 = title & file, 3 = date & title, 4 = date & title & file
			// Every assignment is clamped to 0..4, including the value read in Load: 7 becomes 4
			// and -1 becomes 0.
			internal set { _iAddMissionName = Math.Max(0, Math.Min(4, value)); }
		}



		// Watchdog.ini/[SERVERCOMMANDS]
		//
		public List<string> m_lstServerCommands = new List<string>();


		// Watchdog.ini/[MISSIONS] - maintained by CMissionList itself




		// Command Line parameters
		//

		// -autostart
		public bool m_bCmdAutoStart { get; internal set; } = false;


		/// <summary>
		/// Must be set before Load, because LoadCmdLineArgs reads its Length.
		/// </summary>
		public string[] m_aCmdLineArgs;



		// Ini-File path and name
		protected string m_sIniFile = null;



		// Server timeouts
		// Section names in Ini-File
		public const string sSectMissions = "MISSIONS";


		/// <summary>
		/// Wait times in seconds. Load overrides each one from [SECTOWAITFOR] and keeps these
		/// values when a key is missing.
		/// </summary>
		public class CSecToWait
		{
			// use 2 minutes if large maps/huge spitfire map
			public int MissLoad = 60;

			// this number will increase for very large maps to wait for the game-server start (some seconds)
			public int BattleStart = 20;
	
			// wait 10 or more seconds for server to execute "local host adminlogin ...
			public int ServerCommand = 10;

		};

		public CSecToWait m_SecToWait;


		#endregion


		#region CTorDTor

		//--------------------
		// Constructor
		//--------------------
		public CConfig()
		{
			// Goes through the clamping setter; 4 is the value Load falls back on when
			// AddMissionName is absent.
			m_iAddMissionName = 4;
			m_SecToWait = new CSecToWait();
		}


		#endregion


		#region ConfigureAndVerify

		//-----------------------
		// Config.ConfigureLauncher64
		//-----------------------
		public bool ConfigureLauncher64()
		{
            OpenFileDialog selectLauncher64 = new OpenFileDialog();
            selectLauncher64.Filter = "launcher64.exe|launcher64.exe";

            // The dialog opens in the folder of the current path, and its filter admits only a
            // file with this exact name.
            selectLauncher64.InitialDirectory = GetValidPathOrEmpty(m_sLauncher64);

            selectLauncher64.FilterIndex = 1;
            // Only OK changes the path. Cancel returns false, which makes VerifyConfig, and with
            // it Load, fail.
            if (selectLauncher64.ShowDialog() == DialogResult.OK)
            {
                m_sLauncher64 = selectLauncher64.FileName;
                return true;
            }
			else
			{
				return false;
			}
		}

        public bool ConfigureExecBeforeLaunch()
        {
            OpenFileDialog selectExecBeforeLaunch = new OpenFileDialog();

            selectExecBeforeLaunch.Filter = "Executables|*.bat;*.cmd;*.exe|All files (*.*)|*.*";
            selectExecBeforeLaunch.InitialDirectory = GetValidPathOrEmpty(m_sExecBeforeLaunch);

            selectExecBeforeLaunch.FilterIndex = 1;
            if (selectExecBeforeLaunch.ShowDialog() == DialogResult.OK)
            {
                m_sExecBeforeLaunch = selectExecBeforeLaunch.FileName;
                return true;
            }
            else
            {
                return false;
            }
        }

        //-----------------------
        // Config.ConfigureUserDoc
        //-----------------------
        public bool ConfigureUserDoc()
		{
			OpenFileDialog selectUserDoc = new OpenFileDialog();
			selectUserDoc.Filter = "confs.ini|confs.ini";

			selectUserDoc.InitialDirectory = GetValidPathOrEmpty(m_sUserdocPath);

			selectUserDoc.FilterIndex = 1;
			if (selectUserDoc.ShowDialog() == DialogResult.OK)
			{
				// A trailing directory separator is added to match the convention of m_sUserdocPath.
				m_sUserdocPath = Path.GetDirectoryName(selectUserDoc.FileName) + Path.DirectorySeparatorChar;
				return true;
			}
			else
			{
				return false;
			}
		}


		#endregion


		#region Load and Save

		//-----------------------
		// Config.Load
		//-----------------------
		public bool Load(string sIniFile)
		{
			m_sIniFile = sIniFile;

			CIniFile iniFile = new CIniFile();
			iniFile.Load(m_sIniFile, System.Text.Encoding.UTF8);

			// A built-in default under the user's Personal folder, used only when [SERVER]
			// UserdocPath is absent from the INI.
			m_sUserdocPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\1C SoftClub\il-2 sturmovik cliffs of dover\";

			m_sLastAddMissionPath = iniFile.Get("WATCHDOG", "LastAddMissionPath", "");
			m_iGuiLogLevel = iniFile.Get("WATCHDOG", "GuiLogLevel", m_iGuiLogLevel);

			m_WinPosLeft = iniFile.Get("WATCHDOG", "WinPosLeft", m_WinPosLeft);
			m_WinPosTop = iniFile.Get("WATCHDOG", "WinPosTop", m_WinPosTop);



			m_sUserdocPath = iniFile.Get("SERVER", "UserdocPath", m_sUserdocPath);
			// The hard-coded path applies only when the key is missing; VerifyConfig asks for the
			// file if it does not exist.
			m_sLauncher64 = iniFile.Get("SERVER", "launcher64", @"C:\Program Files (x86)\steam\steamapps\common\IL-2 Sturmovik Cliffs of Dover Blitz\launcher64.exe");
			m_sLauncher64Params = iniFile.Get("SERVER", "launcher64Params", "");


            m_bExecBeforeLaunch = iniFile.Get("SERVER", "DoExecBeforeLaunch", false);
            m_sExecBeforeLaunch = iniFile.Get("SERVER", "ExecBeforeLaunch", "");
            m_sExecBeforeLaunchParams = iniFile.Get("SERVER", "ExecBeforeLaunchParams", "");



			// Read through the clamping setter, so stored values outside 0..4 are limited to that
			// range.
			m_iAddMissionName = iniFile.Get("SERVER", "AddMissionName", m_iAddMissionName);


			// [SERVERCOMMANDS]
			string[] cmds = iniFile.GetVariables("SERVERCOMMANDS");
			// Only the values are used, not the key names, taken in the order their keys first
			// appear. They are appended to m_lstServerCommands.
			foreach (string sKey in cmds)
			{
				string cmd = iniFile.Get("SERVERCOMMANDS", sKey, "");
				if (!String.IsNullOrEmpty(cmd))
				{ 
					m_lstServerCommands.Add(cmd);
				}
			}

			
			// Time to wait for mission load/server start (only for Watchdog)
			m_SecToWait.MissLoad = iniFile.Get("SECTOWAITFOR", "MissLoad", m_SecToWait.MissLoad);
			m_SecToWait.BattleStart = iniFile.Get("SECTOWAITFOR", "BattleStart", m_SecToWait.BattleStart);
			m_SecToWait.ServerCommand = iniFile.Get("SECTOWAITFOR", "ServerCommand", m_SecToWait.ServerCommand);


			// Missions
			Program.m_Missions.Load(iniFile);


			LoadCmdLineArgs();

			// A failed verification returns before the GUI refresh, and the values read so far
			// stay in the fields.
			if (!VerifyConfig())
				return false;


			// Refresh GUI
			Program.m_MainWindow.LoadSettingsIntoGui();

			return true;
		}

		private void LoadCmdLineArgs()
		{
			for (int x = 0; x < m_aCmdLineArgs.Length; x++)
			{
				// The match ignores case, so -AutoStart also sets m_bCmdAutoStart; all other
				// arguments are ignored.
				if (String.Equals(m_aCmdLineArgs[x], "-autostart", StringComparison.OrdinalIgnoreCase))
					m_bCmdAutoStart = true;
			}			
		}


		//-----------------------
		// Config.Save
		//-----------------------
		public void Save()
		{
			// m_sIniFile is set only by Load, so a Save before Load writes nothing.
			if (m_sIniFile == null)
				return;

            // Maybe we got renamed ...
			File.Delete(m_sIniFile);

			CIniFile iniFile = new CIniFile();
			// Create leaves an empty file loaded. Each Set below appends its section the first
			// time that section is used, so sections are written in the order they are first set.
			iniFile.Create(m_sIniFile, System.Text.Encoding.UTF8);

			iniFile.Set("WATCHDOG", "LastAddMissionPath", m_sLastAddMissionPath);
			iniFile.Set("WATCHDOG", "GuiLogLevel", m_iGuiLogLevel);

			iniFile.Set("WATCHDOG", "WinPosLeft", m_WinPosLeft);
			iniFile.Set("WATCHDOG", "WinPosTop", m_WinPosTop);

			iniFile.Set("SERVER", "UserdocPath", m_sUserdocPath);
			iniFile.Set("SERVER", "launcher64", m_sLauncher64);
			iniFile.Set("SERVER", "launcher64Params", m_sLauncher64Params);
			iniFile.Set("SERVER", "AddMissionName", m_iAddMissionName);

            iniFile.Set("SERVER", "DoExecBeforeLaunch", m_bExecBeforeLaunch);
            iniFile.Set("SERVER", "ExecBeforeLaunch", m_sExecBeforeLaunch);
            iniFile.Set("SERVER", "ExecBeforeLaunchParams", m_sExecBeforeLaunchParams);


			// [SERVERCOMMANDS]
			iniFile.DeleteSection("SERVERCOMMANDS");
			// Keys are cmd plus the list index, so an empty entry leaves a gap: entries A, "", B
			// are written as cmd0=A and cmd2=B. Load reads back values without regard to key
			// names.
			for (int x = 0; x < m_lstServerCommands.Count; x++)
			{
				string cmd = m_lstServerCommands[x];
				if (!String.IsNullOrEmpty(cmd))
				{
					iniFile.Set("SERVERCOMMANDS", "cmd" + x, cmd);
				}
			}

			// Time to wait for mission load/server start (only for Watchdog)
			iniFile.Set("SECTOWAITFOR", "MissLoad", m_SecToWait.MissLoad);
			iniFile.Set("SECTOWAITFOR", "BattleStart", m_SecToWait.BattleStart);
			iniFile.Set("SECTOWAITFOR", "ServerCommand", m_SecToWait.ServerCommand);



			Program.m_Missions.Save(iniFile);

			// Only this call writes to disk; every Set above changed the in-memory lines only.
			iniFile.SaveFile();
		}

		#endregion


		#region Verify

		//-----------------------
		// Verify
		//-----------------------
		private bool VerifyConfig()
		{
			// Look for Cliffs of Dovers launcher64.exe
			if (!File.Exists(m_sLauncher64))
			{
				System.Windows.Forms.MessageBox.Show("Cannot find Cliffs of Dover's launcher64.exe in\n\n[" + Path.GetDirectoryName(m_sLauncher64) + "]\n\nPlease locate it in the next dialog.", "Watchdog 2.0.7");

				// Cancelling the dialog returns false, and Load stops before the GUI refresh.
				if (!ConfigureLauncher64())
					return false;
			}


			// Look for Cliffs of Dovers CONFS.INI
			if (!File.Exists(m_sUserdocPath + "confs.ini"))
			{
				System.Windows.Forms.MessageBox.Show("Cannot find Cliffs of Dover's confs.ini in\n\n[" + m_sUserdocPath + "]\n(Maybe there's a symbolic link in the path?)\n\nPlease locate it in the next dialog.", "Watchdog 2.0.7");

					if (!ConfigureUserDoc())
						return false;
			}


			// we got paths
			m_sLogFile = m_sUserdocPath + @"Watchdog.log";


			// Look for Cliffs of Dovers CONFS.INI Console-Config
			// Sets Config.m_iConsolePort
			UpdateConsolePort();


			// update config
			if (String.IsNullOrEmpty(m_sExecBeforeLaunch) || !File.Exists(m_sExecBeforeLaunch))
				m_bExecBeforeLaunch = false;


			// That's it
			return true;
		}

		#endregion

		
		#region ReadAnyXmls


		//-----------------------
		// UpdateConsolePort
		//-----------------------

		public bool UpdateConsolePort()
		{
			// Public, and it re-reads confs.ini on every call.
			if (!File.Exists(m_sUserdocPath + "confs.ini"))
			{
				System.Windows.Forms.MessageBox.Show("Cannot find Cliffs of Dover's confs.ini in\n\n[" + m_sUserdocPath + "]", "Watchdog 2.0.7");
				return false;
			}

			// Read Console-Section
			CIniFile myConfsIni = new CIniFile();
			// confs.ini is read as UTF-8, as Watchdog's own INI is.
			myConfsIni.Load(m_sUserdocPath + "confs.ini", System.Text.Encoding.UTF8);

			// The IP key of the [Console] section holds the port number; a missing or non-numeric
			// entry reads as 0.
			m_iConsolePort = myConfsIni.Get("Console", "IP", 0);

			// add entry
			if (m_iConsolePort == 0)
			{
				// 8888 is written back into confs.ini so later reads find it. SaveFile rewrites
				// that whole file from its loaded lines.
				m_iConsolePort = 8888;
				myConfsIni.Set("Console", "IP", m_iConsolePort);
				myConfsIni.SaveFile();

				System.Windows.Forms.MessageBox.Show("Cliffs of Dover's confs.ini lacked [Console] IP=#### entry. Created with '" + m_iConsolePort + "'.", "Watchdog 2.0.7");
			}

			return true;
		}

		protected string GetValidPathOrEmpty(string sPath)
		{
			try
			{
				// Returns the folder of a file path. Malformed paths throw and fall back to an
				// empty string, and a null input yields null.
				sPath = Path.GetDirectoryName(sPath);
			}
			catch (Exception)
			{
				// Bad path or no path.
				sPath = "";
			}
			return sPath;
		}



		#endregion
	}

}
