namespace WatchDog
{
	partial class MainWindow
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
			this.listViewMissions = new System.Windows.Forms.ListView();
			this.Status = new System.Windows.Forms.ColumnHeader();
			this.Mission = new System.Windows.Forms.ColumnHeader();
			this.butMissionUp = new System.Windows.Forms.Button();
			this.butMissionDown = new System.Windows.Forms.Button();
			this.butMissionAdd = new System.Windows.Forms.Button();
			this.butMissionDelete = new System.Windows.Forms.Button();
			this.groupMissions = new System.Windows.Forms.GroupBox();
			this.butMissionSchedule = new System.Windows.Forms.Button();
			this.butMissionSetNext = new System.Windows.Forms.Button();
			this.butMissionToggleOnRoster = new System.Windows.Forms.Button();
			this.butProcessStartWatchDog = new System.Windows.Forms.Button();
			this.butProcessStopWatchDog = new System.Windows.Forms.Button();
			this.butProcessStartServer = new System.Windows.Forms.Button();
			this.butProcessStopServer = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageLog = new System.Windows.Forms.TabPage();
			this.labelLogLevel = new System.Windows.Forms.Label();
			this.valSettingsLogLevel = new System.Windows.Forms.NumericUpDown();
			this.textBoxLog = new System.Windows.Forms.TextBox();
			this.tabPageCfg = new System.Windows.Forms.TabPage();
			this.tabCtrlCfg = new System.Windows.Forms.TabControl();
			this.tabPageCfgBasic = new System.Windows.Forms.TabPage();
			this.groupBoxServerCommands = new System.Windows.Forms.GroupBox();
			this.textBoxSettingsServerCommands = new System.Windows.Forms.TextBox();
			this.groupBoxSettingsLauncher64 = new System.Windows.Forms.GroupBox();
			this.labelSettingsLauncherParams = new System.Windows.Forms.Label();
			this.textBoxSettingsLauncherParams = new System.Windows.Forms.TextBox();
			this.butSettingsLauncher64 = new System.Windows.Forms.Button();
			this.textBoxSettingsLauncher64 = new System.Windows.Forms.TextBox();
			this.groupBoxServerInfo = new System.Windows.Forms.GroupBox();
			this.radioButServerInfo_4 = new System.Windows.Forms.RadioButton();
			this.radioButServerInfo_3 = new System.Windows.Forms.RadioButton();
			this.radioButServerInfo_2 = new System.Windows.Forms.RadioButton();
			this.radioButServerInfo_1 = new System.Windows.Forms.RadioButton();
			this.radioButServerInfo_no = new System.Windows.Forms.RadioButton();
			this.tabPageCfgAdvanced = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.labelCfgSecToWaitFor_ServerCommand = new System.Windows.Forms.Label();
			this.labelCfgSecToWaitFor_BattleStart = new System.Windows.Forms.Label();
			this.labelCfgSecToWaitFor_MissLoad = new System.Windows.Forms.Label();
			this.valCfgSecToWaitFor_ServerCommand = new System.Windows.Forms.NumericUpDown();
			this.valCfgSecToWaitFor_BattleStart = new System.Windows.Forms.NumericUpDown();
			this.valCfgSecToWaitFor_MissLoad = new System.Windows.Forms.NumericUpDown();
			this.groupBoxCfgExecBeforeLaunch = new System.Windows.Forms.GroupBox();
			this.chkCfgExecBeforeLaunch = new System.Windows.Forms.CheckBox();
			this.labelCfgExecBeforeLaunchParams = new System.Windows.Forms.Label();
			this.valCfgExecBeforeLaunchParams = new System.Windows.Forms.TextBox();
			this.butCfgExecBeforeLaunch = new System.Windows.Forms.Button();
			this.valCfgExecBeforeLaunch = new System.Windows.Forms.TextBox();
			this.TrayNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.TimerServerStartAnim = new System.Windows.Forms.Timer(this.components);
			this.butProcessWatchDogNextMission = new System.Windows.Forms.Button();
			this.labelStatusWatchdog = new System.Windows.Forms.Label();
			this.labelStatusServer = new System.Windows.Forms.Label();
			this.textStatusWatchDog = new System.Windows.Forms.Label();
			this.textStatusServer = new System.Windows.Forms.Label();
			this.groupMissions.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageLog.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.valSettingsLogLevel)).BeginInit();
			this.tabPageCfg.SuspendLayout();
			this.tabCtrlCfg.SuspendLayout();
			this.tabPageCfgBasic.SuspendLayout();
			this.groupBoxServerCommands.SuspendLayout();
			this.groupBoxSettingsLauncher64.SuspendLayout();
			this.groupBoxServerInfo.SuspendLayout();
			this.tabPageCfgAdvanced.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.valCfgSecToWaitFor_ServerCommand)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.valCfgSecToWaitFor_BattleStart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.valCfgSecToWaitFor_MissLoad)).BeginInit();
			this.groupBoxCfgExecBeforeLaunch.SuspendLayout();
			this.SuspendLayout();
			// 
			// listViewMissions
			// 
			this.listViewMissions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.Status,
				this.Mission});
			this.listViewMissions.FullRowSelect = true;
			this.listViewMissions.GridLines = true;
			this.listViewMissions.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listViewMissions.HideSelection = false;
			this.listViewMissions.Location = new System.Drawing.Point(18, 31);
			this.listViewMissions.MultiSelect = false;
			this.listViewMissions.Name = "listViewMissions";
			this.listViewMissions.ShowGroups = false;
			this.listViewMissions.ShowItemToolTips = true;
			this.listViewMissions.Size = new System.Drawing.Size(314, 401);
			this.listViewMissions.TabIndex = 0;
			this.listViewMissions.UseCompatibleStateImageBehavior = false;
			this.listViewMissions.View = System.Windows.Forms.View.Details;
			this.listViewMissions.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.OnMission_SelectionChanged);
			// 
			// Status
			// 
			this.Status.Text = "Status";
			this.Status.Width = 120;
			// 
			// Mission
			// 
			this.Mission.Text = "Mission";
			this.Mission.Width = 190;
			// 
			// butMissionUp
			// 
			this.butMissionUp.Location = new System.Drawing.Point(326, 97);
			this.butMissionUp.Name = "butMissionUp";
			this.butMissionUp.Size = new System.Drawing.Size(84, 23);
			this.butMissionUp.TabIndex = 1;
			this.butMissionUp.Text = "Move Up";
			this.butMissionUp.UseVisualStyleBackColor = true;
			this.butMissionUp.Click += new System.EventHandler(this.OnMission_MoveUp);
			// 
			// butMissionDown
			// 
			this.butMissionDown.Location = new System.Drawing.Point(326, 126);
			this.butMissionDown.Name = "butMissionDown";
			this.butMissionDown.Size = new System.Drawing.Size(84, 23);
			this.butMissionDown.TabIndex = 2;
			this.butMissionDown.Text = "Move Down";
			this.butMissionDown.UseVisualStyleBackColor = true;
			this.butMissionDown.Click += new System.EventHandler(this.OnMission_MoveDown);
			// 
			// butMissionAdd
			// 
			this.butMissionAdd.Location = new System.Drawing.Point(326, 19);
			this.butMissionAdd.Name = "butMissionAdd";
			this.butMissionAdd.Size = new System.Drawing.Size(84, 23);
			this.butMissionAdd.TabIndex = 3;
			this.butMissionAdd.Text = "Add Mission";
			this.butMissionAdd.UseVisualStyleBackColor = true;
			this.butMissionAdd.Click += new System.EventHandler(this.OnMission_AddMission);
			// 
			// butMissionDelete
			// 
			this.butMissionDelete.Location = new System.Drawing.Point(326, 307);
			this.butMissionDelete.Name = "butMissionDelete";
			this.butMissionDelete.Size = new System.Drawing.Size(84, 23);
			this.butMissionDelete.TabIndex = 4;
			this.butMissionDelete.Text = "Delete";
			this.butMissionDelete.UseVisualStyleBackColor = true;
			this.butMissionDelete.Click += new System.EventHandler(this.OnMission_Delete);
			// 
			// groupMissions
			// 
			this.groupMissions.Controls.Add(this.butMissionSchedule);
			this.groupMissions.Controls.Add(this.butMissionSetNext);
			this.groupMissions.Controls.Add(this.butMissionToggleOnRoster);
			this.groupMissions.Controls.Add(this.butMissionDelete);
			this.groupMissions.Controls.Add(this.butMissionAdd);
			this.groupMissions.Controls.Add(this.butMissionUp);
			this.groupMissions.Controls.Add(this.butMissionDown);
			this.groupMissions.Location = new System.Drawing.Point(12, 12);
			this.groupMissions.Name = "groupMissions";
			this.groupMissions.Size = new System.Drawing.Size(416, 432);
			this.groupMissions.TabIndex = 5;
			this.groupMissions.TabStop = false;
			this.groupMissions.Text = "Missions";
			// 
			// butMissionSchedule
			// 
			this.butMissionSchedule.Location = new System.Drawing.Point(326, 205);
			this.butMissionSchedule.Name = "butMissionSchedule";
			this.butMissionSchedule.Size = new System.Drawing.Size(84, 23);
			this.butMissionSchedule.TabIndex = 7;
			this.butMissionSchedule.Text = "Schedule";
			this.butMissionSchedule.UseVisualStyleBackColor = true;
			this.butMissionSchedule.Click += new System.EventHandler(this.OnMission_Schedule);
			// 
			// butMissionSetNext
			// 
			this.butMissionSetNext.Location = new System.Drawing.Point(326, 179);
			this.butMissionSetNext.Name = "butMissionSetNext";
			this.butMissionSetNext.Size = new System.Drawing.Size(84, 23);
			this.butMissionSetNext.TabIndex = 6;
			this.butMissionSetNext.Text = "Set As Next";
			this.butMissionSetNext.UseVisualStyleBackColor = true;
			this.butMissionSetNext.Click += new System.EventHandler(this.OnMission_SetAsNext);
			// 
			// butMissionToggleOnRoster
			// 
			this.butMissionToggleOnRoster.Location = new System.Drawing.Point(326, 234);
			this.butMissionToggleOnRoster.Name = "butMissionToggleOnRoster";
			this.butMissionToggleOnRoster.Size = new System.Drawing.Size(84, 23);
			this.butMissionToggleOnRoster.TabIndex = 6;
			this.butMissionToggleOnRoster.Text = "Set Off Roster";
			this.butMissionToggleOnRoster.UseVisualStyleBackColor = true;
			this.butMissionToggleOnRoster.Click += new System.EventHandler(this.OnMission_ToggleOnRoster);
			// 
			// butProcessStartWatchDog
			// 
			this.butProcessStartWatchDog.Location = new System.Drawing.Point(461, 109);
			this.butProcessStartWatchDog.Name = "butProcessStartWatchDog";
			this.butProcessStartWatchDog.Size = new System.Drawing.Size(116, 44);
			this.butProcessStartWatchDog.TabIndex = 6;
			this.butProcessStartWatchDog.Text = "Start Keeping Watch";
			this.butProcessStartWatchDog.UseVisualStyleBackColor = true;
			this.butProcessStartWatchDog.Click += new System.EventHandler(this.OnProcess_StartWatchDog);
			// 
			// butProcessStopWatchDog
			// 
			this.butProcessStopWatchDog.Location = new System.Drawing.Point(461, 159);
			this.butProcessStopWatchDog.Name = "butProcessStopWatchDog";
			this.butProcessStopWatchDog.Size = new System.Drawing.Size(116, 44);
			this.butProcessStopWatchDog.TabIndex = 7;
			this.butProcessStopWatchDog.Text = "Stop Keeping Watch";
			this.butProcessStopWatchDog.UseVisualStyleBackColor = true;
			this.butProcessStopWatchDog.Click += new System.EventHandler(this.OnProcess_StopWatchDog);
			// 
			// butProcessStartServer
			// 
			this.butProcessStartServer.Location = new System.Drawing.Point(461, 338);
			this.butProcessStartServer.Name = "butProcessStartServer";
			this.butProcessStartServer.Size = new System.Drawing.Size(116, 44);
			this.butProcessStartServer.TabIndex = 8;
			this.butProcessStartServer.Text = "Start Server";
			this.butProcessStartServer.UseVisualStyleBackColor = true;
			this.butProcessStartServer.Click += new System.EventHandler(this.OnProcess_StartServer);
			// 
			// butProcessStopServer
			// 
			this.butProcessStopServer.Location = new System.Drawing.Point(461, 388);
			this.butProcessStopServer.Name = "butProcessStopServer";
			this.butProcessStopServer.Size = new System.Drawing.Size(116, 44);
			this.butProcessStopServer.TabIndex = 9;
			this.butProcessStopServer.Text = "Stop Server";
			this.butProcessStopServer.UseVisualStyleBackColor = true;
			this.butProcessStopServer.Click += new System.EventHandler(this.OnProcess_StopServer);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageLog);
			this.tabControl.Controls.Add(this.tabPageCfg);
			this.tabControl.Location = new System.Drawing.Point(610, 12);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(426, 432);
			this.tabControl.TabIndex = 10;
			// 
			// tabPageLog
			// 
			this.tabPageLog.Controls.Add(this.labelLogLevel);
			this.tabPageLog.Controls.Add(this.valSettingsLogLevel);
			this.tabPageLog.Controls.Add(this.textBoxLog);
			this.tabPageLog.Location = new System.Drawing.Point(4, 22);
			this.tabPageLog.Name = "tabPageLog";
			this.tabPageLog.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageLog.Size = new System.Drawing.Size(418, 406);
			this.tabPageLog.TabIndex = 0;
			this.tabPageLog.Text = "Log";
			this.tabPageLog.UseVisualStyleBackColor = true;
			// 
			// labelLogLevel
			// 
			this.labelLogLevel.AutoSize = true;
			this.labelLogLevel.Location = new System.Drawing.Point(304, 8);
			this.labelLogLevel.Name = "labelLogLevel";
			this.labelLogLevel.Size = new System.Drawing.Size(57, 13);
			this.labelLogLevel.TabIndex = 2;
			this.labelLogLevel.Text = "Log Level:";
			// 
			// valSettingsLogLevel
			// 
			this.valSettingsLogLevel.Location = new System.Drawing.Point(367, 6);
			this.valSettingsLogLevel.Maximum = new decimal(new int[] {
				9,
				0,
				0,
				0});
			this.valSettingsLogLevel.Name = "valSettingsLogLevel";
			this.valSettingsLogLevel.Size = new System.Drawing.Size(45, 20);
			this.valSettingsLogLevel.TabIndex = 1;
			this.valSettingsLogLevel.ValueChanged += new System.EventHandler(this.OnSettingsLogLevel_ValueChanged);
			// 
			// textBoxLog
			// 
			this.textBoxLog.BackColor = System.Drawing.Color.White;
			this.textBoxLog.Location = new System.Drawing.Point(6, 32);
			this.textBoxLog.Multiline = true;
			this.textBoxLog.Name = "textBoxLog";
			this.textBoxLog.ReadOnly = true;
			this.textBoxLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxLog.Size = new System.Drawing.Size(406, 366);
			this.textBoxLog.TabIndex = 0;
			this.textBoxLog.WordWrap = false;
			// 
			// tabPageCfg
			// 
			this.tabPageCfg.Controls.Add(this.tabCtrlCfg);
			this.tabPageCfg.Location = new System.Drawing.Point(4, 22);
			this.tabPageCfg.Name = "tabPageCfg";
			this.tabPageCfg.Size = new System.Drawing.Size(418, 406);
			this.tabPageCfg.TabIndex = 2;
			this.tabPageCfg.Text = "Settings";
			this.tabPageCfg.UseVisualStyleBackColor = true;
			// 
			// tabCtrlCfg
			// 
			this.tabCtrlCfg.Controls.Add(this.tabPageCfgBasic);
			this.tabCtrlCfg.Controls.Add(this.tabPageCfgAdvanced);
			this.tabCtrlCfg.Location = new System.Drawing.Point(3, 13);
			this.tabCtrlCfg.Name = "tabCtrlCfg";
			this.tabCtrlCfg.SelectedIndex = 0;
			this.tabCtrlCfg.Size = new System.Drawing.Size(412, 390);
			this.tabCtrlCfg.TabIndex = 0;
			// 
			// tabPageCfgBasic
			// 
			this.tabPageCfgBasic.Controls.Add(this.groupBoxServerCommands);
			this.tabPageCfgBasic.Controls.Add(this.groupBoxSettingsLauncher64);
			this.tabPageCfgBasic.Controls.Add(this.groupBoxServerInfo);
			this.tabPageCfgBasic.Location = new System.Drawing.Point(4, 22);
			this.tabPageCfgBasic.Name = "tabPageCfgBasic";
			this.tabPageCfgBasic.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageCfgBasic.Size = new System.Drawing.Size(404, 364);
			this.tabPageCfgBasic.TabIndex = 0;
			this.tabPageCfgBasic.Text = "Basic";
			this.tabPageCfgBasic.UseVisualStyleBackColor = true;
			// 
			// groupBoxServerCommands
			// 
			this.groupBoxServerCommands.Controls.Add(this.textBoxSettingsServerCommands);
			this.groupBoxServerCommands.Location = new System.Drawing.Point(6, 104);
			this.groupBoxServerCommands.Name = "groupBoxServerCommands";
			this.groupBoxServerCommands.Size = new System.Drawing.Size(392, 150);
			this.groupBoxServerCommands.TabIndex = 2;
			this.groupBoxServerCommands.TabStop = false;
			this.groupBoxServerCommands.Text = "Server commands to send on start";
			// 
			// textBoxSettingsServerCommands
			// 
			this.textBoxSettingsServerCommands.Location = new System.Drawing.Point(9, 19);
			this.textBoxSettingsServerCommands.Multiline = true;
			this.textBoxSettingsServerCommands.Name = "textBoxSettingsServerCommands";
			this.textBoxSettingsServerCommands.Size = new System.Drawing.Size(377, 125);
			this.textBoxSettingsServerCommands.TabIndex = 0;
			this.textBoxSettingsServerCommands.TextChanged += new System.EventHandler(this.OnSettingsServerCommands_TextChanged);
			// 
			// groupBoxSettingsLauncher64
			// 
			this.groupBoxSettingsLauncher64.Controls.Add(this.labelSettingsLauncherParams);
			this.groupBoxSettingsLauncher64.Controls.Add(this.textBoxSettingsLauncherParams);
			this.groupBoxSettingsLauncher64.Controls.Add(this.butSettingsLauncher64);
			this.groupBoxSettingsLauncher64.Controls.Add(this.textBoxSettingsLauncher64);
			this.groupBoxSettingsLauncher64.Location = new System.Drawing.Point(6, 6);
			this.groupBoxSettingsLauncher64.Name = "groupBoxSettingsLauncher64";
			this.groupBoxSettingsLauncher64.Size = new System.Drawing.Size(392, 85);
			this.groupBoxSettingsLauncher64.TabIndex = 1;
			this.groupBoxSettingsLauncher64.TabStop = false;
			this.groupBoxSettingsLauncher64.Text = "launcher64.exe";
			// 
			// labelSettingsLauncherParams
			// 
			this.labelSettingsLauncherParams.AutoSize = true;
			this.labelSettingsLauncherParams.Location = new System.Drawing.Point(6, 49);
			this.labelSettingsLauncherParams.Name = "labelSettingsLauncherParams";
			this.labelSettingsLauncherParams.Size = new System.Drawing.Size(80, 13);
			this.labelSettingsLauncherParams.TabIndex = 3;
			this.labelSettingsLauncherParams.Text = "Params: -server";
			// 
			// textBoxSettingsLauncherParams
			// 
			this.textBoxSettingsLauncherParams.Location = new System.Drawing.Point(101, 46);
			this.textBoxSettingsLauncherParams.Name = "textBoxSettingsLauncherParams";
			this.textBoxSettingsLauncherParams.Size = new System.Drawing.Size(218, 20);
			this.textBoxSettingsLauncherParams.TabIndex = 2;
			this.textBoxSettingsLauncherParams.TextChanged += new System.EventHandler(this.OnSettingsLauncherParams_Changed);
			// 
			// butSettingsLauncher64
			// 
			this.butSettingsLauncher64.Location = new System.Drawing.Point(311, 16);
			this.butSettingsLauncher64.Name = "butSettingsLauncher64";
			this.butSettingsLauncher64.Size = new System.Drawing.Size(75, 23);
			this.butSettingsLauncher64.TabIndex = 1;
			this.butSettingsLauncher64.Text = "Browse";
			this.butSettingsLauncher64.UseVisualStyleBackColor = true;
			this.butSettingsLauncher64.Click += new System.EventHandler(this.OnSettingsLauncher64_Browse);
			// 
			// textBoxSettingsLauncher64
			// 
			this.textBoxSettingsLauncher64.Location = new System.Drawing.Point(6, 19);
			this.textBoxSettingsLauncher64.Name = "textBoxSettingsLauncher64";
			this.textBoxSettingsLauncher64.ReadOnly = true;
			this.textBoxSettingsLauncher64.Size = new System.Drawing.Size(299, 20);
			this.textBoxSettingsLauncher64.TabIndex = 0;
			// 
			// groupBoxServerInfo
			// 
			this.groupBoxServerInfo.Controls.Add(this.radioButServerInfo_4);
			this.groupBoxServerInfo.Controls.Add(this.radioButServerInfo_3);
			this.groupBoxServerInfo.Controls.Add(this.radioButServerInfo_2);
			this.groupBoxServerInfo.Controls.Add(this.radioButServerInfo_1);
			this.groupBoxServerInfo.Controls.Add(this.radioButServerInfo_no);
			this.groupBoxServerInfo.Location = new System.Drawing.Point(6, 262);
			this.groupBoxServerInfo.Name = "groupBoxServerInfo";
			this.groupBoxServerInfo.Size = new System.Drawing.Size(392, 66);
			this.groupBoxServerInfo.TabIndex = 0;
			this.groupBoxServerInfo.TabStop = false;
			this.groupBoxServerInfo.Text = "Write mission name in confs.ini [NET]";
			// 
			// radioButServerInfo_4
			// 
			this.radioButServerInfo_4.AutoSize = true;
			this.radioButServerInfo_4.Location = new System.Drawing.Point(302, 42);
			this.radioButServerInfo_4.Name = "radioButServerInfo_4";
			this.radioButServerInfo_4.Size = new System.Drawing.Size(78, 17);
			this.radioButServerInfo_4.TabIndex = 4;
			this.radioButServerInfo_4.TabStop = true;
			this.radioButServerInfo_4.Tag = "4";
			this.radioButServerInfo_4.Text = "serverInfo4";
			this.radioButServerInfo_4.UseVisualStyleBackColor = true;
			this.radioButServerInfo_4.CheckedChanged += new System.EventHandler(this.OnSettingsServerInfo_CheckChanged);
			// 
			// radioButServerInfo_3
			// 
			this.radioButServerInfo_3.AutoSize = true;
			this.radioButServerInfo_3.Location = new System.Drawing.Point(202, 42);
			this.radioButServerInfo_3.Name = "radioButServerInfo_3";
			this.radioButServerInfo_3.Size = new System.Drawing.Size(78, 17);
			this.radioButServerInfo_3.TabIndex = 3;
			this.radioButServerInfo_3.TabStop = true;
			this.radioButServerInfo_3.Tag = "3";
			this.radioButServerInfo_3.Text = "serverInfo3";
			this.radioButServerInfo_3.UseVisualStyleBackColor = true;
			this.radioButServerInfo_3.CheckedChanged += new System.EventHandler(this.OnSettingsServerInfo_CheckChanged);
			// 
			// radioButServerInfo_2
			// 
			this.radioButServerInfo_2.AutoSize = true;
			this.radioButServerInfo_2.Location = new System.Drawing.Point(101, 42);
			this.radioButServerInfo_2.Name = "radioButServerInfo_2";
			this.radioButServerInfo_2.Size = new System.Drawing.Size(78, 17);
			this.radioButServerInfo_2.TabIndex = 2;
			this.radioButServerInfo_2.TabStop = true;
			this.radioButServerInfo_2.Tag = "2";
			this.radioButServerInfo_2.Text = "serverInfo2";
			this.radioButServerInfo_2.UseVisualStyleBackColor = true;
			this.radioButServerInfo_2.CheckedChanged += new System.EventHandler(this.OnSettingsServerInfo_CheckChanged);
			// 
			// radioButServerInfo_1
			// 
			this.radioButServerInfo_1.AutoSize = true;
			this.radioButServerInfo_1.Location = new System.Drawing.Point(6, 42);
			this.radioButServerInfo_1.Name = "radioButServerInfo_1";
			this.radioButServerInfo_1.Size = new System.Drawing.Size(78, 17);
			this.radioButServerInfo_1.TabIndex = 1;
			this.radioButServerInfo_1.TabStop = true;
			this.radioButServerInfo_1.Tag = "1";
			this.radioButServerInfo_1.Text = "serverInfo1";
			this.radioButServerInfo_1.UseVisualStyleBackColor = true;
			this.radioButServerInfo_1.CheckedChanged += new System.EventHandler(this.OnSettingsServerInfo_CheckChanged);
			// 
			// radioButServerInfo_no
			// 
			this.radioButServerInfo_no.AutoSize = true;
			this.radioButServerInfo_no.Location = new System.Drawing.Point(6, 19);
			this.radioButServerInfo_no.Name = "radioButServerInfo_no";
			this.radioButServerInfo_no.Size = new System.Drawing.Size(50, 17);
			this.radioButServerInfo_no.TabIndex = 0;
			this.radioButServerInfo_no.TabStop = true;
			this.radioButServerInfo_no.Tag = "0";
			this.radioButServerInfo_no.Text = "Don't";
			this.radioButServerInfo_no.UseVisualStyleBackColor = true;
			this.radioButServerInfo_no.CheckedChanged += new System.EventHandler(this.OnSettingsServerInfo_CheckChanged);
			// 
			// tabPageCfgAdvanced
			// 
			this.tabPageCfgAdvanced.Controls.Add(this.groupBox1);
			this.tabPageCfgAdvanced.Controls.Add(this.groupBoxCfgExecBeforeLaunch);
			this.tabPageCfgAdvanced.Location = new System.Drawing.Point(4, 22);
			this.tabPageCfgAdvanced.Name = "tabPageCfgAdvanced";
			this.tabPageCfgAdvanced.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageCfgAdvanced.Size = new System.Drawing.Size(404, 364);
			this.tabPageCfgAdvanced.TabIndex = 1;
			this.tabPageCfgAdvanced.Text = "Advanced";
			this.tabPageCfgAdvanced.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.labelCfgSecToWaitFor_ServerCommand);
			this.groupBox1.Controls.Add(this.labelCfgSecToWaitFor_BattleStart);
			this.groupBox1.Controls.Add(this.labelCfgSecToWaitFor_MissLoad);
			this.groupBox1.Controls.Add(this.valCfgSecToWaitFor_ServerCommand);
			this.groupBox1.Controls.Add(this.valCfgSecToWaitFor_BattleStart);
			this.groupBox1.Controls.Add(this.valCfgSecToWaitFor_MissLoad);
			this.groupBox1.Location = new System.Drawing.Point(6, 99);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(182, 109);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Seconds To Wait For";
			// 
			// labelCfgSecToWaitFor_ServerCommand
			// 
			this.labelCfgSecToWaitFor_ServerCommand.AutoSize = true;
			this.labelCfgSecToWaitFor_ServerCommand.Location = new System.Drawing.Point(7, 74);
			this.labelCfgSecToWaitFor_ServerCommand.Name = "labelCfgSecToWaitFor_ServerCommand";
			this.labelCfgSecToWaitFor_ServerCommand.Size = new System.Drawing.Size(88, 13);
			this.labelCfgSecToWaitFor_ServerCommand.TabIndex = 5;
			this.labelCfgSecToWaitFor_ServerCommand.Text = "Server Command";
			// 
			// labelCfgSecToWaitFor_BattleStart
			// 
			this.labelCfgSecToWaitFor_BattleStart.AutoSize = true;
			this.labelCfgSecToWaitFor_BattleStart.Location = new System.Drawing.Point(7, 48);
			this.labelCfgSecToWaitFor_BattleStart.Name = "labelCfgSecToWaitFor_BattleStart";
			this.labelCfgSecToWaitFor_BattleStart.Size = new System.Drawing.Size(66, 13);
			this.labelCfgSecToWaitFor_BattleStart.TabIndex = 4;
			this.labelCfgSecToWaitFor_BattleStart.Text = "\"battle start\"";
			// 
			// labelCfgSecToWaitFor_MissLoad
			// 
			this.labelCfgSecToWaitFor_MissLoad.AutoSize = true;
			this.labelCfgSecToWaitFor_MissLoad.Location = new System.Drawing.Point(7, 22);
			this.labelCfgSecToWaitFor_MissLoad.Name = "labelCfgSecToWaitFor_MissLoad";
			this.labelCfgSecToWaitFor_MissLoad.Size = new System.Drawing.Size(61, 13);
			this.labelCfgSecToWaitFor_MissLoad.TabIndex = 3;
			this.labelCfgSecToWaitFor_MissLoad.Text = "\"missLoad\"";
			// 
			// valCfgSecToWaitFor_ServerCommand
			// 
			this.valCfgSecToWaitFor_ServerCommand.Location = new System.Drawing.Point(106, 72);
			this.valCfgSecToWaitFor_ServerCommand.Maximum = new decimal(new int[] {
				1000,
				0,
				0,
				0});
			this.valCfgSecToWaitFor_ServerCommand.Name = "valCfgSecToWaitFor_ServerCommand";
			this.valCfgSecToWaitFor_ServerCommand.Size = new System.Drawing.Size(59, 20);
			this.valCfgSecToWaitFor_ServerCommand.TabIndex = 2;
			this.valCfgSecToWaitFor_ServerCommand.ValueChanged += new System.EventHandler(this.OnSettingsSecToWaitFor_ServerCommand_ValueChanged);
			// 
			// valCfgSecToWaitFor_BattleStart
			// 
			this.valCfgSecToWaitFor_BattleStart.Location = new System.Drawing.Point(106, 46);
			this.valCfgSecToWaitFor_BattleStart.Maximum = new decimal(new int[] {
				1000,
				0,
				0,
				0});
			this.valCfgSecToWaitFor_BattleStart.Name = "valCfgSecToWaitFor_BattleStart";
			this.valCfgSecToWaitFor_BattleStart.Size = new System.Drawing.Size(59, 20);
			this.valCfgSecToWaitFor_BattleStart.TabIndex = 1;
			this.valCfgSecToWaitFor_BattleStart.ValueChanged += new System.EventHandler(this.OnSettingsSecToWaitFor_BattleStart_ValueChanged);
			// 
			// valCfgSecToWaitFor_MissLoad
			// 
			this.valCfgSecToWaitFor_MissLoad.Location = new System.Drawing.Point(106, 20);
			this.valCfgSecToWaitFor_MissLoad.Maximum = new decimal(new int[] {
				1000,
				0,
				0,
				0});
			this.valCfgSecToWaitFor_MissLoad.Name = "valCfgSecToWaitFor_MissLoad";
			this.valCfgSecToWaitFor_MissLoad.Size = new System.Drawing.Size(59, 20);
			this.valCfgSecToWaitFor_MissLoad.TabIndex = 0;
			this.valCfgSecToWaitFor_MissLoad.ValueChanged += new System.EventHandler(this.OnSettingsSecToWaitFor_LoadMission_ValueChanged);
			// 
			// groupBoxCfgExecBeforeLaunch
			// 
			this.groupBoxCfgExecBeforeLaunch.Controls.Add(this.chkCfgExecBeforeLaunch);
			this.groupBoxCfgExecBeforeLaunch.Controls.Add(this.labelCfgExecBeforeLaunchParams);
			this.groupBoxCfgExecBeforeLaunch.Controls.Add(this.valCfgExecBeforeLaunchParams);
			this.groupBoxCfgExecBeforeLaunch.Controls.Add(this.butCfgExecBeforeLaunch);
			this.groupBoxCfgExecBeforeLaunch.Controls.Add(this.valCfgExecBeforeLaunch);
			this.groupBoxCfgExecBeforeLaunch.Location = new System.Drawing.Point(6, 7);
			this.groupBoxCfgExecBeforeLaunch.Name = "groupBoxCfgExecBeforeLaunch";
			this.groupBoxCfgExecBeforeLaunch.Size = new System.Drawing.Size(392, 85);
			this.groupBoxCfgExecBeforeLaunch.TabIndex = 2;
			this.groupBoxCfgExecBeforeLaunch.TabStop = false;
			// 
			// chkCfgExecBeforeLaunch
			// 
			this.chkCfgExecBeforeLaunch.AutoSize = true;
			this.chkCfgExecBeforeLaunch.Location = new System.Drawing.Point(6, 12);
			this.chkCfgExecBeforeLaunch.Name = "chkCfgExecBeforeLaunch";
			this.chkCfgExecBeforeLaunch.Size = new System.Drawing.Size(138, 17);
			this.chkCfgExecBeforeLaunch.TabIndex = 6;
			this.chkCfgExecBeforeLaunch.Text = "Execute Before Launch";
			this.chkCfgExecBeforeLaunch.UseVisualStyleBackColor = true;
			this.chkCfgExecBeforeLaunch.Click += new System.EventHandler(this.OnCfgExecBeforeLaunchEnable_Click);
			// 
			// labelCfgExecBeforeLaunchParams
			// 
			this.labelCfgExecBeforeLaunchParams.AutoSize = true;
			this.labelCfgExecBeforeLaunchParams.Location = new System.Drawing.Point(7, 60);
			this.labelCfgExecBeforeLaunchParams.Name = "labelCfgExecBeforeLaunchParams";
			this.labelCfgExecBeforeLaunchParams.Size = new System.Drawing.Size(45, 13);
			this.labelCfgExecBeforeLaunchParams.TabIndex = 5;
			this.labelCfgExecBeforeLaunchParams.Text = "Params:";
			// 
			// valCfgExecBeforeLaunchParams
			// 
			this.valCfgExecBeforeLaunchParams.Location = new System.Drawing.Point(62, 57);
			this.valCfgExecBeforeLaunchParams.Name = "valCfgExecBeforeLaunchParams";
			this.valCfgExecBeforeLaunchParams.Size = new System.Drawing.Size(243, 20);
			this.valCfgExecBeforeLaunchParams.TabIndex = 4;
			this.valCfgExecBeforeLaunchParams.TextChanged += new System.EventHandler(this.OnCfgExecBeforeLaunchParams_Changed);
			// 
			// butCfgExecBeforeLaunch
			// 
			this.butCfgExecBeforeLaunch.Location = new System.Drawing.Point(311, 29);
			this.butCfgExecBeforeLaunch.Name = "butCfgExecBeforeLaunch";
			this.butCfgExecBeforeLaunch.Size = new System.Drawing.Size(75, 23);
			this.butCfgExecBeforeLaunch.TabIndex = 1;
			this.butCfgExecBeforeLaunch.Text = "Browse";
			this.butCfgExecBeforeLaunch.UseVisualStyleBackColor = true;
			this.butCfgExecBeforeLaunch.Click += new System.EventHandler(this.OnCfgExecBeforeLaunch_Browse);
			// 
			// valCfgExecBeforeLaunch
			// 
			this.valCfgExecBeforeLaunch.Location = new System.Drawing.Point(6, 31);
			this.valCfgExecBeforeLaunch.Name = "valCfgExecBeforeLaunch";
			this.valCfgExecBeforeLaunch.ReadOnly = true;
			this.valCfgExecBeforeLaunch.Size = new System.Drawing.Size(299, 20);
			this.valCfgExecBeforeLaunch.TabIndex = 0;
			// 
			// TrayNotifyIcon
			// 
			this.TrayNotifyIcon.BalloonTipTitle = "WatchDog";
			this.TrayNotifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("TrayNotifyIcon.Icon")));
			this.TrayNotifyIcon.Text = "WatchDog";
			this.TrayNotifyIcon.Visible = true;
			this.TrayNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnMainWindowTrayIcon_Click);
			// 
			// TimerServerStartAnim
			// 
			this.TimerServerStartAnim.Tick += new System.EventHandler(this.OnMainWindow_ServerStartAnim);
			// 
			// butProcessWatchDogNextMission
			// 
			this.butProcessWatchDogNextMission.Location = new System.Drawing.Point(461, 209);
			this.butProcessWatchDogNextMission.Name = "butProcessWatchDogNextMission";
			this.butProcessWatchDogNextMission.Size = new System.Drawing.Size(116, 44);
			this.butProcessWatchDogNextMission.TabIndex = 11;
			this.butProcessWatchDogNextMission.Text = "Force Next Mission";
			this.butProcessWatchDogNextMission.UseVisualStyleBackColor = true;
			this.butProcessWatchDogNextMission.Click += new System.EventHandler(this.OnProcess_WatchDogNextMission);
			// 
			// labelStatusWatchdog
			// 
			this.labelStatusWatchdog.AutoSize = true;
			this.labelStatusWatchdog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelStatusWatchdog.Location = new System.Drawing.Point(461, 31);
			this.labelStatusWatchdog.Name = "labelStatusWatchdog";
			this.labelStatusWatchdog.Size = new System.Drawing.Size(81, 13);
			this.labelStatusWatchdog.TabIndex = 12;
			this.labelStatusWatchdog.Text = "Keep Watch:";
			// 
			// labelStatusServer
			// 
			this.labelStatusServer.AutoSize = true;
			this.labelStatusServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelStatusServer.Location = new System.Drawing.Point(461, 47);
			this.labelStatusServer.Name = "labelStatusServer";
			this.labelStatusServer.Size = new System.Drawing.Size(48, 13);
			this.labelStatusServer.TabIndex = 13;
			this.labelStatusServer.Text = "Server:";
			// 
			// textStatusWatchDog
			// 
			this.textStatusWatchDog.AutoSize = true;
			this.textStatusWatchDog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textStatusWatchDog.Location = new System.Drawing.Point(547, 31);
			this.textStatusWatchDog.Name = "textStatusWatchDog";
			this.textStatusWatchDog.Size = new System.Drawing.Size(30, 13);
			this.textStatusWatchDog.TabIndex = 14;
			this.textStatusWatchDog.Text = "OFF";
			// 
			// textStatusServer
			// 
			this.textStatusServer.AutoSize = true;
			this.textStatusServer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textStatusServer.Location = new System.Drawing.Point(547, 47);
			this.textStatusServer.Name = "textStatusServer";
			this.textStatusServer.Size = new System.Drawing.Size(30, 13);
			this.textStatusServer.TabIndex = 15;
			this.textStatusServer.Text = "OFF";
			// 
			// MainWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1044, 455);
			this.Controls.Add(this.textStatusServer);
			this.Controls.Add(this.textStatusWatchDog);
			this.Controls.Add(this.labelStatusServer);
			this.Controls.Add(this.labelStatusWatchdog);
			this.Controls.Add(this.butProcessWatchDogNextMission);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.butProcessStopServer);
			this.Controls.Add(this.butProcessStartServer);
			this.Controls.Add(this.butProcessStopWatchDog);
			this.Controls.Add(this.butProcessStartWatchDog);
			this.Controls.Add(this.listViewMissions);
			this.Controls.Add(this.groupMissions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(1060, 494);
			this.Name = "MainWindow";
			this.Text = "WatchDog";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnMainWindow_Closing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnMainWindow_Closed);
			this.Load += new System.EventHandler(this.OnLoad);
			this.Shown += new System.EventHandler(this.OnMainWindow_Shown);
			this.Resize += new System.EventHandler(this.OnMainWindow_Resize);
			this.groupMissions.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageLog.ResumeLayout(false);
			this.tabPageLog.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.valSettingsLogLevel)).EndInit();
			this.tabPageCfg.ResumeLayout(false);
			this.tabCtrlCfg.ResumeLayout(false);
			this.tabPageCfgBasic.ResumeLayout(false);
			this.groupBoxServerCommands.ResumeLayout(false);
			this.groupBoxServerCommands.PerformLayout();
			this.groupBoxSettingsLauncher64.ResumeLayout(false);
			this.groupBoxSettingsLauncher64.PerformLayout();
			this.groupBoxServerInfo.ResumeLayout(false);
			this.groupBoxServerInfo.PerformLayout();
			this.tabPageCfgAdvanced.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.valCfgSecToWaitFor_ServerCommand)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.valCfgSecToWaitFor_BattleStart)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.valCfgSecToWaitFor_MissLoad)).EndInit();
			this.groupBoxCfgExecBeforeLaunch.ResumeLayout(false);
			this.groupBoxCfgExecBeforeLaunch.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.ListView listViewMissions;
		private System.Windows.Forms.ColumnHeader Status;
		private System.Windows.Forms.ColumnHeader Mission;
		private System.Windows.Forms.Button butMissionUp;
		private System.Windows.Forms.Button butMissionDown;
		private System.Windows.Forms.Button butMissionAdd;
		private System.Windows.Forms.Button butMissionDelete;
		private System.Windows.Forms.GroupBox groupMissions;
		private System.Windows.Forms.Button butMissionToggleOnRoster;
		private System.Windows.Forms.Button butMissionSetNext;
		private System.Windows.Forms.Button butProcessStartWatchDog;
		private System.Windows.Forms.Button butProcessStopWatchDog;
		private System.Windows.Forms.Button butProcessStartServer;
		private System.Windows.Forms.Button butProcessStopServer;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage tabPageLog;
		private System.Windows.Forms.TextBox textBoxLog;
		private System.Windows.Forms.NumericUpDown valSettingsLogLevel;
		private System.Windows.Forms.Label labelLogLevel;
		private System.Windows.Forms.NotifyIcon TrayNotifyIcon;
		private System.Windows.Forms.Timer TimerServerStartAnim;
		private System.Windows.Forms.GroupBox groupBoxServerInfo;
		private System.Windows.Forms.RadioButton radioButServerInfo_4;
		private System.Windows.Forms.RadioButton radioButServerInfo_3;
		private System.Windows.Forms.RadioButton radioButServerInfo_2;
		private System.Windows.Forms.RadioButton radioButServerInfo_1;
		private System.Windows.Forms.RadioButton radioButServerInfo_no;
		private System.Windows.Forms.GroupBox groupBoxSettingsLauncher64;
		private System.Windows.Forms.Button butSettingsLauncher64;
		private System.Windows.Forms.TextBox textBoxSettingsLauncher64;
		private System.Windows.Forms.Label labelSettingsLauncherParams;
		private System.Windows.Forms.TextBox textBoxSettingsLauncherParams;
		private System.Windows.Forms.GroupBox groupBoxServerCommands;
		private System.Windows.Forms.TextBox textBoxSettingsServerCommands;
		private System.Windows.Forms.Button butProcessWatchDogNextMission;
		private System.Windows.Forms.Label labelStatusWatchdog;
		private System.Windows.Forms.Label labelStatusServer;
		private System.Windows.Forms.Label textStatusWatchDog;
		private System.Windows.Forms.Label textStatusServer;
		private System.Windows.Forms.TabPage tabPageCfg;
		private System.Windows.Forms.TabControl tabCtrlCfg;
		private System.Windows.Forms.TabPage tabPageCfgBasic;
		private System.Windows.Forms.TabPage tabPageCfgAdvanced;
		private System.Windows.Forms.GroupBox groupBoxCfgExecBeforeLaunch;
		private System.Windows.Forms.Button butCfgExecBeforeLaunch;
		private System.Windows.Forms.TextBox valCfgExecBeforeLaunch;
		private System.Windows.Forms.Label labelCfgExecBeforeLaunchParams;
		private System.Windows.Forms.TextBox valCfgExecBeforeLaunchParams;
		private System.Windows.Forms.CheckBox chkCfgExecBeforeLaunch;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label labelCfgSecToWaitFor_ServerCommand;
		private System.Windows.Forms.Label labelCfgSecToWaitFor_BattleStart;
		private System.Windows.Forms.Label labelCfgSecToWaitFor_MissLoad;
		private System.Windows.Forms.NumericUpDown valCfgSecToWaitFor_ServerCommand;
		private System.Windows.Forms.NumericUpDown valCfgSecToWaitFor_BattleStart;
		private System.Windows.Forms.NumericUpDown valCfgSecToWaitFor_MissLoad;
		private System.Windows.Forms.Button butMissionSchedule;
	}
}
