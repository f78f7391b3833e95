/*
 * Appends each line with a timestamp to the configured log file, if one is set. It also shows the
 * line in the main window's log when its level is at or below m_iGuiLogLevel.
 */
using System;
using System.IO;

namespace WatchDog
{
	public class CLog
	{
		public void Add(int iLevel, string sText)
		{
			if (!String.IsNullOrEmpty(Program.m_Config.m_sLogFile))
			{
				File.AppendAllText(Program.m_Config.m_sLogFile, GetDateTime() + " " + sText + "\n");
			}

			if (iLevel <= Program.m_Config.m_iGuiLogLevel)
			{
				Program.m_MainWindow.AddToLog(sText);
			}
		}

		public void Add(string sText)
		{
			Add(0, sText);
		}

		/// <summary>
		/// Writes a reset marker to the file, clears the window's log, then logs sText at level 0
		/// if it is given.
		/// </summary>
		public void Reset(string sText = null)
		{
			if(!String.IsNullOrEmpty(Program.m_Config.m_sLogFile))
			{
				File.AppendAllText(Program.m_Config.m_sLogFile, "==== RESET LOG " + GetDateTime() + " ===\n");
			}

			Program.m_MainWindow.ResetLog();

			if (!String.IsNullOrEmpty(sText))
			{
				Add(0, sText);
			}
		}

		private string GetDateTime()
		{
			DateTime dt = DateTime.Now;
			return String.Format("[{0:0000}-{1:00}-{2:00} {3:00}:{4:00}:{5:00}]", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
		}
	}
}
