/*
 * Checks the rules the jobs rest on: parsing and writing by CIniFile, the roster's single Next
 * mark, reading and saving of [MISSIONS], schedules, clamping of loaded settings, and the error
 * paths of a server start, of the console connection and of a missing launcher or console port.
 * The CIniFile tests work on files in the userdoc folder with no window. The others run the
 * program through CApp and inspect Program.m_Missions and Program.m_Config.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace WatchDog.Tests
{
	//-----------------------------------------------------------------------------
	// The rules and error paths that the jobs rest on.
	//-----------------------------------------------------------------------------
	public class RuleTests : CApp
	{
		/// <summary>
		/// Writes a file into this test's userdoc folder and returns its full path.
		/// </summary>
		private string WriteFile(string sName, string sText)
		{
			File.WriteAllText(m_sUserdoc + sName, sText);
			return m_sUserdoc + sName;
		}

		/// <summary>
		/// Gives each mission's m_bNext flag in list order.
		/// </summary>
		private static bool[] Nexts()
		{
			return Program.m_Missions.m_List.Select(m => m.m_bNext).ToArray();
		}

		[Fact]
		public void IniFile_Parse_WhitespaceEqualsInValuesEmptyValuesCommentsAndDefaults()
		{
			CIniFile Ini = new CIniFile();
			// The text holds a key before any section, a header with spaces inside its brackets,
			// padding around key and value, an = inside a value, an empty value, a non-number, a
			// value with a leading space, 1 and true as flags, and a ;-line.
			Ini.Load(WriteFile("t.ini", "orphan=1\n[ SERVER ]\n  name = value with = sign  \nempty=\nnum=abc\nint= 42\nflag=1\nflagtext=true\n;x=1\n[Other]\nk=v\n"));

			// Section names come back trimmed and in file order.
			Assert.Equal(new[] { "SERVER", "Other" }, Ini.GetSections());
			Assert.Equal("value with = sign", Ini.Get("SERVER", "name", ""));
			// An empty value falls back to the default. The orphan key belongs to no section, and
			// the ;-line is no key.
			Assert.Equal("def", Ini.Get("SERVER", "empty", "def"));
			Assert.Null(Ini.GetValue("SERVER", "orphan"));
			Assert.Null(Ini.GetValue("SERVER", "x"));
			// A non-number gives the int default 7. Only 1 counts as true for a bool, so "true"
			// reads false.
			Assert.Equal(7, Ini.Get("SERVER", "num", 7));
			Assert.Equal(42, Ini.Get("SERVER", "int", 0));
			Assert.True(Ini.Get("SERVER", "flag", false));
			Assert.False(Ini.Get("SERVER", "flagtext", false));
			Assert.True(Ini.Get("SERVER", "missing", true));
			Assert.Equal("v", Ini.Get("Other", "k", ""));
		}

		[Fact]
		public void IniFile_SetAndDelete_KeepTheFileLayout()
		{
			string sFile = WriteFile("t.ini", "[A]\na1=1\n\n[B]\nb1=1\n");
			CIniFile Ini = new CIniFile();
			Ini.Load(sFile);

			// A new key goes after the last key of its section, a value is replaced in place, a
			// missing section is added at the end, and true is written as 1. Deleting B's only key
			// also drops its header, as the saved text shows.
			Ini.Set("A", "a2", 2);
			Ini.Set("A", "a1", "x");
			Ini.Set("C", "c1", true);
			Ini.DeleteValue("B", "b1");
			Ini.SaveFile();

			Assert.Equal("[A]\na1=x\na2=2\n\n[C]\nc1=1\n", File.ReadAllText(sFile));
			Ini.Load(sFile);
			Assert.False(Ini.ExistSubject("B"));
			Ini.DeleteSection("A");
			// After DeleteSection of A, the blank line that followed A stays as the first line.
			Assert.Equal(new[] { "", "[C]", "c1=1" }, Ini.GetLines().Cast<string>());

			// Spaced and indented headers, in a file that another program holds open.
			sFile = WriteFile("s.ini", "[ A ]\na1=1\na2=2\n  [B]\nb1=1\n[C]\nc1=1\n");
			// FileShare.ReadWrite on the other handle lets Load read the file while it is held
			// open.
			using (new FileStream(sFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
				Ini.Load(sFile);
			Ini.DeleteValue("A", "a1");
			Ini.Set("B", "b2", 2);
			Ini.DeleteSection("A");
			// With B's header indented, deleting a1 and then all of A still leaves B whole, with
			// b2 added after b1.
			Assert.Equal(new[] { "  [B]", "b1=1", "b2=2", "[C]", "c1=1" }, Ini.GetLines().Cast<string>());

			// A write that fails leaves the changes unsaved.
			using (new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read))
				Ini.SaveFile();
			// The other handle shares for reading only, so SaveFile's write fails and IsChanged
			// stays true.
			Assert.True(Ini.IsChanged());
		}

		[Fact]
		public void Roster_OneNext_PassesOverOffRosterAndWraps_DeleteAndToggleHandItOn()
		{
			// Two entries are marked N, and only the last, mission 2, keeps it.
			WriteIni("", "mis0=N,missions/a.mis\nmis1=D,missions/b.mis\nmis2=N,missions/c.mis");
			Start();
			Assert.Equal(new[] { false, false, true }, Nexts());

			// Taking the Next mission off roster hands Next on, wrapping past the end to mission
			// 0.
			Ui(() => Program.m_Missions.ToggleOnRoster(2));
			Assert.Equal(new[] { true, false, false }, Nexts());
			// SetNextMission on off-roster mission 1 changes nothing, and putting mission 2 back
			// on roster leaves Next on 0.
			Ui(() => Program.m_Missions.SetNextMission(1));
			Ui(() => Program.m_Missions.ToggleOnRoster(2));
			Assert.Equal(new[] { true, false, false }, Nexts());

			// Starting mission 0 moves Next to 2, skipping off-roster 1. Starting 2 then wraps
			// Next back to 0.
			Ui(() => Program.m_Missions.OnMissionStarted(0));
			Assert.Equal(new[] { false, false, true }, Nexts());
			Ui(() => { Program.m_Missions.StopRunning(); Program.m_Missions.OnMissionStarted(2); });
			Assert.Equal(new[] { true, false, false }, Nexts());

			Ui(() => Program.m_Missions.Delete(0));
			// Deleting mission 0 leaves b off roster and c, and Next lands on c at index 1.
			Assert.Equal(new[] { false, true }, Nexts());
			Ui(() => Program.m_Missions.ToggleOnRoster(1));
			// With c off roster as well, no mission can be next, so the index is -1.
			Assert.Equal(-1, Get(() => Program.m_Missions.GetNextMissionIndex()));
		}

		[Fact]
		public void Roster_MissionsSection_ReadAndWritten_BadEntriesAndMissingFilesDropped()
		{
			// The entries are a with a yyyy-MM-dd-HH-mm schedule, b off roster, c next, a missing
			// file, and an unknown flag X. The last two are expected to be dropped.
			WriteIni("", "mis0=A,2099-01-02-03-04,missions/a.mis\nmis1=D,missions/b.mis\nmis2=N,missions/c.mis\nmis3=A,missions/gone.mis\nmis4=X,missions/a.mis");
			Start();

			Assert.Equal(new[] { "missions/a.mis", "missions/b.mis", "missions/c.mis" }, Program.m_Missions.m_List.Select(m => m.m_sMisFile));
			Assert.Equal(new[] { "2099-01-02 03:04", "Off roster", "Next" }, new[] { Status(0), Status(1), Status(2) });

			File.Delete(m_sUserdoc + "missions/c.mis");
			// Once c's file is deleted, this call drops c from the list.
			Ui(() => Program.m_Missions.GetNextMissionIndex());    // as Start Server does
			Assert.Equal(new[] { "a", "b" }, Get(() => Ctl<ListView>("listViewMissions").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray()));
			Exit();

			// With c gone, Next falls to a, and a's schedule is saved unchanged.
			Assert.Contains("[MISSIONS]\nmis0=N,2099-01-02-03-04,missions/a.mis\nmis1=D,missions/b.mis\n", Ini().Replace("\r", ""));
			Assert.DoesNotContain("mis2=", Ini());
		}

		[Fact]
		public void Schedule_PastTimesUnscheduled_CurrentKept_ClearScheduleClears()
		{
			string sNow = DateTime.Now.ToString("yyyy-MM-dd-HH-mm");
			// b is scheduled three minutes ago and c for the current minute. On load, the past one
			// is cleared and the current one kept.
			WriteIni("", "mis0=N,missions/a.mis\nmis1=A," + DateTime.Now.AddMinutes(-3).ToString("yyyy-MM-dd-HH-mm") + ",missions/b.mis\nmis2=A," + sNow + ",missions/c.mis");
			Start();

			Assert.Equal(DateTime.MinValue, Program.m_Missions.m_List[1].m_dtStartAt);
			Assert.Equal(sNow, Program.m_Missions.m_List[2].m_dtStartAt.ToString("yyyy-MM-dd-HH-mm"));

			Select(2);
			Form Dialog = ClickModal("butMissionSchedule", "DialogSchedule");
			// Clear in the schedule dialog removes the time and empties the status column.
			Ui(() => ((Button)Dialog.Controls.Find("butClear", true)[0]).PerformClick());

			Assert.True(WaitFor(() => DateTime.MinValue == Program.m_Missions.m_List[2].m_dtStartAt && "" == Status(2)));
		}

		[Fact]
		public void Settings_Load_ClampsAddMissionName_DropsMissingExecBeforeLaunch_KeepsCommandOrder()
		{
			// AddMissionName=7 is clamped to 4, and later -1 to 0. The missing ExecBeforeLaunch
			// file unchecks the option, and the empty cmd1 is skipped with the order kept.
			WriteIni("AddMissionName=7\nDoExecBeforeLaunch=1\nExecBeforeLaunch=" + m_sUserdoc + "missing.sh\n[SERVERCOMMANDS]\ncmd0=first\ncmd1=\ncmd2=second");
			Start();

			Assert.Equal(4, Program.m_Config.m_iAddMissionName);
			Assert.True(Get(() => Ctl<RadioButton>("radioButServerInfo_4").Checked));
			Assert.False(Get(() => Ctl<CheckBox>("chkCfgExecBeforeLaunch").Checked));
			Assert.Equal(new[] { "first", "second" }, Program.m_Config.m_lstServerCommands);
			Exit();

			WriteIni("AddMissionName=-1");
			Start();
			Assert.Equal(0, Program.m_Config.m_iAddMissionName);
			Assert.True(Get(() => Ctl<RadioButton>("radioButServerInfo_no").Checked));
		}

		[Fact]
		public void StartServer_MissionNotLoadedInTime_StopsServer_ReportsFailedStart()
		{
			// The stand-in serves a folder that lacks the missions, so none loads.
			Directory.CreateDirectory(m_sUserdoc + "empty");
			File.Copy(m_sUserdoc + "confs.ini", m_sUserdoc + "empty/confs.ini");
			// launcher64Params points the server at an empty folder with its own copy of
			// confs.ini, so the console port still matches but missLoad finds no file.
			WriteIni("launcher64Params=" + m_sUserdoc + "empty");
			Start();
			Click("butProcessStartServer");

			// The failed start is reported in a tray balloon. The server is stopped, and the Next
			// mark stays on mission 0.
			Form Balloon = OpenForm("BalloonWindow");
			Assert.Contains("Server failed to start!", Get(() => Balloon.Text));
			Assert.Empty(StandIns());
			Assert.Contains("*** Stop Server ***", Log());
			Assert.DoesNotContain("Starting battle ...", Log());
			Assert.Equal("OFF", ServerText());
			Assert.False(Running(0));
			Assert.Equal("Next", Status(0));
			Assert.True(Get(() => Ctl<Button>("butProcessStartServer").Enabled));
		}

		[Fact]
		public void ComServer_SendToDroppedConnectionFails_ConnectGivesUpOnOtherErrors()
		{
			WriteIni();
			Start();
			// A listener on the console port accepts CComServer's connection and then drops it. A
			// LingerOption of true with zero timeout makes Close send a reset.
			TcpListener Listener = new TcpListener(IPAddress.Loopback, m_iPort);
			Listener.Start();
			CComServer Com = new CComServer();
			TcpClient Peer = Listener.AcceptTcpClient();
			Peer.LingerState = new LingerOption(true, 0);
			Peer.Close();
			Listener.Stop();
			// The pause lets the reset reach the client before anything is sent.
			Thread.Sleep(300);

			// The send over the dropped connection must return false within the 2-second wait.
			Assert.False(Com.SendExpect("battle start\n", "Battle begins!", 2));

			// Connect is called again on the same, now closed client, and must return false within
			// 20 seconds.
			Task<bool> Again = Task.Run(() => Com.Connect());    // on a closed client
			Assert.True(Again.Wait(20000), "Connect gave up");
			Assert.False(Again.Result);
		}

		[Fact]
		public void Start_MissingLauncherCancelEndsProgram_MissingConsolePortBecomes8888()
		{
			// With launcher64 not found, the program shows a message and then a file dialog.
			// Closing the dialog without a file ends the program before startup is logged.
			WriteIni("launcher64=" + m_sUserdoc + "nowhere/launcher64.exe");
			Launch();
			Form Message = OpenForm("MessageBoxForm");
			Ui(() => Message.Close());
			Form FileDialog = OpenForm("DialogForm");
			Ui(() => FileDialog.Close());
			Ended();
			Assert.DoesNotContain("startup", Log());

			// confs.ini without a [Console] section: after a message, the port defaults to 8888
			// and is written into confs.ini.
			WriteFile("confs.ini", "[NET]\nserverInfo1=Welcome\n");
			WriteIni();
			Launch();
			Message = OpenForm("MessageBoxForm");
			Ui(() => Message.Close());
			Assert.True(WaitFor(() => Log().Contains("] startup")));
			Assert.Equal(8888, Program.m_Config.m_iConsolePort);
			Assert.Contains("[Console]\nIP=8888", File.ReadAllText(m_sUserdoc + "confs.ini").Replace("\r", ""));
		}
	}
}
