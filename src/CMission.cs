/*
 * One mission entry: a relative file path, roster, next and running flags, and an optional start
 * time.
 */
using System;

namespace WatchDog
{
	public class CMission
	{
		public bool m_bOffRoster = false;
		public bool m_bNext = false;
		public bool m_bRunning = false;
		public string m_sMisFile = null;
		
		public DateTime m_dtStartAt 
		{ 
			get { return m__dtStartAt; } 
			set 
			{ 
				// A start time more than two minutes in the past is stored as MinValue, meaning
				// "not scheduled".
				if ( value < DateTime.Now.AddMinutes(-2) )
				{ 
					value = DateTime.MinValue;
				} 
				m__dtStartAt = value;
			} 
		}
		private DateTime m__dtStartAt = DateTime.MinValue;
	}
}
