/*
 * Dialog for one mission's start time. It opens on the mission's schedule, or on the current time
 * if there is none. OK combines the calendar date with the picker time and writes the result
 * straight to the CMission. Clear Schedule sets the time to MinValue, and Cancel leaves it
 * unchanged.
 */
using System;
using System.Windows.Forms;

namespace WatchDog
{
	public class DialogSchedule : Form
	{
		private System.ComponentModel.IContainer components = null;

		private MonthCalendar PickDate;
		private DateTimePicker PickTime;
		private Button butOK;
		private Button butCancel;
		private Button butClear;

		protected CMission m_Mission;
		protected DateTime m_dtStartAt = DateTime.MinValue;
	
		/// <summary>
		/// idxMis indexes Program.m_Missions.m_List directly, so an out-of-range value throws.
		/// </summary>
		public DialogSchedule(int idxMis)
		{
			InitializeComponent();

			this.butOK.DialogResult = DialogResult.OK;
			// Clear also closes with DialogResult.OK.
			this.butClear.DialogResult = DialogResult.OK;
			this.butCancel.DialogResult = DialogResult.Cancel;

			this.AcceptButton = this.butOK;
			this.CancelButton = this.butCancel;

			m_dtStartAt = DateTime.Now;
			m_Mission = Program.m_Missions.m_List[idxMis];

			if (m_Mission.m_dtStartAt != DateTime.MinValue)
			{
				m_dtStartAt = m_Mission.m_dtStartAt;
			}

			this.PickTime.Value = m_dtStartAt;
			this.PickDate.SelectionStart = m_dtStartAt;

			PickTime.Format = DateTimePickerFormat.Time;
			PickTime.ShowUpDown = true;
			// Only today and later dates can be picked.
			PickDate.MinDate = DateTime.Today;
		}

		private void butCancel_onClick(object sender, EventArgs e)
		{
			Close();
		}

		private void butOk_onClick(object sender, EventArgs e)
		{
			// The date comes from the calendar and the hour, minute and second from the picker, so
			// picking a day with 14:30:00 gives that day at 14:30:00. A result more than two
			// minutes in the past is stored as MinValue by the CMission setter.
			m_dtStartAt = new DateTime(PickDate.SelectionStart.Year, PickDate.SelectionStart.Month, PickDate.SelectionStart.Day,
				m_dtStartAt.Hour, m_dtStartAt.Minute, m_dtStartAt.Second);

			m_dtStartAt = new DateTime(m_dtStartAt.Year, m_dtStartAt.Month, m_dtStartAt.Day,
				PickTime.Value.Hour, PickTime.Value.Minute, PickTime.Value.Second);

			m_Mission.m_dtStartAt = m_dtStartAt;

			Close();
		}

		private void OnButClear_Click(object sender, EventArgs e)
		{
			m_dtStartAt = DateTime.MinValue;
			m_Mission.m_dtStartAt = m_dtStartAt;
			Close();
		}

		private void OnPickTime_Change(object sender, EventArgs e)
		{

		}

		private void OnPickDate_Change(object sender, DateRangeEventArgs e)
		{

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.PickDate = new System.Windows.Forms.MonthCalendar();
			this.PickTime = new System.Windows.Forms.DateTimePicker();
			this.butOK = new System.Windows.Forms.Button();
			this.butCancel = new System.Windows.Forms.Button();
			this.butClear = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PickDate
			// 
			this.PickDate.Location = new System.Drawing.Point(18, 9);
			this.PickDate.Name = "PickDate";
			this.PickDate.TabIndex = 0;
			this.PickDate.DateChanged += new System.Windows.Forms.DateRangeEventHandler(this.OnPickDate_Change);
			// 
			// PickTime
			// 
			this.PickTime.Location = new System.Drawing.Point(18, 183);
			this.PickTime.Name = "PickTime";
			this.PickTime.Size = new System.Drawing.Size(178, 20);
			this.PickTime.TabIndex = 1;
			this.PickTime.ValueChanged += new System.EventHandler(this.OnPickTime_Change);
			// 
			// butOK
			// 
			this.butOK.Location = new System.Drawing.Point(223, 12);
			this.butOK.Name = "butOK";
			this.butOK.Size = new System.Drawing.Size(116, 35);
			this.butOK.TabIndex = 2;
			this.butOK.Text = "OK";
			this.butOK.UseVisualStyleBackColor = true;
			this.butOK.Click += new System.EventHandler(this.butOk_onClick);
			// 
			// butCancel
			// 
			this.butCancel.Location = new System.Drawing.Point(223, 53);
			this.butCancel.Name = "butCancel";
			this.butCancel.Size = new System.Drawing.Size(116, 35);
			this.butCancel.TabIndex = 3;
			this.butCancel.Text = "Cancel";
			this.butCancel.UseVisualStyleBackColor = true;
			this.butCancel.Click += new System.EventHandler(this.butCancel_onClick);
			// 
			// butClear
			// 
			this.butClear.Location = new System.Drawing.Point(223, 168);
			this.butClear.Name = "butClear";
			this.butClear.Size = new System.Drawing.Size(116, 35);
			this.butClear.TabIndex = 4;
			this.butClear.Text = "Clear Schedule";
			this.butClear.UseVisualStyleBackColor = true;
			this.butClear.Click += new System.EventHandler(this.OnButClear_Click);
			// 
			// DialogSchedule
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(376, 234);
			this.Controls.Add(this.butClear);
			this.Controls.Add(this.butCancel);
			this.Controls.Add(this.butOK);
			this.Controls.Add(this.PickTime);
			this.Controls.Add(this.PickDate);
			this.Name = "DialogSchedule";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Schedule Mission";
			this.ResumeLayout(false);
		}
	}
}
