/*
 * Launches, drives, checks and stops the Launcher64 server process. StartServer writes the mission
 * name into confs.ini, runs an optional pre-launch program, and starts the launcher with
 * "-server". It then opens a CComServer console connection and sends the configured commands, the
 * mission load and the battle start in that order, each waiting for an expected reply. Any failing
 * step disconnects and calls StopServer. StopServer asks the server to quit over the console and
 * falls back to KillServer if a Launcher64 process remains. All settings come from the shared
 * Program.m_Config, and progress goes to Program.m_Log.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace WatchDog
{
    public class CCtrlServer
    {
        /// <summary>
        /// Returns true without running anything when the option is off or the file does not exist.
        /// Returns false only if starting or waiting for the program throws.
        /// </summary>
        protected static bool ExecBeforeLaunch()
        {
            if (!Program.m_Config.m_bExecBeforeLaunch || !File.Exists(Program.m_Config.m_sExecBeforeLaunch))
            {
                return true;
            }

            ProcessStartInfo StartupInfo = new ProcessStartInfo(Program.m_Config.m_sExecBeforeLaunch);
            // The working directory is the program's own folder.
            StartupInfo.WorkingDirectory = Path.GetDirectoryName(Program.m_Config.m_sExecBeforeLaunch);
            StartupInfo.Arguments = Program.m_Config.m_sExecBeforeLaunchParams;

            Program.m_Log.Add(0, "Execute Before Launch: " + Program.m_Config.m_sExecBeforeLaunch);

            try
            {
                Process ExecBeforeLaunchProcess = Process.Start(StartupInfo);
                // Blocks until the program exits, so the server launch in StartServer begins only
                // after it has finished.
                ExecBeforeLaunchProcess.WaitForExit();
                ExecBeforeLaunchProcess.Dispose();
                Program.m_Log.Add(1, "done");
            }
            catch (Exception ex)
            {
                Program.m_Log.Add(0, "FAIL " + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get throws for an out-of-range idxMission before anything is launched, because that call
        /// sits outside the try. Returns true only when every server command, the mission load and
        /// the battle start received their expected replies.
        /// </summary>
        public static bool StartServer(int idxMission)
		{
			ProcessStartInfo StartupInfo = new ProcessStartInfo(Program.m_Config.m_sLauncher64);
			StartupInfo.WorkingDirectory = Path.GetDirectoryName(Program.m_Config.m_sLauncher64);
			StartupInfo.Arguments = "-server " + Program.m_Config.m_sLauncher64Params;
            CMission Mission = Program.m_Missions.Get(idxMission);
            CComServer ComServer = null;
            Process Launcher64Process = null;

			UpdateConfsIni(Mission);
            // A failing pre-launch program returns false before any server process is started.
            if (!ExecBeforeLaunch())
                return false;

			Program.m_Log.Add(0, "*** Start Server ***");
			Program.m_Log.Add(1, "Starting ...");

			try
			{
				Launcher64Process = Process.Start(StartupInfo);
				// Disposing the Process object releases only this handle; the server process keeps
				// running.
				Launcher64Process.PriorityClass = ProcessPriorityClass.High;				
				Launcher64Process.Dispose();
				Application.DoEvents();
				// The pumps around the one-second pause keep the window processing messages while
				// the server starts, before the console connection is opened.
				Thread.Sleep(1000);
				Application.DoEvents();
				ComServer = new CComServer();

				
				// On each failure branch the connection is closed first. StopServer then opens its
				// own connection and kills the process if it keeps running.
				if (!SendServerCommands(ComServer))
				{
					ComServer.Disconnect();
					StopServer();
					return false;
				}

				Application.DoEvents();

				if (LoadMission(Mission, ComServer))
				{
					Application.DoEvents();
					if (StartBattle(ComServer))
					{
						Application.DoEvents();
						// On success only the console connection is closed; the server stays up.
						ComServer.Disconnect();
					}
					else
					{
						ComServer.Disconnect();
						StopServer();
						return false;
					}
				}
				else
				{
					ComServer.Disconnect();
					StopServer();
					return false;
				}
			}
			catch (Exception ex)
			{
				Program.m_Log.Add(0, "FAIL " + ex.Message);

				// Cleanup depends on how far the try got: the connection is closed only if it was
				// created, and StopServer runs only if the launcher was started.
				if (ComServer != null)
				{
					ComServer.Disconnect();
				}
				if (Launcher64Process != null)
				{
					StopServer();
				}
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sends "battle stop" and "exit" over a fresh connection, waits for output, and after half
		/// a second checks for a remaining Launcher64 process to kill. Returns true in every case.
		/// </summary>
		public static bool StopServer()
		{

			Program.m_Log.Add(0, "*** Stop Server ***");
			Program.m_Log.Add(5, "Connecting...");
			CComServer ComServer = new CComServer();
			Program.m_Log.Add(0, "Stopping battle...");

			ComServer.SendText("\nbattle stop\nexit\n", -1);
			Program.m_Log.Add(0, "Waiting for server to stop...");
			ComServer.WaitForData(10, 1000, true);			
			ComServer.Disconnect();

			Thread.Sleep(500);

			if (!IsServerRunning())
			{
				Program.m_Log.Add(0, "Server stopped");
			}
			else
			{
				Program.m_Log.Add(0, "Server did not stop, killing it..");
				KillServer();
			}

			return true;
		}

		/// <summary>
		/// True if any process named Launcher64 has not exited and its main module is
		/// launcher64.exe, compared case-insensitively. A process whose details throw on access is
		/// skipped and does not count as running.
		/// </summary>
		public static bool IsServerRunning()
		{
			bool bResult = false;

			Process[] ProcessesCopy = Process.GetProcessesByName("Launcher64");
			
			foreach( Process Proc in ProcessesCopy)
			{
				if (Proc != null)
				{
					try
					{
						if (!Proc.HasExited && Proc.MainModule != null && Proc.MainModule.ModuleName != null && Proc.MainModule.ModuleName.ToLower() == "launcher64.exe")
						{
							bResult = true;
						}
					}
					catch (Exception)
					{
					}
					Proc.Close();
					Proc.Dispose();	
				}
			}

			System.GC.Collect();

			return bResult;
		}


		/// <summary>
		/// The first pass flags the server when its suspended waiting threads reach 75% of all its
		/// threads. If no process was flagged but one was found, a second pass checks the windows
		/// of idFound, the last matching process seen.
		/// </summary>
		public static bool IsServerOnError()
		{
			bool bResult = false;
			bool bFound = false;
			int idFound = 0;

			Process[] ProcessesCopy = Process.GetProcesses();
			
			foreach( Process Proc in ProcessesCopy)
			{
				try
				{
					if (Proc.ProcessName == "Launcher64" && Proc.MainModule.ModuleName.ToLower() == "launcher64.exe")
					{
						idFound = Proc.Id;
						bFound = true;
						int thrdsTotal = Proc.Threads.Count;
						int thrdsWaiting = 0;
						foreach (ProcessThread t in Proc.Threads)
						{
							if (t.ThreadState == System.Diagnostics.ThreadState.Wait && t.WaitReason == ThreadWaitReason.Suspended)
							{
								thrdsWaiting++;
							}
						}
						// The comparison is against a double. With 12 threads, 9 suspended gives 9
						// >= 9.0 and flags the server. With 4 threads, 3 suspended is enough. With
						// 0 threads, 0 >= 0 also flags it.
						if (thrdsWaiting >= (thrdsTotal * 0.75))
						{
							Program.m_Log.Add(0, "Server on error: More than 75% of threads in state Wait and Suspended");
							bResult = true;
							break;
						}
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					Proc.Close();
					Proc.Dispose();
				}
			}

			System.GC.Collect();

			if (!bResult & bFound)
			{
				// extra detection: check all windows of this process if any window class is "#32770"
				EnumServerWindows EnumWin = new EnumServerWindows();
				EnumWin.CollectWindows(idFound);
				foreach (string st in EnumWin.m_lstWindowClassNames)
				{
					if (st.ToLower().Contains("#32770"))
					{
						Program.m_Log.Add(0, "Server on error: Window's class name contains'#32770'");
						bResult = true;
						break;
					}
				}

				// also check all windows of this process if one doesn't have "\launcher64.exe" in the name
				foreach (string st in EnumWin.m_lstWindowNames)
				{
					// Any window of the process whose title lacks "\launcher64.exe" flags the
					// server, including a window with an empty title.
					if (!st.ToLower().Contains("\\launcher64.exe"))
					{
						Program.m_Log.Add(0, "Server on error: name of a window of the process does not contain '\\launcher64.exe'");
						bResult = true;
						break;
					}
				}
			}
			return bResult;
		}

		/// <summary>
		/// Matches on the main module name only, whatever the process name. Processes whose module
		/// cannot be read throw and are skipped, and each Process object is released in finally.
		/// </summary>
		public static void KillServer()
		{
			Program.m_Log.Add(0, "Attempting to kill launcher64.exe ...");

			Process[] ProcessesCopy = Process.GetProcesses();
			foreach (Process Proc in ProcessesCopy)
			{
				try
				{
					if (Proc.MainModule.ModuleName.ToLower() == "launcher64.exe")
					{
						Proc.Kill();
						Program.m_Log.Add(0, "... launcher64.exe killed!");
					}
				}
				catch (Exception)
				{
				}
				finally
				{
					Proc.Close();
					Proc.Dispose();
				}
			}

			System.GC.Collect();
		}

		private static bool LoadMission(CMission Mission, CComServer ComServer)
		{
			// m_sMisFile is the path relative to the user-document folder, as CMissionList stores
			// it.
			string sCommand = "\nmissLoad \"" + Mission.m_sMisFile + "\"\n";
			Program.m_Log.Add(0, "Loading Mission '" + Path.GetFileName(Mission.m_sMisFile) + "' ...");

			// Succeeds only if "Mission loaded." arrives within the MissLoad seconds.
			return ComServer.SendExpect(sCommand, "Mission loaded.", Program.m_Config.m_SecToWait.MissLoad);
		}

		private static bool StartBattle(CComServer ComServer)
		{
			Program.m_Log.Add(0, "Starting battle ...");
			// Either reply text counts as success within the BattleStart wait.
			return ComServer.SendExpectOr("battle start\n", "Battle begins!", "Battle starting...\r\nok", Program.m_Config.m_SecToWait.BattleStart);
		}

		/// <summary>
		/// Returns true at once for an empty list. Otherwise each command must be answered by a
		/// "&gt;" prompt within ServerCommand seconds, and the first failure stops the loop.
		/// </summary>
		private static bool SendServerCommands(CComServer ComServer)
		{
			if (0 >= Program.m_Config.m_lstServerCommands.Count)
			{
				return true;
			}

			Program.m_Log.Add(0, "Sending server commands ...");

			foreach (String cmd in Program.m_Config.m_lstServerCommands)
			{
				Application.DoEvents();
				Program.m_Log.Add(0, "... Command: " + cmd);
				if (!ComServer.SendExpect(cmd + "\n", ">", Program.m_Config.m_SecToWait.ServerCommand))
				{
					Program.m_Log.Add(0, "FAIL: sending command");
					return false;
				}
			}

			Program.m_Log.Add(0, "... done");

			return true;
		}

		/// <summary>
		/// A zero m_iAddMissionName leaves confs.ini untouched. Otherwise n is that setting: with n
		/// = 2 and "missions\Big_Raid.mis", key serverInfo2 in section NET becomes "Mission: Big
		/// Raid".
		/// </summary>
		protected static void UpdateConfsIni(CMission Mission)
		{
			if (Program.m_Config.m_iAddMissionName == 0)
			{
				return;
			}

			CIniFile IniFile = new CIniFile();				
			// The path is joined by concatenation, so m_sUserdocPath must end with a separator.
			IniFile.Load(Program.m_Config.m_sUserdocPath + "confs.ini", Encoding.UTF8);

			string sSetting = "serverInfo" + Program.m_Config.m_iAddMissionName.ToString();
			string sMisPrefix = "Mission: ";
			string sMisName = Path.GetFileNameWithoutExtension(Mission.m_sMisFile).Replace("_", " ");

			Program.m_Log.Add(0, "Writing mission name to confs.ini, [NET] " + sSetting);

			IniFile.Set("NET", sSetting, sMisPrefix + sMisName);
			IniFile.SaveFile();
		}

		/// <summary>
		/// Collects the class names and titles of the top-level windows owned by one process id.
		/// The two lists are filled together, so their entries stay index-aligned.
		/// </summary>
		private class EnumServerWindows
		{
			public delegate bool EnumWindowsProc(IntPtr hWnd, ref int ProcessToSearch);

			[DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
			public static extern bool EnumWindows(EnumWindowsProc callback, ref int ProcessToSearch);

			[DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
			private static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

			[DllImport("user32.dll", CharSet = CharSet.Auto)]
			public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

			[DllImport("user32.dll", SetLastError = true)]
			static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

			public List<string> m_lstWindowNames = new List<string>();
			public List<string> m_lstWindowClassNames = new List<string>();

			public void CollectWindows(int ProcessToSearch)
			{
				EnumWindows(new EnumWindowsProc(EnumProc), ref ProcessToSearch);
			}

			protected bool EnumProc(IntPtr hWnd, ref int ProcessToSearch)
			{
				uint ProcessIdOfThisWindow = 0;
				GetWindowThreadProcessId(hWnd, out ProcessIdOfThisWindow);

				// Windows of other processes are skipped. Returning true keeps EnumWindows going
				// through every top-level window.
				if (ProcessIdOfThisWindow == ProcessToSearch)
				{
					// Names longer than the 1024-character buffers are truncated.
					StringBuilder ClassName = new StringBuilder(1024);
					GetClassName(hWnd, ClassName, ClassName.Capacity);
					m_lstWindowClassNames.Add(ClassName.ToString());

					StringBuilder WindowName = new StringBuilder(1024);
					GetWindowText(hWnd, WindowName, WindowName.Capacity);
					m_lstWindowNames.Add(WindowName.ToString());
				}
				return true;
			}
		}
    }
}
