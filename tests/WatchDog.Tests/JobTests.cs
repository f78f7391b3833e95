/*
 * Drives each of WatchDog's jobs through its real window, using CApp to write WatchDog2.ini, run
 * Program's Main on its own UI thread and find controls by name. Each test writes an ini, calls
 * Start, acts by clicking buttons or calling Program members on the UI thread, then polls with
 * WaitFor until the window, the mission list, the log file or the launcher64 processes show the
 * expected result. Several tests call Exit and then Start again, to check that what was saved to
 * WatchDog2.ini on exit comes back on the next start.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace WatchDog.Tests
{
	//-----------------------------------------------------------------------------
	// One test for each of the program's jobs, run through its window.
	//-----------------------------------------------------------------------------
	public class JobTests : CApp
	{
		[Fact]
		public void Start_LoadsIniBesideExe_ReadsConsolePort_LogsStartup()
		{
			// AddMissionName=3 lands in [SERVER], and the checked radioButServerInfo_3 shows it
			// reached the Settings tab. The port compared below is the free one CApp wrote into
			// confs.ini, so a match proves confs.ini was read from the userdoc folder.
			WriteIni("AddMissionName=3");
			Start();

			Assert.Equal(m_iPort, Program.m_Config.m_iConsolePort);
			Assert.True(Get(() => Ctl<RadioButton>("radioButServerInfo_3").Checked));
			// mis0 is marked N in the default roster, so row 0 shows Next.
			Assert.Equal("Next", Status(0));
			// Lines in the log file carry the message after a closing bracket and end with a
			// newline, hence the "] " and the \n in the check.
			Assert.Contains("] startup\n", Log());
			Assert.Contains("startup", Get(() => Ctl<TextBox>("textBoxLog").Text));
		}

		[Fact]
		public void MissionRoster_AddDeleteMoveNextRoster_SavedOnExit_ReadBackOnStart()
		{
			WriteIni("", "mis0=N,missions/a.mis\nmis1=A,missions/b.mis");
			Start();

			// What Add Mission does with the file chosen in its dialog.
			Ui(() => Program.m_Missions.Add(m_sUserdoc + "missions/c.mis"));
			// A file outside the userdoc folder is expected to be refused: the count stays 3,
			// being a and b from the ini plus c.
			Ui(() => Program.m_Missions.Add(Path.GetTempPath() + "elsewhere.mis"));
			Assert.Equal(3, Program.m_Missions.m_List.Count);

			Select(2); Click("butMissionUp");                 // a N, c, b
			ListView List = Ctl<ListView>("listViewMissions");
			Assert.Equal(new[] { "c", "b" }, Get(() => new[] { List.Items[1].SubItems[1].Text, List.Items[2].SubItems[1].Text }));
			// After the move, the row stays selected at its new index 1, as the next check shows.
			// This check makes sure each row's name subitem sits on the same line as its row.
			Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(Get(() => List.Items[i].Bounds.Top), Get(() => List.Items[i].SubItems[1].Bounds.Top)));
			Assert.Equal(new[] { 1 }, Get(() => List.SelectedIndices.Cast<int>().ToArray()));
			Select(2); Click("butMissionSetNext");            // a, c, b N
			Select(0); Click("butMissionToggleOnRoster");     // a off, c, b N
			// The toggle button's text turns to On Roster while the selected mission is off
			// roster.
			Assert.Equal("On Roster", Get(() => Ctl<Button>("butMissionToggleOnRoster").Text));
			Select(1); Click("butMissionDown");               // a off, b N, c
			// Deleting b, which held Next, hands Next on to c, the on-roster row after it.
			Select(1); Click("butMissionDelete");             // a off, c N
			Assert.Equal(new[] { "Off roster", "Next" }, new[] { Status(0), Status(1) });
			Exit();

			string sIni = Ini();
			// D marks off roster and N marks Next. Entries are renumbered from mis0 with paths
			// relative to the userdoc folder, so the old mis2 must be gone.
			Assert.Contains("[MISSIONS]\nmis0=D,missions/a.mis\nmis1=N,missions/c.mis\n", sIni.Replace("\r", ""));
			Assert.DoesNotContain("mis2=", sIni);

			// A second start reads the saved [MISSIONS] back into the list.
			Start();
			Assert.Equal(new[] { "missions/a.mis", "missions/c.mis" }, Program.m_Missions.m_List.Select(m => m.m_sMisFile));
			Assert.Equal(new[] { "Off roster", "Next" }, new[] { Status(0), Status(1) });
		}

		[Fact]
		public void ScheduleMission_TimeShowsInList_WhenDueWhileWatching_BecomesNextAndServerRestartsWithIt()
		{
			WriteIni();
			Start();
			DateTime dtNow = DateTime.Now;

			Select(2);
			// ClickModal posts the click with BeginInvoke, because the dialog blocks the UI thread
			// until it closes.
			Form Dialog = ClickModal("butMissionSchedule", "DialogSchedule");
			Ui(() =>
			{
				((DateTimePicker)Dialog.Controls.Find("PickTime", true)[0]).Value = dtNow;
				((Button)Dialog.Controls.Find("butOK", true)[0]).PerformClick();
			});
			// A time at the current minute makes the mission due at once. The status column shows
			// it in yyyy-MM-dd HH:mm form.
			Assert.True(WaitFor(() => Status(2) == dtNow.ToString("yyyy-MM-dd HH:mm")));

			Click("butProcessStartWatchDog");

			// Mission 0 held Next, yet the due mission 2 must be the one running. The 60 seconds
			// leave room for the server to be started and restarted.
			Assert.True(WaitFor(() => Running(2) && !Running(0) && ServerText() == "ON", 60));
			// Once the mission has started, its schedule is cleared back to DateTime.MinValue.
			Assert.Equal(DateTime.MinValue, Program.m_Missions.m_List[2].m_dtStartAt);
			Assert.Contains("Loading Mission 'c.mis' ...", Log());
			Assert.Equal("Running", Status(2));
		}

		[Fact]
		public void StartServer_WritesServerInfo_ExecsBefore_SendsCommands_LoadsNext_StartsBattle()
		{
			// ExecBeforeLaunch runs /usr/bin/touch on a file in the userdoc folder, so that file's
			// existence proves it ran. cmd0 is a console command to send, and AddMissionName=2
			// puts the mission name into serverInfo2 of confs.ini.
			WriteIni("AddMissionName=2\nDoExecBeforeLaunch=1\nExecBeforeLaunch=/usr/bin/touch\nExecBeforeLaunchParams=" + m_sUserdoc + "before-launch\n[SERVERCOMMANDS]\ncmd0=local host adminlogin", "mis0=A,missions/a.mis\nmis1=N,missions/b.mis\nmis2=A,missions/c.mis");
			Start();

			Click("butProcessStartServer");

			Assert.True(WaitFor(() => ServerText() == "ON" && Running(1)));
			Assert.Contains("serverInfo2=Mission: b", File.ReadAllText(m_sUserdoc + "confs.ini"));
			Assert.True(File.Exists(m_sUserdoc + "before-launch"));
			string sLog = Log();
			Assert.Contains("... Command: local host adminlogin", sLog);
			Assert.Contains("Loading Mission 'b.mis' ...", sLog);
			Assert.Contains("Starting battle ...", sLog);
			// After b starts, Next moves on to c. The ini already holds mis2=N without any Exit,
			// so the roster is saved when the mission starts.
			Assert.Equal(new[] { "", "Running", "Next" }, new[] { Status(0), Status(1), Status(2) });
			Assert.Single(StandIns());
			Assert.Contains("mis2=N,missions/c.mis", Ini());
		}

		[Fact]
		public void StopServer_EndsStandIn_ServerOff_NoMissionRunning()
		{
			WriteIni();
			Start();
			Click("butProcessStartServer");
			Assert.True(WaitFor(() => ServerText() == "ON" && Running(0)));

			Click("butProcessStopServer");

			// All conditions are polled together, since the launcher64 process ends some time
			// after the click.
			Assert.True(WaitFor(() => ServerText() == "OFF" && 0 == StandIns().Length && !Program.m_Missions.m_List.Any(m => m.m_bRunning)));
			Assert.Contains("Server stopped", Log());
			Assert.True(Get(() => Ctl<Button>("butProcessStartServer").Enabled));
		}

		[Fact]
		public void KeepWatch_StartsServer_RestartsAStoppedOneWithNextMission()
		{
			WriteIni();
			Start();

			Click("butProcessStartWatchDog");
			Assert.True(WaitFor(() => ServerText() == "ON" && Running(0)));
			Assert.Equal("ON", Get(() => Ctl<Label>("textStatusWatchDog").Text));
			// The process id tells a restarted server apart from the one killed next.
			int idFirst = StandIns().Single().Id;

			StandIns().Single().Kill();

			// The watch must notice the dead server, log it, and start a new process with mission
			// 1, the Next after mission 0.
			Assert.True(WaitFor(() => Running(1) && StandIns().Any(p => p.Id != idFirst) && ServerText() == "ON"));
			Assert.Contains("Server has stopped", Log());

			Click("butProcessStopWatchDog");
			Assert.Equal("OFF", Get(() => Ctl<Label>("textStatusWatchDog").Text));
			Assert.False(Program.m_bWatchDogActive);
		}

		[Fact]
		public void ForceNextMission_RestartsServerWithNextMission()
		{
			WriteIni();
			Start();
			// Asked while nothing runs, it only starts the server.
			Ui(() => Program.RestartServer());
			Assert.True(WaitFor(() => ServerText() == "ON" && Running(0)));
			// The pause gives any stop that might follow the start time to reach the log before
			// the check.
			Thread.Sleep(2000);
			Assert.DoesNotContain("*** Stop Server ***", Log());

			Click("butProcessStartWatchDog");
			// Next Mission is clicked only once the button is enabled, which happens after the
			// watch is on and the server runs.
			Assert.True(WaitFor(() => ServerText() == "ON" && Running(0) && Get(() => Ctl<Button>("butProcessWatchDogNextMission").Enabled)));

			Click("butProcessWatchDogNextMission");

			Assert.True(WaitFor(() => Running(1) && !Running(0) && ServerText() == "ON"));
			Assert.Contains("*** Stop Server ***", Log());
			// Only one launcher64 process is left after the forced restart.
			Assert.Single(StandIns());
		}

		[Fact]
		public void Settings_SavedOnExit_ShownAgainOnNextStart()
		{
			// ExecBeforeLaunch names a file that exists, because a missing one leaves the check
			// box unchecked after load.
			WriteIni("ExecBeforeLaunch=/usr/bin/touch");
			Start();
			Ui(() =>
			{
				Ctl<NumericUpDown>("valSettingsLogLevel").Value = 3;
				Ctl<RadioButton>("radioButServerInfo_no").Checked = true;
				Ctl<TextBox>("textBoxSettingsLauncherParams").Text = m_sUserdoc + " -quiet";
				// The blank line between the two commands is expected to be dropped: they are
				// saved as cmd0 and cmd1 and come back with CRLF endings.
				Ctl<TextBox>("textBoxSettingsServerCommands").Text = "cmd one\r\n\r\ncmd two\r\n";
				// The é checks that non-ASCII text survives the save and the reload.
				Ctl<TextBox>("valCfgExecBeforeLaunchParams").Text = "marker-é";
				Ctl<NumericUpDown>("valCfgSecToWaitFor_MissLoad").Value = 90;
				Ctl<NumericUpDown>("valCfgSecToWaitFor_BattleStart").Value = 30;
				Ctl<NumericUpDown>("valCfgSecToWaitFor_ServerCommand").Value = 15;
			});
			// ClickControl raises OnClick, so the program's click handler runs as it would for the
			// user.
			ClickControl(Get(() => Ctl<CheckBox>("chkCfgExecBeforeLaunch")));
			Exit();

			// The "no" radio button is saved as AddMissionName=0.
			string sIni = Ini().Replace("\r", "");
			foreach (string s in new[] { "GuiLogLevel=3", "AddMissionName=0", "launcher64Params=" + m_sUserdoc + " -quiet", "cmd0=cmd one\ncmd1=cmd two\n",
				"DoExecBeforeLaunch=1", "ExecBeforeLaunchParams=marker-é", "MissLoad=90", "BattleStart=30", "ServerCommand=15" })
				Assert.Contains(s, sIni);

			Start();
			Assert.Equal(3, Get(() => Ctl<NumericUpDown>("valSettingsLogLevel").Value));
			Assert.True(Get(() => Ctl<RadioButton>("radioButServerInfo_no").Checked));
			Assert.Equal(m_sUserdoc + " -quiet", Get(() => Ctl<TextBox>("textBoxSettingsLauncherParams").Text));
			Assert.Equal("cmd one\r\ncmd two\r\n", Get(() => Ctl<TextBox>("textBoxSettingsServerCommands").Text));
			Assert.True(Get(() => Ctl<CheckBox>("chkCfgExecBeforeLaunch").Checked));
			Assert.Equal("marker-é", Get(() => Ctl<TextBox>("valCfgExecBeforeLaunchParams").Text));
			Assert.Equal(new decimal[] { 90, 30, 15 }, Get(() => new[] { "MissLoad", "BattleStart", "ServerCommand" }.Select(s => Ctl<NumericUpDown>("valCfgSecToWaitFor_" + s).Value).ToArray()));
		}

		[Fact]
		public void Log_AllLinesToFile_WindowUpToLogLevel_ResetOnServerStart()
		{
			// GuiLogLevel=0 in [WATCHDOG] limits the window to level-0 lines, so the level-1
			// detail goes only to the file.
			WriteIni("[WATCHDOG]\nGuiLogLevel=0");
			Start();
			Ui(() => Program.m_Log.Add(1, "a detail"));
			Assert.Contains("] a detail\n", Log());
			Assert.DoesNotContain("a detail", Get(() => Ctl<TextBox>("textBoxLog").Text));

			Click("butProcessStartServer");
			Assert.True(WaitFor(() => ServerText() == "ON" && Running(0)));

			string sWindow = Get(() => Ctl<TextBox>("textBoxLog").Text);
			// Starting the server clears the window log, so the startup lines are gone. The file
			// keeps every line and gets a RESET LOG marker.
			Assert.StartsWith("=== RESET ===", sWindow);
			Assert.DoesNotContain("startup", sWindow);
			Assert.Contains("*** Start Server ***", sWindow);
			// At this log level, Starting ... reaches the file but not the window.
			Assert.DoesNotContain("Starting ...", sWindow);
			Assert.Contains("] Starting ...\n", Log());
			Assert.Contains("] Connecting to server on port " + m_iPort, Log());
			Assert.Contains("==== RESET LOG", Log());
		}

		[Fact]
		public void Autostart_KeepsWatchAsSoonAsShown()
		{
			WriteIni();
			// -autostart reaches Main as a command-line argument.
			Start("-autostart");

			Assert.True(WaitFor(() => ServerText() == "ON" && Running(0)));
			Assert.True(Program.m_bWatchDogActive);
			Assert.Equal("ON", Get(() => Ctl<Label>("textStatusWatchDog").Text));
		}

		[Fact]
		public void TrayIcon_MinimizeHides_ClickRestores_BlinksWhileServerStarts()
		{
			WriteIni();
			Start();
			// The NotifyIcon is a private field, read by reflection through Member.
			NotifyIcon Tray = (NotifyIcon)Member(Program.m_MainWindow, "TrayNotifyIcon");

			Ui(() => Program.m_MainWindow.WindowState = FormWindowState.Minimized);
			Assert.True(WaitFor(() => !Get(() => Program.m_MainWindow.Visible), 10), "hidden");
			// OnMouseClick is raised by reflection, acting as a left click on the tray icon.
			Ui(() => typeof(NotifyIcon).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Tray, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) }));
			Assert.True(WaitFor(() => Get(() => Program.m_MainWindow.Visible && Program.m_MainWindow.WindowState == FormWindowState.Normal), 10), "restored");

			// The two icons are plain white (BgFFF) and yellow (BgFF0).
			Click("butProcessStartServer");
			// The pixel at (8,8) tells the two icons apart. White while the server starts shows
			// the icon alternating, and yellow is what remains once it runs.
			Assert.True(WaitFor(() => Get(() => Tray.Icon.ToBitmap().GetPixel(8, 8)) == Color.FromArgb(255, 255, 255), 10), "icon blinks");
			Assert.True(WaitFor(() => ServerText() == "ON" && Running(0)));
			Assert.Equal(Color.FromArgb(255, 255, 0), Get(() => Tray.Icon.ToBitmap().GetPixel(8, 8)));
		}
	}
}
