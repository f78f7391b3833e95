/*
 * Runs the main window of a server watchdog and a background worker thread that share the static
 * state on Program. UI event handlers write settings straight into Program.m_Config and pass
 * mission and process commands to Program, while the OnNotify_ and mission-update methods are
 * called from other threads and marshal themselves onto the UI thread with BeginInvoke before
 * touching controls. The worker drains m_WorkerTasks first and, only when that queue is empty,
 * polls the server process, restarting it or switching missions while the watchdog is active.
 * OnLoad must succeed before the worker exists, and closing stops the worker by clearing
 * m_bRunWorker.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Linq;
using System.Windows.Forms;

namespace WatchDog
{
	public partial class MainWindow : Form
	{
		private delegate void  InvokeDelegate();
		
		/// <summary>
		/// Set while LoadSettingsIntoGui fills controls so the change handlers that check it do not
		/// write the just-loaded values back into the config.
		/// </summary>
		private bool      m_bIgnoreChanges = false;
		/// <summary>
		/// True only during Show() in the tray-click restore, so OnMainWindow_Resize does not hide
		/// the window again mid-restore.
		/// </summary>
		private bool      m_bRestoring = false;
		private Thread    m_Worker = null;
		/// <summary>
		/// Loop flag for WorkerProc; clearing it ends the loop after the current pass, including
		/// any sleep in progress.
		/// </summary>
		private bool      m_bRunWorker = false;
		private bool	  m_bServerStartAnimToggle = false;
		/// <summary>
		/// Row whose status cell the start animation blinks; -1 until the first
		/// OnNotify_ServerStarting sets it.
		/// </summary>
		private int       m_idxServerStartAnimMission = -1;
		
		/// <summary>
		/// A queued command for the worker thread; sId is matched against fixed strings in
		/// WorkerProc, and an unmatched id is dequeued and dropped.
		/// </summary>
		public  class WorkerTask
		{
			public WorkerTask(string sId, object Param)
			{
				this.sId = sId;
				this.Param = Param;
			}
			
			public string sId;
			public object Param;
		}
		
		/// <summary>
		/// Filled by other code and drained one task per pass by WorkerProc.
		/// </summary>
		public Queue<WorkerTask>  m_WorkerTasks = new Queue<WorkerTask>();
		
		
		public MainWindow()
		{
			InitializeComponent();
		
			// Buttons that need a selected mission, a running server or an active watchdog start
			// disabled; the selection and OnNotify_ handlers enable them later.
			butMissionDelete.Enabled          = false;
			butMissionDown.Enabled            = false;
			butMissionSetNext.Enabled         = false;
			butMissionSchedule.Enabled        = false;
			butMissionToggleOnRoster.Enabled  = false;
			butMissionUp.Enabled              = false;
			butProcessStopServer.Enabled      = false;
			butProcessStopWatchDog.Enabled    = false;
			butProcessWatchDogNextMission.Enabled = false;
			
			TrayNotifyIcon.BalloonTipText     = "Watchdog 2.0.7";
			TrayNotifyIcon.Text               = "Watchdog 2.0.7";
		}
		
		void OnLoad(object sender, EventArgs e)
		{
			// On a failed config load the app exits and returns before the worker thread is
			// created.
			if (!Program.m_Config.Load(Application.StartupPath + "/WatchDog2.ini"))
			{
				Application.Exit();
				return;
			}
			Program.m_Log.Reset("startup");
			
			Left			= Program.m_Config.m_WinPosLeft;
			Top				= Program.m_Config.m_WinPosTop;
			Text			= "Watchdog 2.0.7";
			
			// init worker thread
			m_bRunWorker	= true;
			// The worker is started only after the config is loaded, because WorkerProc reads
			// Program.m_Config state through Program and the control classes.
			m_Worker		= new Thread(WorkerProc);
			m_Worker.Name	= "Worker";
			m_Worker.Start();
		}
		
		public void LoadSettingsIntoGui()
		{
			// The inner block runs with handlers muted; the log-level and seconds-to-wait handlers
			// do not check the flag, so their ValueChanged writes the same value back harmlessly.
			m_bIgnoreChanges = true;
			{
				//GUI
				valSettingsLogLevel.Value = Program.m_Config.m_iGuiLogLevel;
				
				// Basic Server Info
				foreach (Control c in groupBoxServerInfo.Controls)
				{
					// Tags hold "0" to "4"; the first button whose tag equals the configured value
					// is checked, and if none matches no button changes.
					if (c is RadioButton && c.Tag != null)
					{
						RadioButton r = (RadioButton)c;
						if (Program.m_Config.m_iAddMissionName == int.Parse((string)r.Tag))
						{
							r.Checked = true;
							break;
						}
					}
				}
				textBoxSettingsLauncher64.Text 			= Program.m_Config.m_sLauncher64;
				textBoxSettingsLauncherParams.Text 		= Program.m_Config.m_sLauncher64Params;
				textBoxSettingsServerCommands.Text 		= "";
				// Each command gets a trailing CRLF, so two commands "a" and "b" become
				// "a\r\nb\r\n"; the split in OnSettingsServerCommands_TextChanged drops the empty
				// tail.
				foreach (string s in Program.m_Config.m_lstServerCommands)
					textBoxSettingsServerCommands.Text += s + "\r\n";
				
				// Advanced settings
				chkCfgExecBeforeLaunch.Checked 			= Program.m_Config.m_bExecBeforeLaunch;
				valCfgExecBeforeLaunch.Text 			= Program.m_Config.m_sExecBeforeLaunch;
				valCfgExecBeforeLaunchParams.Text 		= Program.m_Config.m_sExecBeforeLaunchParams;
				valCfgSecToWaitFor_MissLoad.Value = Program.m_Config.m_SecToWait.MissLoad;
				valCfgSecToWaitFor_BattleStart.Value = Program.m_Config.m_SecToWait.BattleStart;
				valCfgSecToWaitFor_ServerCommand.Value = Program.m_Config.m_SecToWait.ServerCommand;
			}
			m_bIgnoreChanges = false;
		}
		
		void OnMainWindow_Shown(object sender, EventArgs e)
		{
			if (Program.m_Config.m_bCmdAutoStart)
			{
				Program.StartWatchDog();
				// Cleared so the auto start fires once even if Shown is raised again.
				Program.m_Config.m_bCmdAutoStart = false;
			}
		}
		
		void OnMainWindow_Closing(object sender, FormClosingEventArgs e)
		{
			// Only signals the worker; OnMainWindow_Closed waits for it to finish.
			m_bRunWorker = false;
			// Under Mono a tray balloon still shown at exit ends the process with an error.
			TrayNotifyIcon.Visible = false;
			
			// Stores the position in the config object for it to be persisted with the rest of the
			// settings.
			Program.m_Config.m_WinPosLeft = Left;
			Program.m_Config.m_WinPosTop  = Top;
		}

		void OnMainWindow_Closed(object sender, FormClosedEventArgs e)
		{
			// wait for worker to finish
			int timeout = 10;
			// Polls up to ten times at 100 ms, about one second, before forcing the thread down.
			while (m_Worker.IsAlive && (0 < timeout--))
				Thread.Sleep(100);
			if (timeout <= 0)
				m_Worker.Abort();
		}
		
		
		
		// ======== OUTSIDE CALLS
		
		public void OnNotify_ServerStarting(int idxMission)
		{
			// Every OnNotify_ method follows this pattern: when called from the worker it re-posts
			// itself to the UI thread with the same argument and returns at once.
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { OnNotify_ServerStarting(idxMission); });
				return;
			}
			ToggleButtonServerStart(false);
			m_bServerStartAnimToggle = false;
			m_idxServerStartAnimMission = idxMission;
			// Each 500 ms tick flips the highlight, so one on-off blink of the row and tray icon
			// takes one second.
			TimerServerStartAnim.Interval = 500;
			TimerServerStartAnim.Enabled = true;
			UpdateTrayIconInfo(0);
			UpdateStatusText();
		}
		
		public void OnNotify_ServerStartFailed(int idxMission)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { OnNotify_ServerStartFailed(idxMission); });
				return;
			}
			TimerServerStartAnim.Enabled = false;
			TrayNotifyIcon.Icon = Properties.Resources.WatchDogIcon_BgFF0;
			HighlightMissionStarting(idxMission, false);
			// Manual start is offered again only when the watchdog is off, since with the watchdog
			// on the worker retries by itself.
			ToggleButtonServerStart(!Program.m_bWatchDogActive);
			UpdateTrayIconInfo(30000, "Server failed to start!");
			UpdateStatusText();
		}
		
		
		public void OnNotify_ServerStarted(int idxMission)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { OnNotify_ServerStarted(idxMission); });
				return;
			}
			TimerServerStartAnim.Enabled = false;
			TrayNotifyIcon.Icon = Properties.Resources.WatchDogIcon_BgFF0;
			HighlightMissionStarting(idxMission, false);
			ToggleButtonServerStop(!Program.m_bWatchDogActive);
			UpdateTrayIconInfo(0);
			UpdateStatusText();
		}
		
		public void OnNotify_ServerRunning(bool bToggle)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { OnNotify_ServerRunning(bToggle); });
				return;
			}
			// Manual start and stop are enabled only with the watchdog off, and force-next only
			// with it on; for a running server and watchdog off, Stop is enabled and Start and
			// force-next are disabled.
			ToggleButtonServerStop(bToggle && !Program.m_bWatchDogActive);
			ToggleButtonServerStart(!bToggle && !Program.m_bWatchDogActive);
			ToggleButtonWatchDogNextMission(bToggle && Program.m_bWatchDogActive);
			UpdateTrayIconInfo();
			UpdateStatusText();
		}
		
		public void OnNotify_ServerStopping()
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { OnNotify_ServerStopping(); });
				return;
			}
			ToggleButtonServerStop(false);
			UpdateTrayIconInfo();
			UpdateStatusText();
		}
		
		public void OnNotify_ServerStopped()
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { OnNotify_ServerStopped(); });
				return;
			}
			ToggleButtonServerStart(!Program.m_bWatchDogActive);
			UpdateTrayIconInfo();
			UpdateStatusText();
		}
		
		
		
		public void OnNotify_WatchDogActive(bool bToggle)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { OnNotify_WatchDogActive(bToggle); });
				return;
			}
			// Force-next stays off until OnNotify_ServerRunning reports a running server while the
			// watchdog is active.
			butProcessStartWatchDog.Enabled = !bToggle;
			butProcessStopWatchDog.Enabled  = bToggle;
			butProcessWatchDogNextMission.Enabled = false;
			
			ToggleButtonServerStart(!bToggle && !Program.m_bServerRunning);
			ToggleButtonServerStop(!bToggle && Program.m_bServerRunning);
			UpdateTrayIconInfo();
			UpdateStatusText();
		}
		
		
		public void ResetLog()
		{
			if (textBoxLog.InvokeRequired)
			{
				textBoxLog.BeginInvoke((MethodInvoker)delegate() { 
					textBoxLog.Text = "=== RESET ===\r\n";
				});
				return;
			}
			
			textBoxLog.Text = "=== RESET ===\r\n";
		}
		
		public void AddToLog(string sText)
		{
			if (textBoxLog.InvokeRequired)
			{
				textBoxLog.BeginInvoke((MethodInvoker)delegate() { 
					// Past 32000 characters the first 16000 are dropped; a 32001-character log
					// keeps its last 16001 characters before the new line is appended.
					if (32000 < textBoxLog.Text.Length)
						textBoxLog.Text = textBoxLog.Text.Substring(16000);
					textBoxLog.Text += sText + "\r\n";
				});
				// Scrolling is posted as a second message so it runs after the text update queued
				// just above.
				textBoxLog.BeginInvoke((MethodInvoker)delegate() {
					textBoxLog.SelectionStart = textBoxLog.Text.Length;
					textBoxLog.ScrollToCaret();
				});
				return;
			}
			
			if (32000 < textBoxLog.Text.Length)
				textBoxLog.Text = textBoxLog.Text.Substring(16000);
			textBoxLog.Text += sText + "\r\n";
			textBoxLog.SelectionStart = textBoxLog.Text.Length;
			textBoxLog.ScrollToCaret();
		}
		
		
		
		private void UpdateStatusText()
		{
			if (Program.m_bWatchDogActive)
			{
				textStatusWatchDog.Text      = "ON";
				textStatusWatchDog.ForeColor = Color.LimeGreen;
			}
			else
			{
				textStatusWatchDog.Text      = "OFF";
				textStatusWatchDog.ForeColor = Color.Red;
			}
			
			if (Program.m_bServerRunning)
			{
				textStatusServer.Text      = "ON";
				textStatusServer.ForeColor = Color.LimeGreen;
			}
			else
			{
				textStatusServer.Text      = "OFF";
				textStatusServer.ForeColor = Color.Gray;
			}
		}
		
		/// <summary>
		/// iShowBalloon is the balloon timeout in milliseconds; 0 only refreshes the tooltip and
		/// balloon text without showing it.
		/// </summary>
		private void UpdateTrayIconInfo(int iShowBalloon = 0, string sAlert = null)
		{
			string s = "Watchdog 2.0.7\n";
			if (!string.IsNullOrEmpty(sAlert))
				s += " " + sAlert + "\n";
			s += "Watch[" + (Program.m_bWatchDogActive ? "on" : "off") + "]\n";
			s += "Server[" + (Program.m_bServerRunning ? "on" : "off") + "]\n";
			
			TrayNotifyIcon.BalloonTipText = s;
			TrayNotifyIcon.Text           = s;
			
			if (0 < iShowBalloon)
				TrayNotifyIcon.ShowBalloonTip(iShowBalloon);
		}
		
		
		public void RebuildMissionListView()
		{
			listViewMissions.BeginUpdate();
			listViewMissions.Items.Clear();
			int idx = 0;
			foreach (CMission mis in Program.m_Missions.m_List)
			{
				// The status cell starts empty and is filled by UpdateMissionItemStatus, which
				// relies on the view row index matching the index in m_Missions.m_List.
				ListViewItem item = new ListViewItem(new string[]{"", Path.GetFileNameWithoutExtension(mis.m_sMisFile)});
				listViewMissions.Items.Add(item);
				UpdateMissionItemStatus(idx);
				++idx;
			}
			listViewMissions.EndUpdate();
		}
		
		private void UpdateMissionItemStatus(int idx)
		{
			if ((idx < 0) || (idx >= listViewMissions.Items.Count))
				return;
			var mis = Program.m_Missions.m_List[idx];
			ListViewItem item = listViewMissions.Items[idx];
			
			// update text
			var lstStats = new List<string>();
			if (mis.m_bRunning)
				lstStats.Add("Running");
			// DateTime.MinValue marks a mission with no scheduled start time.
			if (mis.m_dtStartAt != DateTime.MinValue)		// empty DateTime
				lstStats.Add(string.Format("{0:0000}-{1:00}-{2:00} {3:00}:{4:00}", mis.m_dtStartAt.Year, mis.m_dtStartAt.Month, mis.m_dtStartAt.Day, mis.m_dtStartAt.Hour, mis.m_dtStartAt.Minute));
			if (mis.m_bNext)
				lstStats.Add("Next");
			if (mis.m_bOffRoster)
				lstStats.Add("Off roster");
			// Flags join in a fixed order, e.g. a running next mission shows "Running,Next" and
			// its tooltip "name; Running,Next".
			item.SubItems[0].Text = string.Join(",", lstStats.ToArray());
			item.ToolTipText      = item.SubItems[1].Text + "; " + item.SubItems[0].Text;
			
			// update color
			if (mis.m_bRunning)
			{
				item.ForeColor = Color.Red;
				item.BackColor = Color.LightYellow;
			}
			else if (mis.m_bOffRoster)
			{
				item.ForeColor = Color.Gray;
				item.BackColor = Color.White;
			}
			else if (mis.m_bNext)
			{
				item.ForeColor = Color.Blue;
				item.BackColor = Color.White;
			}
			else
			{
				item.ForeColor = Color.Black;
				item.BackColor = Color.White;
			}
		}
		
		
		
		public void HighlightMissionStarting(int idxMission, bool bToggle)
		{
			if (listViewMissions.InvokeRequired)
			{
				listViewMissions.BeginInvoke((MethodInvoker)delegate() {
					// Only the status cell is tinted, leaving the whole-row colours set by
					// UpdateMissionItemStatus in place.
					listViewMissions.Items[idxMission].SubItems[0].BackColor = (bToggle ? Color.LightYellow : Color.White);
				});
				return;
			}
			
			listViewMissions.Items[idxMission].SubItems[0].BackColor = (bToggle ? Color.LightYellow : Color.White);
		}
		
		
		public void DeleteMission(int idx)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { DeleteMission(idx); });
				return;
			}
			if ((idx < 0) || (idx >= listViewMissions.Items.Count))
				return;
			
			// Removes just the view row; rows after it shift down one index, like the backing
			// list.
			listViewMissions.Items.RemoveAt(idx);
		}
		
		
		public void UpdateMissionRosterStatus(int idx)
		{
			if ((idx < 0) || (idx >= listViewMissions.Items.Count))
				return;
			UpdateMissionItemStatus(idx);
			// Buttons are refreshed only when the changed row is the selected one, since they
			// describe the selection.
			if (listViewMissions.SelectedIndices.Count == 0 || idx != listViewMissions.SelectedIndices[0])
				return;
			UpdateMissionButtons(idx);
		}
		
		
		public void SetMissionNext(int idx, bool bIsNext)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { SetMissionNext(idx, bIsNext); });
				return;
			}
			if ((idx < 0) || (idx >= listViewMissions.Items.Count))
				return;
			UpdateMissionItemStatus(idx);
			if (listViewMissions.SelectedIndices.Count == 0 || idx != listViewMissions.SelectedIndices[0])
				return;
			UpdateMissionButtons(idx);
		}
		
	
		public void SetMissionRunning(int idx, bool bIsRunning)
		{
			if (InvokeRequired)
			{
				BeginInvoke((MethodInvoker)delegate() { SetMissionRunning(idx, bIsRunning); });
				return;
			}
			if ((idx < 0) || (idx >= listViewMissions.Items.Count))
				return;
			UpdateRunningMissionItem(idx, bIsRunning);
			if (listViewMissions.SelectedIndices.Count == 0 || idx != listViewMissions.SelectedIndices[0])
				return;
			UpdateMissionButtons(idx);
		}
		
		private void UpdateRunningMissionItem(int idx, bool bIsRunning)
		{
			// just update that one item
			UpdateMissionItemStatus(idx);
		}
		
		
		/// <summary>
		/// The items themselves are taken out and inserted at each other's index, so that their
		/// sub-items are drawn in their new rows. The selection moves with the item from idx1 to idx2.
		/// </summary>
		public void SwapMissionListViewItem(int idx1, int idx2)
		{
			if ((idx1 < 0) || (idx1 >= listViewMissions.Items.Count))
				return;
			if ((idx2 < 0) || (idx2 >= listViewMissions.Items.Count))
				return;
			listViewMissions.BeginUpdate();
			// do the swap
			int iLow = Math.Min(idx1, idx2), iHigh = Math.Max(idx1, idx2);
			ListViewItem tLow = listViewMissions.Items[iLow];
			ListViewItem tHigh = listViewMissions.Items[iHigh];
			listViewMissions.Items.RemoveAt(iHigh);
			listViewMissions.Items.RemoveAt(iLow);
			listViewMissions.Items.Insert(iLow, tHigh);
			listViewMissions.Items.Insert(iHigh, tLow);
			// With MultiSelect off, moving the selection from idx1 to idx2 keeps the moved mission
			// selected.
			listViewMissions.SelectedIndices.Remove(idx1);
			listViewMissions.SelectedIndices.Add(idx2);
			listViewMissions.EndUpdate();
		}
		
		private void UpdateMissionButtons(int idx)
		{
			// An idx of -1 means no selection and disables every mission button.
			bool bIdxOk = (-1 != idx);
			bool bOffRoster = (bIdxOk ? Program.m_Missions.m_List[idx].m_bOffRoster : false);
			bool bIsNext = (bIdxOk ? Program.m_Missions.m_List[idx].m_bNext : false);
			bool bIsRunning = (bIdxOk ? Program.m_Missions.m_List[idx].m_bRunning : false);
			
			butMissionDelete.Enabled          = bIdxOk && !bIsRunning;
			butMissionDown.Enabled            = bIdxOk;
			// Set As Next is offered only for an on-roster mission that is not already next.
			butMissionSetNext.Enabled         = bIdxOk && !bOffRoster && !bIsNext;
			butMissionSchedule.Enabled        = bIdxOk;
			butMissionToggleOnRoster.Enabled  = bIdxOk;
			// The label names the action a click would take, the opposite of the current roster
			// state.
			butMissionToggleOnRoster.Text     = (bOffRoster ? "On Roster" : "Off Roster");
			butMissionUp.Enabled              = bIdxOk;
		}
		
		// ======== MISSIONS
		void OnMission_AddMission(object sender, EventArgs e)
		{
			OpenFileDialog FileDlg = new OpenFileDialog();
			FileDlg.Filter         = "Mission Files (*.mis)|*.mis";
			FileDlg.FilterIndex    = 1;
			FileDlg.InitialDirectory = Program.m_Config.m_sUserdocPath + Program.m_Config.m_sLastAddMissionPath;
			
			// Reopens the dialog until the chosen file lies under the user documents path or the
			// user cancels; the path test is a plain string prefix check.
			while (true)
			{
				if (FileDlg.ShowDialog() != DialogResult.OK)
					return;
				
				if (FileDlg.FileName.StartsWith(Program.m_Config.m_sUserdocPath))
					break;
				MessageBox.Show("The mission file must be within or below\n" + Program.m_Config.m_sUserdocPath, "Watchdog 2.0.7", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			Program.m_Missions.Add(FileDlg.FileName);
		}
		
		void OnMission_SelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			int idx = -1;
			// MultiSelect is off, so the first selected index is the only one.
			if (0 != listViewMissions.SelectedIndices.Count)
				idx = listViewMissions.SelectedIndices[0];
			UpdateMissionButtons(idx);
		}
		
		void OnMission_MoveUp(object sender, EventArgs e)
		{
			if (0 == listViewMissions.SelectedIndices.Count)
				return;
			Program.m_Missions.MoveUp(listViewMissions.SelectedIndices[0]);
		}
		
		void OnMission_MoveDown(object sender, EventArgs e)
		{
			if (0 == listViewMissions.SelectedIndices.Count)
				return;
			Program.m_Missions.MoveDown(listViewMissions.SelectedIndices[0]);
		}
		
		void OnMission_Delete(object sender, EventArgs e)
		{
			if (0 == listViewMissions.SelectedIndices.Count)
				return;
			Program.m_Missions.Delete(listViewMissions.SelectedIndices[0]);
		}
		
		void OnMission_SetAsNext(object sender, EventArgs e)
		{
			if (0 == listViewMissions.SelectedIndices.Count)
				return;
			Program.m_Missions.SetNextMission(listViewMissions.SelectedIndices[0]);
		}
		
		void OnMission_ToggleOnRoster(object sender, EventArgs e)
		{
			Program.m_Missions.ToggleOnRoster(listViewMissions.SelectedIndices[0]);
		}
		
		void OnMission_Schedule(object sender, EventArgs e)
		{
			if (0 == listViewMissions.SelectedIndices.Count)
				return;
			int idx = listViewMissions.SelectedIndices[0];
			DialogSchedule dlg = new DialogSchedule(idx);
			DialogResult result = dlg.ShowDialog(this);
			if (result == DialogResult.OK)
			{
				UpdateMissionItemStatus(idx);
			}
			dlg.Dispose();
		}
		
		
		// ======== PROCESS
		
		void OnProcess_StartWatchDog(object sender, EventArgs e)
		{
			Program.StartWatchDog();
		}
		
		void OnProcess_StopWatchDog(object sender, EventArgs e)
		{
			Program.StopWatchDog();
		}
		
		private void ToggleButtonWatchDogNextMission(bool bEnabled)
		{
			if (butProcessWatchDogNextMission.InvokeRequired)
			{
				butProcessWatchDogNextMission.BeginInvoke((MethodInvoker)delegate() { 
					butProcessWatchDogNextMission.Enabled = bEnabled;
				});
				return;
			}
			butProcessWatchDogNextMission.Enabled = bEnabled;
		}
		void OnProcess_WatchDogNextMission(object sender, EventArgs e)
		{
			Program.RestartServer();
		}
		
		private void ToggleButtonServerStart(bool bEnabled)
		{
			if (butProcessStartServer.InvokeRequired)
			{
				butProcessStartServer.BeginInvoke((MethodInvoker)delegate() { 
					butProcessStartServer.Enabled = bEnabled;
				});
				return;
			}
			butProcessStartServer.Enabled = bEnabled;
		}
		
		private void ToggleButtonServerStop(bool bEnabled)
		{
			if (butProcessStopServer.InvokeRequired)
			{
				butProcessStartServer.BeginInvoke((MethodInvoker)delegate() { 
					// Either button's handle is on the UI thread, so posting through the start
					// button still runs the change there.
					butProcessStopServer.Enabled = bEnabled;
				});
				return;
			}
			butProcessStopServer.Enabled = bEnabled;
		}

		void OnProcess_StartServer(object sender, EventArgs e)
		{
			Program.StartServer();
		}
		
		void OnProcess_StopServer(object sender, EventArgs e)
		{
			Program.StopServer();
		}
		
		
		// ======== SETTINGS
		
		
		void OnSettingsLogLevel_ValueChanged(object sender, EventArgs e)
		{
			Program.m_Config.m_iGuiLogLevel = Convert.ToInt32(valSettingsLogLevel.Value);
		}
		
		void OnMainWindowTrayIcon_Click(object sender, MouseEventArgs e)
		{
			// A tray click minimizes a normal window, which Resize then hides, or shows and
			// restores a minimized one; a maximized window is ignored.
			if (WindowState == FormWindowState.Normal)
			{
				WindowState = FormWindowState.Minimized;
			}
			else if (WindowState == FormWindowState.Minimized)
			{
				// Mono raises Resize, still minimized, while the window is shown again.
				m_bRestoring = true;
				Show();
				m_bRestoring = false;
				WindowState = FormWindowState.Normal;
			}
		}
		
		void OnMainWindow_Resize(object sender, EventArgs e)
		{
			// A minimized window is hidden from the taskbar, leaving the tray icon as the way
			// back.
			if (WindowState == FormWindowState.Minimized && !m_bRestoring)
				Hide();
		}
		
		void OnMainWindow_ServerStartAnim(object sender, EventArgs e)
		{
			m_bServerStartAnimToggle = !m_bServerStartAnimToggle;
			// Each tick alternates highlight and icon between two states, so the pair flashes in
			// step while the timer is enabled.
			if (m_bServerStartAnimToggle) {
				HighlightMissionStarting(m_idxServerStartAnimMission, true);
				TrayNotifyIcon.Icon = Properties.Resources.WatchDogIcon_BgFFF;
			} else {
				TrayNotifyIcon.Icon = Properties.Resources.WatchDogIcon_BgFF0;
				HighlightMissionStarting(m_idxServerStartAnimMission, false);
			}
		}
		
		// CONFIG
		void OnSettingsServerInfo_CheckChanged(object sender, EventArgs e)
		{
			if (m_bIgnoreChanges)
				return;
			RadioButton r = sender as RadioButton;
			// Stores the tag number of whichever button raised the event, 0 for "Don't" or 1 to 4.
			Program.m_Config.m_iAddMissionName = int.Parse((string)r.Tag);
		}
		
		void OnSettingsLauncher64_Browse(object sender, EventArgs e)
		{
			// The config object runs the file choice itself; the box is then refreshed from
			// whatever path it holds.
			Program.m_Config.ConfigureLauncher64();
			textBoxSettingsLauncher64.Text = Program.m_Config.m_sLauncher64;
		}
		
		void OnSettingsLauncherParams_Changed(object sender, EventArgs e)
		{
			if (m_bIgnoreChanges)
				return;
			Program.m_Config.m_sLauncher64Params = textBoxSettingsLauncherParams.Text;
		}
		
		void OnSettingsServerCommands_TextChanged(object sender, System.EventArgs e)
		{
			if (m_bIgnoreChanges)
				return;
			// Splits on any line-ending style and drops blank lines, so "a\r\n\r\nb" becomes two
			// commands; the list is rebuilt on every keystroke.
			string[] cmds = textBoxSettingsServerCommands.Text.Split( new string[]{"\r\n", "\r", "\n"}, StringSplitOptions.RemoveEmptyEntries );
			Program.m_Config.m_lstServerCommands.Clear();
			foreach (string s in cmds)
				Program.m_Config.m_lstServerCommands.Add(s);
		}
		
		
		void OnCfgExecBeforeLaunch_Browse(object sender, EventArgs e)
		{
			Program.m_Config.ConfigureExecBeforeLaunch();
			valCfgExecBeforeLaunch.Text = Program.m_Config.m_sExecBeforeLaunch;
		}
		
		void OnCfgExecBeforeLaunchParams_Changed(object sender, EventArgs e)
		{
			if (m_bIgnoreChanges)
				return;
			Program.m_Config.m_sExecBeforeLaunchParams = valCfgExecBeforeLaunchParams.Text;
		}
		
		void OnCfgExecBeforeLaunchEnable_Click(object sender, EventArgs e)
		{
			// Checking is refused, and the box cleared, when no executable path is set or the file
			// no longer exists; unchecking always passes through.
			if (chkCfgExecBeforeLaunch.Checked)
			{
				if (string.IsNullOrEmpty(Program.m_Config.m_sExecBeforeLaunch))
				{
					MessageBox.Show("Please browse for an executable file first.");
					chkCfgExecBeforeLaunch.Checked = false;
				}
				else if (!File.Exists(Program.m_Config.m_sExecBeforeLaunch))
				{
					MessageBox.Show("The given executable file does not exist (anymore?)");
					chkCfgExecBeforeLaunch.Checked = false;
				}
			}
			Program.m_Config.m_bExecBeforeLaunch = chkCfgExecBeforeLaunch.Checked;
		}
		
		void OnSettingsSecToWaitFor_LoadMission_ValueChanged(object sender, EventArgs e)
		{
			// The control's range is 0 to 1000 with no decimal places, so the cast to int keeps
			// the value exact.
			Program.m_Config.m_SecToWait.MissLoad = (int)valCfgSecToWaitFor_MissLoad.Value;
		}
		
		void OnSettingsSecToWaitFor_BattleStart_ValueChanged(object sender, EventArgs e)
		{
			Program.m_Config.m_SecToWait.BattleStart = (int)valCfgSecToWaitFor_BattleStart.Value;
		}
		
		void OnSettingsSecToWaitFor_ServerCommand_ValueChanged(object sender, EventArgs e)
		{
			Program.m_Config.m_SecToWait.ServerCommand = (int)valCfgSecToWaitFor_ServerCommand.Value;
		}
		
		
		// ====== WORKER
		
		void WorkerProc()
		{
			// Each pass either runs one queued task or, only when the queue is empty, performs one
			// monitoring step.
			while (m_bRunWorker)
			{
				// tasks from main
				if (0 < m_WorkerTasks.Count)
				{
					WorkerTask task = m_WorkerTasks.Dequeue();
					switch (task.sId)
					{
						case "StartServer":
						{
							int iMission = (int)task.Param;
							// Reports the outcome back through Program, which in turn notifies the
							// window on the UI thread.
							if (!CCtrlServer.StartServer(iMission))
								Program.SetServerStartFailed(iMission);
							else
								Program.SetServerStarted(iMission);
						} break;
						
						case "StopServer":
						{
							if (CCtrlServer.StopServer())
								Program.SetServerStopped();
						} break;
						
						case "RestartServer":
						{
							// The start is queued as a second step at the back of the queue, so
							// any task queued before it or while StopServer ran is handled first.
							Program.StopServer();
							m_WorkerTasks.Enqueue(new WorkerTask("RestartServer_Step2", null));
						} break;
						
						case "RestartServer_Step2":
						{
							Program.StartServer();
						} break;
					}
					
					// sleep a little bit
					if (0 < m_WorkerTasks.Count)
						Thread.Sleep(500);
				}
				else
				
				// monitoring
				if (Program.m_bWatchDogActive)
				{
					bool bServerRunning = CCtrlServer.IsServerRunning();
					// An error state is treated as stopped: the server is killed and marked
					// stopped, then this same pass drops into the start branch below after a
					// three-second pause.
					if (bServerRunning && CCtrlServer.IsServerOnError())
					{
						Program.m_Log.Add(0, "Detected server to be on error");
						CCtrlServer.KillServer();
						bServerRunning = false;
						Program.SetServerStopped();
						// next step will start it
						Thread.Sleep(3000);
					}
					
					if (!bServerRunning)
					{
						// Only a transition from running to not running is logged and reported,
						// with a three-second pause before the restart.
						if (Program.m_bServerRunning)
						{
							Program.m_Log.Add(0, "Server has stopped");
							Program.SetServerStopped();
							Thread.Sleep(3000);
						}
						Program.StartServer();
					}
					else
					{
						Program.SetServerRunning(bServerRunning);
						
						int idxMission = -1;
						// A mission whose scheduled time has come becomes next and the server is
						// restarted to load it.
						if (-1 != (idxMission = Program.m_Missions.GetMissionScheduledForNow()))
						{
							Program.m_Missions.SetScheduledAsNextMission(idxMission);
							Program.RestartServer();
						}
					}
					
					// The active watchdog polls every 50 ms; without it the loop only reports the
					// running state every 500 ms.
					Thread.Sleep(50);
				}
				else
				{
					Program.SetServerRunning(CCtrlServer.IsServerRunning());
					Thread.Sleep(500);
				}
			}
		}
		
	}
}
