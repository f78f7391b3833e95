using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share Program's static state and run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WatchDog.Tests
{
	//-----------------------------------------------------------------------------
	// Runs WatchDog in this process as its users run it: Program's own Main on a UI thread of its
	// own, WatchDog2.ini beside WatchDog.exe, a userdoc folder with confs.ini and three missions,
	// and the stand-in launcher64.exe of stubs/. Each test gets a new one and leaves no server.
	//-----------------------------------------------------------------------------
	public class CApp : IDisposable
	{
		public static readonly string m_sIniFile = Application.StartupPath + "/WatchDog2.ini";
		public static readonly string m_sLauncher64 = Path.GetFullPath(Application.StartupPath + "/../../../../../stubs/launcher64/bin/Debug/net10.0/launcher64.exe");

		public readonly string m_sUserdoc = Path.Combine(Path.GetTempPath(), "watchdog-" + Guid.NewGuid().ToString("N")) + "/";
		public readonly int m_iPort;
		private Thread m_UiThread;

		public CApp()
		{
			Directory.CreateDirectory(m_sUserdoc + "missions");
			foreach (string s in new[] { "a", "b", "c" })
				File.WriteAllText(m_sUserdoc + "missions/" + s + ".mis", s);

			TcpListener Free = new TcpListener(IPAddress.Loopback, 0);
			Free.Start();
			m_iPort = ((IPEndPoint)Free.LocalEndpoint).Port;
			Free.Stop();
			File.WriteAllText(m_sUserdoc + "confs.ini", "[Console]\nIP=" + m_iPort + "\n[NET]\nserverInfo1=Welcome\n");
		}

		/// <summary>
		/// WatchDog2.ini for this userdoc and the stand-in; sSettings adds lines to [SERVER] (a key
		/// given again wins) and may bring sections of its own.
		/// </summary>
		public void WriteIni(string sSettings = "", string sMissions = "mis0=N,missions/a.mis\nmis1=A,missions/b.mis\nmis2=A,missions/c.mis")
		{
			File.WriteAllText(m_sIniFile, "[SERVER]\nUserdocPath=" + m_sUserdoc + "\nlauncher64=" + m_sLauncher64 + "\nlauncher64Params=" + m_sUserdoc
				+ "\n" + sSettings + "\n[SECTOWAITFOR]\nMissLoad=3\n[MISSIONS]\n" + sMissions + "\n");
		}

		//-----------------------
		// Start and Exit
		//-----------------------
		public void Start(params string[] args)
		{
			int iStartups = Count(Log(), "] startup");
			Launch(args);
			Assert.True(WaitFor(() => iStartups < Count(Log(), "] startup")), "startup logged");
			Ui(() => { });
		}

		public void Launch(params string[] args)
		{
			Program.m_Config = new CConfig();
			Program.m_Missions = new CMissionList();
			Program.m_MainWindow = null;

			m_UiThread = new Thread(() => typeof(Program).Assembly.EntryPoint.Invoke(null, new object[] { args }));
			m_UiThread.SetApartmentState(ApartmentState.STA);
			m_UiThread.Start();
			Assert.True(WaitFor(() => Program.m_MainWindow != null && Program.m_MainWindow.IsHandleCreated), "main window created");
		}

		/// <summary>
		/// Closes the window as the user does; Main then saves WatchDog2.ini.
		/// </summary>
		public void Exit()
		{
			if (m_UiThread == null || !m_UiThread.IsAlive)
				return;
			Ui(() => Program.m_MainWindow.Close());
			Ended();
		}

		public void Ended()
		{
			Assert.True(m_UiThread.Join(10000), "program ended");
		}

		public void Dispose()
		{
			if (m_UiThread != null && m_UiThread.IsAlive)
			{
				Ui(() => Program.StopWatchDog());
				if (0 < StandIns().Length)
				{
					WaitFor(() => Program.m_bServerRunning);
					Ui(() => Program.StopServer());
					WaitFor(() => 0 == StandIns().Length && !Program.m_bServerRunning, 20);
				}
				Exit();
			}
			foreach (Process Proc in StandIns())
				Proc.Kill();
			Directory.Delete(m_sUserdoc, true);
		}

		//-----------------------
		// Helpers
		//-----------------------
		public static void Ui(Action Do)
		{
			Program.m_MainWindow.Invoke(Do);
		}

		public static T Get<T>(Func<T> Read)
		{
			T Value = default(T);
			Ui(() => Value = Read());
			return Value;
		}

		public static T Ctl<T>(string sName) where T : Control
		{
			return (T)Program.m_MainWindow.Controls.Find(sName, true)[0];
		}

		public static void Click(string sName)
		{
			Ui(() => Ctl<Button>(sName).PerformClick());
		}

		/// <summary>
		/// A click on a button that opens a modal dialog; returns that dialog once it is shown.
		/// </summary>
		public static Form ClickModal(string sName, string sDialogType)
		{
			Program.m_MainWindow.BeginInvoke((MethodInvoker)(() => Ctl<Button>(sName).PerformClick()));
			return OpenForm(sDialogType);
		}

		/// <summary>
		/// The form of that type which the program shows: a MessageBox (MessageBoxForm), a file
		/// dialog (DialogForm), a tray balloon (BalloonWindow) or a dialog of its own.
		/// </summary>
		public static Form OpenForm(string sFormType)
		{
			Form Found = null;
			Assert.True(WaitFor(() => null != (Found = Get(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == sFormType && f.Visible)))), sFormType + " shown");
			return Found;
		}

		/// <summary>
		/// A click on a control that is no button, such as a CheckBox, as the mouse gives it.
		/// </summary>
		public static void ClickControl(Control Ctrl)
		{
			Ui(() => typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Ctrl, new object[] { EventArgs.Empty }));
		}

		public static object Member(object Owner, string sName)
		{
			return Owner.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Owner);
		}

		public static void Select(int idx)
		{
			Ui(() => Ctl<ListView>("listViewMissions").Items[idx].Selected = true);
		}

		public static string Status(int idx)
		{
			return Get(() => Ctl<ListView>("listViewMissions").Items[idx].SubItems[0].Text);
		}

		public static string ServerText()
		{
			return Get(() => Ctl<Label>("textStatusServer").Text);
		}

		public static bool Running(int idx)
		{
			return Program.m_Missions.m_List[idx].m_bRunning;
		}

		public static bool WaitFor(Func<bool> Condition, int iSeconds = 30)
		{
			for (DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds); DateTime.Now < dtEnd; Thread.Sleep(100))
			{
				if (Condition())
					return true;
			}
			return Condition();
		}

		public static int Count(string sText, string sPart)
		{
			return sText.Split(new[] { sPart }, StringSplitOptions.None).Length - 1;
		}

		public static Process[] StandIns()
		{
			return Process.GetProcessesByName("launcher64");
		}

		public string Log()
		{
			return File.Exists(m_sUserdoc + "Watchdog.log") ? File.ReadAllText(m_sUserdoc + "Watchdog.log") : "";
		}

		public static string Ini()
		{
			return File.ReadAllText(m_sIniFile);
		}
	}
}
