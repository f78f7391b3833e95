/*
 * Runs a single-instance Windows Forms app that tracks two global flags, whether a server is
 * running and whether the watchdog is active. Start, stop and restart requests check these flags,
 * queue a named WorkerTask on the main window's m_WorkerTasks, and the SetServer* methods record
 * each state change and notify the window. m_MainWindow must exist before any of these methods
 * run, since every path dereferences it.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace WatchDog {
	static class Program {

		public static CConfig		m_Config		= new CConfig();
		public static CLog			m_Log			= new CLog();
		public static MainWindow	m_MainWindow	= null;

		public static CMissionList	m_Missions		= new CMissionList();

		public const string		m_sAppName = "Watchdog";
		public const string		m_sAppVersion = "2.0.7";

		/// <summary>
		/// Private setters mean only the Set* methods below change these flags, and each change is
		/// passed on to the window.
		/// </summary>
		public static bool		m_bServerRunning { get; private set; }
		public static bool		m_bWatchDogActive { get; private set; }

		//-----------------------------------------------------------------------------

		[STAThread]
		static void Main(string[] args) {
			bool bAppCreated;

			// Initial ownership is requested; bAppCreated is false when another process already
			// created the named mutex, and the using block holds it until the message loop ends.
			using (Mutex AppMutex = new Mutex(true, "MyApplicationName", out bAppCreated)) {
				if (!bAppCreated) {
					MessageBox.Show(m_sAppName + " is already running.\nPlease check your system tray.", m_sAppName + " " + m_sAppVersion, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}

				m_Config.m_aCmdLineArgs = args;

				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				m_MainWindow = new MainWindow();
				Application.Run(m_MainWindow);

				// Runs only after Application.Run returns, that is, once the main window has
				// closed.
				m_Config.Save();
			}
		}

		//-----------------------------------------------------------------------------
		// technically events go thru a task-queue and call a SYNCHRONIZED function,
		// so strictly speaking there is no possibility of a race-condition

		public static void StartWatchDog() {
			if (m_bWatchDogActive) return;

			SetWatchDogActive(true);
		}

		public static void StopWatchDog() {
			if (!m_bWatchDogActive) return;

			SetWatchDogActive(false);
		}

		//-----------------------------------------------------------------------------

		public static void StartServer() {
			if (m_bServerRunning) return;

			int idxMission = m_Missions.GetNextMissionIndex();
			// -1 means no mission is available; the watchdog is switched off as well.
			if (-1 == idxMission) {
				MessageBox.Show("No mission available to start server with ...", m_sAppName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

				if (m_bWatchDogActive) StopWatchDog();    // cancel watchdog, when it was active
				return;
			}

			// The flag becomes true before the task is queued, so a repeated StartServer call
			// returns at the guard while the start is pending.
			SetServerStarting(idxMission);

			m_MainWindow.m_WorkerTasks.Enqueue(new MainWindow.WorkerTask("StartServer", idxMission));
		}

		public static void StopServer() {
			if (!m_bServerRunning) return;

			SetServerStopping();

			m_MainWindow.m_WorkerTasks.Enqueue(new MainWindow.WorkerTask("StopServer", null));
		}

		public static void RestartServer() {
			// When nothing runs, this only starts the server.
			if (!m_bServerRunning) StartServer();
			else m_MainWindow.m_WorkerTasks.Enqueue(new MainWindow.WorkerTask("RestartServer", null));
		}

		//-----------------------------------------------------------------------------

		public static void SetServerStarting(int idxMission) {
			// True already while starting, so the flag means started or starting;
			// SetServerStartFailed clears it again.
			m_bServerRunning = true;

			m_Log.Reset(null);  // start new log

			m_MainWindow.OnNotify_ServerStarting(idxMission);
		}

		public static void SetServerStartFailed(int idxMission) {
			m_bServerRunning = false;

			m_MainWindow.OnNotify_ServerStartFailed(idxMission);
		}

		public static void SetServerStarted(int idxMission) {
			m_bServerRunning = true;

			m_Missions.OnMissionStarted(idxMission);

			m_MainWindow.OnNotify_ServerStarted(idxMission);
			    // Re-sends the flag, true here, as a separate running notification after the
			    // started one.
			    SetServerRunning(m_bServerRunning);

			m_Config.Save();
		}

		public static void SetServerRunning(bool bToggle) {
			m_bServerRunning = bToggle;

			m_MainWindow.OnNotify_ServerRunning(bToggle);
		}

		public static void SetServerStopping() {
			// The flag turns false as soon as stopping begins, so StartServer's guard no longer
			// blocks while the stop task is pending.
			m_bServerRunning = false;

			m_MainWindow.OnNotify_ServerStopping();
		}

		public static void SetServerStopped() {
			m_bServerRunning = false;

			// The mission list is told to stop before the window is notified.
			m_Missions.StopRunning();

			m_MainWindow.OnNotify_ServerStopped();
			    SetServerRunning(m_bServerRunning);
		}

		//-----------------------------------------------------------------------------

		public static void SetWatchDogActive(bool bToggle) {
			m_bWatchDogActive = bToggle;
			m_MainWindow.OnNotify_WatchDogActive(m_bWatchDogActive);
		}
	}
}
