/*
 * Keeps the ordered mission list and mirrors every change into the main window's list view. Paths
 * are stored relative to m_sUserdocPath. ConsolidateMissionList drops entries whose file is gone,
 * keeps at most one mission flagged next, and calls SetNext when none is. SetNext picks the next
 * on-roster mission after the running one, wrapping around. Load and Save map the list to the
 * MISSIONS section of an ini file.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace WatchDog
{
	public class CMissionList
	{
		public List<CMission> m_List = new List<CMission>();

		public void Add(string sMisFile)
		{
			// Only paths under m_sUserdocPath are accepted, and that folder is removed from the
			// stored path.
			if (!sMisFile.StartsWith(Program.m_Config.m_sUserdocPath))
			{
				return;  // do not allow adding missions outside of user->mission path
			}
			CMission Mission = new CMission();
			Mission.m_sMisFile = sMisFile.Replace(Program.m_Config.m_sUserdocPath, "");
			m_List.Add(Mission);
			ConsolidateMissionList();
			// Keeps the folder two levels up: "missions\Campaign\Day1\x.mis" gives
			// "missions\Campaign".
			Program.m_Config.m_sLastAddMissionPath = Path.GetDirectoryName(Path.GetDirectoryName(Mission.m_sMisFile));
			Program.m_MainWindow.RebuildMissionListView();
		}

		public CMission Get(int idx)
		{
			if ((idx < 0) || (idx >= m_List.Count))
			{
				throw new Exception("index out of range");
			}
			return m_List[idx];
		}

		/// <summary>
		/// Scans from the end and returns -1 when no mission is flagged next, for example when the
		/// list is empty or every mission is off roster.
		/// </summary>
		public int GetNextMissionIndex()
		{
			int iNext = 0;
			ConsolidateMissionList();
			for (iNext = m_List.Count - 1; iNext >= 0; iNext--)
			{
				if (m_List[iNext].m_bNext) break;
			}
			return iNext;
		}

		/// <summary>
		/// Returns the highest index whose start time is set and not in the future, or -1 if there
		/// is none.
		/// </summary>
		public int GetMissionScheduledForNow()
		{
			int iNext = 0;
			ConsolidateMissionList();
			for (iNext = m_List.Count - 1; iNext >= 0; iNext--)
			{
                if ((m_List[iNext].m_dtStartAt != DateTime.MinValue) && (m_List[iNext].m_dtStartAt <= DateTime.Now))
                {
                    break;
                }
			}

            return iNext;
		}

		public void ToggleOnRoster(int idx)
		{
			if (idx < 0 || idx >= m_List.Count)
			{
				return;
			}

			bool bWasOnRoster = !m_List[idx].m_bOffRoster;
			bool bWasNext = m_List[idx].m_bNext;

			m_List[idx].m_bOffRoster = !m_List[idx].m_bOffRoster;
			Program.m_MainWindow.UpdateMissionRosterStatus(idx);
			// Taking off roster a mission that was next moves the flag to idx + 1. SetNext chooses
			// automatically if idx + 1 is past the end or off roster.
			if (bWasOnRoster & bWasNext)
			{
				SetNext(idx + 1);
			}
		}

		public void Delete(int idx)
		{
			if (idx < 0 || idx >= m_List.Count)
			{
				return;
			}

			bool bWasNext = m_List[idx].m_bNext;

			m_List.RemoveAt(idx);
			Program.m_MainWindow.DeleteMission(idx);

			if (bWasNext)
			{
				SetNext(idx);	// rechoose a "next" mission
			}
		}

		public void MoveUp(int idx)
		{
			Swap(idx, idx-1);
		}

		public void MoveDown(int idx)
		{
			Swap(idx, idx+1);
		}

		public void SetNextMission(int idx)
		{
			// Ignores invalid indexes, off-roster missions, and a mission that is already next.
			if (idx < 0 || idx >= m_List.Count || m_List[idx].m_bOffRoster || m_List[idx].m_bNext )
			{
				return;
			}
			SetNext(idx);
		}

        // set next mission and avoid scheduling for next launch
        public void SetScheduledAsNextMission(int idx)
        {
            // The mission is put on roster briefly so SetNextMission accepts it, then the old flag
            // is restored, so an off-roster mission can still be next. Clearing the start time
            // keeps GetMissionScheduledForNow from returning it again.
            bool bWasOffRoster = m_List[idx].m_bOffRoster;
            m_List[idx].m_dtStartAt = DateTime.MinValue;
            m_List[idx].m_bOffRoster = false;
            SetNextMission(idx);
            m_List[idx].m_bOffRoster = bWasOffRoster;
        }

		public void OnMissionStarted(int idx)
		{
			if (idx < 0 || idx >= m_List.Count)
			{
				return;
			}

			m_List[idx].m_bRunning = true;
			Program.m_MainWindow.SetMissionRunning(idx, true);

			// If the started mission was next, the flag advances past it.
			if (m_List[idx].m_bNext)
			{
				m_List[idx].m_bNext = false;
				Program.m_MainWindow.SetMissionNext(idx, false);
				SetNext(idx + 1);
			}
		}

		public void StopRunning()
		{
			// remove running flag on all missions
			for (int i = 0; i < m_List.Count; i++)
			{
				if (m_List[i].m_bRunning)
				{
					m_List[i].m_bRunning = false;
					Program.m_MainWindow.SetMissionRunning(i, false);
				}
			}
		}

		protected void Swap(int idx1, int idx2)
		{
			// Invalid indexes make the swap a no-op, so MoveUp on the first entry and MoveDown on
			// the last do nothing.
			if (idx1 < 0 || idx1 >= m_List.Count || idx2 < 0 || idx2 >= m_List.Count)
			{
				return;
			}

			CMission MissionTmp = m_List[idx1];
			m_List[idx1] = m_List[idx2];
			m_List[idx2] = MissionTmp;

			Program.m_MainWindow.SwapMissionListViewItem(idx1, idx2);
		}

		public void Load(CIniFile IniFile)
		{
			m_List.Clear();
			string[] Variables = IniFile.GetVariables("MISSIONS");
			// Values look like "<flag>,[yyyy-MM-dd-HH-mm,]path", where the flag is A (on roster),
			// D (off roster) or N (next). Group 1 is the flag, group 3 the optional time, and
			// group 4 the path. For example, "D,missions\a.mis" gives D, an empty time, and
			// "missions\a.mis".
			Regex rex = new Regex(@"^(A|D|N){1},(([0-9]{4}-[0-9]{2}-[0-9]{2}-[0-9]{2}-[0-9]{2}),{1})*(.*)$");

			foreach (string v in Variables)
			{
				string str = IniFile.Get("MISSIONS", v, null);
				Match m = rex.Match(str);
				string sMission = m.Groups[4].Value;
				// Entries that don't match or whose file is missing are dropped.
				if (m.Success && File.Exists(Program.m_Config.m_sUserdocPath + sMission))
				{
					CMission mis = new CMission();
					mis.m_bRunning = false;
					mis.m_sMisFile = sMission;
					mis.m_bOffRoster = m.Groups[1].Value.Equals("D");
					mis.m_bNext = m.Groups[1].Value.Equals("N");
                    if (mis.m_bOffRoster && mis.m_bNext)
                    {
                        mis.m_bNext = false;
                    }
					DateTime dt;
					// A failed parse leaves MinValue, and the CMission setter also resets times
					// more than two minutes old.
					if (DateTime.TryParseExact(m.Groups[3].Value, "yyyy-MM-dd-HH-mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
					{
						mis.m_dtStartAt = dt;
					}

					m_List.Add(mis);
				}
			}
			ConsolidateMissionList();
			Program.m_MainWindow.RebuildMissionListView();
		}

		public void Save(CIniFile IniFile)
		{
			ConsolidateMissionList();
			for (int i = 0; i < m_List.Count; i++)
			{
				string str = "A";
				CMission mis = m_List[i];
				// The off-roster flag wins over next, matching Load, which clears next on
				// off-roster entries.
				if (mis.m_bOffRoster)
				{
					str = "D";
				}
				else if (mis.m_bNext)
				{
					str = "N";
				}

				if (mis.m_dtStartAt != DateTime.MinValue)
				{
					str += String.Format(",{0:0000}-{1:00}-{2:00}-{3:00}-{4:00}", mis.m_dtStartAt.Year, mis.m_dtStartAt.Month, mis.m_dtStartAt.Day, mis.m_dtStartAt.Hour, mis.m_dtStartAt.Minute);
				}

				IniFile.SetValue("MISSIONS", "mis" + i.ToString(), str + "," + mis.m_sMisFile);
			}
		}

		protected void ConsolidateMissionList()
		{
			int iNext = -1;

			// Walking from the end means removals don't shift indexes still to be visited, and the
			// highest-index next mission keeps its flag.
			for (int i = m_List.Count-1; i >= 0; i--)
			{
				CMission mis = m_List[i];
				if (!File.Exists(Program.m_Config.m_sUserdocPath + mis.m_sMisFile))
				{
					m_List.RemoveAt(i);
					Program.m_MainWindow.DeleteMission(i);
				}
				else if (iNext == -1 && mis.m_bNext)
				{
					iNext = i;
				}
				else if (iNext != -1 && mis.m_bNext)
				{
					mis.m_bNext = false;
				}
			}

			if (iNext == -1)
			{
				SetNext();
			}
		}

		/// <summary>
		/// Clears every next flag, then sets one: idxNext if it is valid and on roster, none for an
		/// empty or all-off-roster list, 0 for a single entry, and otherwise the first on-roster
		/// mission after the running one. Example: 4 missions, mission 3 running and 0 off roster;
		/// the search starts at 4, wraps to 0, skips it and picks 1.
		/// </summary>
		protected void SetNext(int idxNext = -1)
		{
			int iRunning = -1;
            int RosterOffCount = 0;
		   
            for (int i = 0; i < m_List.Count; i++)
			{
				if (m_List[i].m_bRunning)
				{
					iRunning = i;
				}
                if (m_List[i].m_bOffRoster)
                {
                    RosterOffCount++;
                }
				if (m_List[i].m_bNext)
				{
					m_List[i].m_bNext = false;
					Program.m_MainWindow.SetMissionNext(i, false);
				}
			}

			if (-1 != idxNext  &&  idxNext < m_List.Count && !m_List[idxNext].m_bOffRoster)
			{
				m_List[idxNext].m_bNext = true;
				Program.m_MainWindow.SetMissionNext(idxNext, true);
			}
			else if (m_List.Count == 0 | RosterOffCount == m_List.Count)
			{
				idxNext = -1; // empty list or all missions off roster
			}
			else if (m_List.Count == 1)
			{
				// This single entry is on roster, since the all-off-roster case was handled above.
				idxNext = 0; // only one mission in list
				m_List[idxNext].m_bNext = true;
				Program.m_MainWindow.SetMissionNext(idxNext, true);
			}
			else
			{
				idxNext = iRunning + 1;
				// The loop ends because at least one mission is on roster on this path.
				while (true)
				{
					// roll over if end of list
					if (idxNext >= m_List.Count)
					{
						idxNext = 0;
					}
					if (!m_List[idxNext].m_bOffRoster)
					{
						// found one
						m_List[idxNext].m_bNext = true;
						Program.m_MainWindow.SetMissionNext(idxNext, true);
						break;
					}
					idxNext++;
				}
			}
		}

	}
}
