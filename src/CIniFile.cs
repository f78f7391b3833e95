/*
 * Reads, edits and writes INI files while keeping their text layout. Each file is held twice:
 * m_aLines keeps every raw line for saving, and the parallel lists m_aSections, m_aVariables and
 * m_aValues hold the parsed entries that Get searches. Load reads the lines and parses them. Set
 * updates the parsed lists and then rewrites or inserts the matching line through SetLine, and the
 * delete methods remove entries from both views, which keeps the two views in step. Nothing
 * reaches disk until SaveFile, and Load or Create must run first, because that is where the lists
 * are created.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;


namespace WatchDog
{

	// ---------------------------------
	// Simple Ini File functions
	// ---------------------------------
	public class CIniFile
	{
		#region VARIABLES

		/// <summary>
		/// One string per file line, with trailing whitespace removed; SaveFile writes exactly
		/// these.
		/// </summary>
		protected ArrayList m_aLines;
		/// <summary>
		/// Section names in the order first seen. Index i here selects the per-section lists at
		/// index i in m_aVariables and m_aValues.
		/// </summary>
		protected ArrayList m_aSections;
		/// <summary>
		/// Each element is an ArrayList of one section's variable names. The names are kept as
		/// written, surrounding whitespace included, and are compared through StrEquals.
		/// </summary>
		protected ArrayList m_aVariables;
		/// <summary>
		/// Each element is an ArrayList of raw values parallel to the names: value j belongs to
		/// variable j.
		/// </summary>
		protected ArrayList m_aValues;
		protected string m_sPathFile;
		/// <summary>
		/// Set by SetValue and by every successful delete; cleared by ReadFile and by a successful
		/// SaveFile().
		/// </summary>
		protected bool m_bChanged;
		/// <summary>
		/// Used for both reading and writing, so a file is saved in the encoding it was loaded
		/// with.
		/// </summary>
		protected System.Text.Encoding m_Encoding = System.Text.Encoding.UTF8;

		#endregion

		#region CTorDTor

		//--------------
		// CONSTRUCTOR
		//--------------
		public CIniFile()
		{
		}


		//--------------
		// DESTRUCTOR
		//--------------
		~CIniFile()
		{
		}

		#endregion


		#region Load

		//-----------------------
		// Create
		//-----------------------
		public void Create(string sPathFile, System.Text.Encoding FileEncoding)
		{
			// Creates or truncates the file, then loads it, so the lists exist and later sections
			// are appended to an empty file.
			using (StreamWriter sw = new StreamWriter(sPathFile, false, FileEncoding))
			{}

			Load(sPathFile, FileEncoding);
		}


		//-----------------------
		// Load
		//-----------------------
		public void Load(string sPathFile)
		{
			Load(sPathFile, System.Text.Encoding.UTF8);
		}


		//-----------------------
		// Load
		//-----------------------
		public void Load(string sPathFile, System.Text.Encoding FileEncoding)
		{
			m_sPathFile = sPathFile;
			m_Encoding = FileEncoding;

			// ReadFile must run first because it resets the lists that ParseLines fills.
			ReadFile();
			ParseLines();
		}


		//-----------------------
		// ReadFile
		//-----------------------
		private void ReadFile(Stream stream = null)
		{
			m_aLines = new ArrayList();
			m_aSections = new ArrayList();
			m_aVariables = new ArrayList();
			m_aValues = new ArrayList();

			m_bChanged = false;

			if (stream == null)
			{
				// FileShare.ReadWrite lets the file be read while another process holds it open
				// for writing. The StreamReader closes this stream when it is done.
				stream = File.Open(m_sPathFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			}
			using (StreamReader file = new StreamReader(stream, m_Encoding))
			{
				string line = "";

				while (true)
				{
					line = file.ReadLine();
					if (line == null)
						break;

					// Only trailing whitespace is trimmed here; leading indentation is kept, so
					// saved lines keep their layout.
					m_aLines.Add(ClampEnd(line));
				}
			}
		}



		//-----------------------
		// Clamp
		//-----------------------
		private string Clamp(string in_)
		{
			// Trims characters up to and including space, that is controls and blanks, from both
			// ends. Example: " ab " gives "ab", and "   " gives null.
			if (in_ == null)
				return null;

			int iEnd = in_.Length - 1;
			int iStart = 0;

			while (iStart < iEnd && in_[iStart] <= ' ')
				iStart++;

			while (iStart < iEnd && in_[iEnd] <= ' ')
				iEnd--;

			// Returns the same string when nothing needed trimming.
			if (iStart == 0 && iEnd == in_.Length - 1)
				return in_;

			// if all the string is blank
			if (iStart == iEnd && in_[iStart] <= ' ')
			{
				return null;
			}

			return in_.Substring(iStart, (iEnd + 1) - iStart);
		}



		//-----------------------
		// ClampEnd
		//-----------------------
		private string ClampEnd(string in_)
		{
			// Example: "ab  " gives "ab". An all-blank line gives an empty string, so blank lines
			// survive as empty entries in m_aLines.
			if (in_ == null)
				return null;

			int iEnd = in_.Length - 1;

			while (0 < iEnd && in_[iEnd] <= ' ')
				iEnd--;

			if (iEnd == in_.Length - 1)
				return in_;

			if (iEnd == 0 && in_[0] <= ' ')
				return "";

			return in_.Substring(0, (iEnd + 1));
		}



		//-----------------------
		// ParseLines
		//-----------------------
		private void ParseLines()
		{
			string sCurrLine = null;
			string sSection = null;


			// Ignores lines before the first header, blank lines, lines without '=' and lines
			// starting with ';'. A header's inner text is trimmed, so "[ SERVER ]" opens the
			// section SERVER.
			for (int i = 0; i < m_aLines.Count; i++)
			{
				sCurrLine = (string)m_aLines[i];

				string line = Clamp(sCurrLine);
				if (line != null)
				{
					if (IsSection(line))
					{
						line = Clamp(line.Substring(1, line.Length - 1 - 1));
						if (line != null)
						{
							sSection = line;
						}
						else
						{
							sSection = null;
						}
					}
					else if (sSection != null)
					{
						// The untrimmed line is passed on, so the name keeps its surrounding
						// spaces; AddValue compares names while ignoring them.
						if (IsAssignment(sCurrLine))
						{
							AddAssignment(sSection, sCurrLine);
						}
					}
				}
			}
		}



		//-----------------------
		// AddAssignment
		//-----------------------
		private bool AddAssignment(string section, string assignment)
		{
			string sLeft, sRight;

			// Splits at the first '=': "a=b=c" gives variable a and value b=c. A line with an
			// empty name or an empty value is not registered.
			int iEqual = assignment.IndexOf("=");

			sLeft = assignment.Substring(0, iEqual);

			sRight = assignment.Substring(iEqual + 1, assignment.Length - (iEqual + 1));

			if (sRight.Length == 0 || sLeft.Length == 0)
			{
				return false;
			}

			// addToLines is false here because the line already exists in m_aLines.
			return AddValue(section, sLeft, sRight, false);
		}
	
		#endregion


		#region Set

		//-----------------------
		// SetValue
		//-----------------------
		public bool SetValue(string section, string variable, string value)
		{
			bool rc = AddValue(section, variable, value, true);
			// The changed flag is set whatever AddValue returns.
			m_bChanged = true;
			return rc;
		}


		//-----------------------
		// Set
		//-----------------------
		public void Set(string section, string variable, string value)
		{
			SetValue(section, variable, value);
		}



		//-----------------------
		// Set
		//-----------------------
		public void Set(string sectionName, string varName, int value)
		{
			SetValue(sectionName, varName, Convert.ToString(value, CultureInfo.InvariantCulture));
		}


		//-----------------------
		// SetL
		//-----------------------
		public void SetL(string sectionName, string varName, long value)
		{
			SetValue(sectionName, varName, Convert.ToString(value, CultureInfo.InvariantCulture));
		}


		//-----------------------
		// Set
		//-----------------------
		public void Set(string sectionName, string varName, float value)
		{
			// Numbers are written with the invariant culture, so 1.5f is stored as 1.5 under any
			// system locale.
			SetValue(sectionName, varName, Convert.ToString(value, CultureInfo.InvariantCulture));
		}


		//-----------------------
		// Set
		//-----------------------
		public void Set(string sectionName, string varName, bool value)
		{
			// Stored as 1 or 0, which Get with a bool default reads back.
			int iValue = (value) ? 1 : 0;

			SetValue(sectionName, varName, iValue.ToString());
		}


		//-----------------------
		// AddValue
		//-----------------------
		private bool AddValue(string section, string variable, string value, bool addToLines)
		{
			// Section names must match exactly, including case. Variable names are matched through
			// StrEquals, which ignores surrounding whitespace.
			if (section == null || section.Length == 0)
			{
				return false;
			}

			if (variable == null || variable.Length == 0)
			{
				return false;
			}

			string sClampedVariable = Clamp(variable);

			if (sClampedVariable == null)
			{
				return false;
			}


			// doesn't exits in new section
			if (!m_aSections.Contains(section))
			{
				// A new section gets empty name and value lists at the same index, which keeps the
				// three lists parallel. Its header line is added later by SetLine, and only when
				// addToLines is set.
				m_aSections.Add(section);
				m_aVariables.Add(new ArrayList());
				m_aValues.Add(new ArrayList());
			}


			int iSection = m_aSections.IndexOf(section);

			ArrayList variables = (ArrayList)m_aVariables[iSection];
			ArrayList values = (ArrayList)m_aValues[iSection];



			bool isFindingValue = true;
			string sStoredVariable;
			string newVariable = null;
			int iVar;

			// When a file repeats a key within one section, the later line finds the earlier entry
			// here and overwrites its value, so the last occurrence wins.
			for (int i = 0; i < variables.Count; i++)
			{
				sStoredVariable = (string)variables[i];
				if (StrEquals(sStoredVariable, sClampedVariable))
				{
					isFindingValue = false;
					newVariable = sStoredVariable;
					break;
				}
			}
			if (isFindingValue)
			{
				// The name is stored as given, without trimming.
				variables.Add(variable);
				values.Add(value);

				iVar = variables.IndexOf(variable);
				values[iVar] = value;

				if (addToLines)
				{
					SetLine(section, variable, value);
				}
			}
			else
			{
				iVar = variables.IndexOf(newVariable);
				values[iVar] = value;


				if (addToLines)
				{
					SetLine(section, newVariable, value);
				}
			}

			return true;
		}


		#endregion


		#region Lines

		//-----------------------
		// IS SECTION
		//-----------------------
		private bool IsSection(string line)
		{
			return line.StartsWith("[") && line.EndsWith("]");
		}


		//-------------
		// SETLINE
		//-------------
		private void SetLine(string section, string variable, string value)
		{
			// A missing header is appended at the end of the file, so new sections always go last.
			int iSection = FindSectionLine(section);
			if (iSection == -1)
			{
				AddSectionLine(section);
				iSection = m_aLines.Count - 1;
			}

			// A new assignment goes right after the section's last existing assignment, ahead of
			// any trailing comments or blank lines.
			int iEOS = EndOfSection(iSection);
			int iVar = FindAssignmentBetween(variable, iSection, iEOS);

			if (iVar == -1)
			{
				m_aLines.Insert(iEOS, variable + "=" + value);
			}
			else
			{
				// The whole line becomes name=value, which drops any spaces around '=' and any
				// text after the value.
				m_aLines[iVar] = variable + "=" + value;
			}
		}


		//-------------
		// FIND ASSIGNMENTLINE
		//-------------
		private int FindAssignmentLine(string section, string variable)
		{
			int iSection = FindSectionLine(section);
			int iEOS = EndOfSection(iSection);
			int iVar = FindAssignmentBetween(variable, iSection, iEOS);

			return iVar;
		}


		//-------------
		// FIND ASSIGNMENTBETWEEN
		//-------------
		private int FindAssignmentBetween(string variable, int start, int end)
		{
			// Finds the first line in [start, end) whose text before the first '=' is the variable
			// with only whitespace around it. Example: "  IP = 8888" matches IP, but "XIP=1" does
			// not.
			string line;
			for (int i = start; i < end; i++)
			{
				line = (string)m_aLines[i];
				int j = line.IndexOf('=');
				if (j != -1)
				{
					int iAux = line.IndexOf(variable);
					if (iAux != -1 && iAux < j)
					{
						int l = 0;
						for (; l < iAux; l++)
						{
							if (line[l] > ' ')
							{
								break;
							}
						}
						if (l == iAux)
						{
							iAux = iAux + variable.Length;
							for (; iAux < j; iAux++)
							{
								if (line[iAux] > ' ')
								{
									break;
								}
							}
							if (iAux == j)
							{
								return i;
							}
						}
					}
				}
			}
			return -1;
		}


		//-----------------------
		// ADD SECTIONLINE
		//-----------------------
		private void AddSectionLine(string section)
		{
			m_aLines.Add("[" + section + "]");
		}


		//-----------------------
		// FIND SECTIONLINE
		//-----------------------
		private int FindSectionLine(string section)
		{
			string line;
			for (int i = 0; i < m_aLines.Count; i++)
			{
				line = Clamp((string)m_aLines[i]);
				// The header is read as parsing reads it, so "[ SERVER ]" and an indented header
				// are found too.
				if (line != null && IsSection(line) && section.Equals(Clamp(line.Substring(1, line.Length - 1 - 1))))
				{
					return i;
				}
			}
			return -1;
		}


		//-----------------------
		// END OF SECTION
		//-----------------------
		private int EndOfSection(int start)
		{
			// Returns the index just past the last assignment before the next header, or start+1
			// if the section has none. Example: [S], a=1, ;note, [T] at positions 0..3 gives 2.
			int iEndOfSection = start + 1;

			if (start >= m_aLines.Count)
			{
				return m_aLines.Count;
			}

			for (int i = start + 1; i < m_aLines.Count; i++)
			{
				if (IsAssignment((string)m_aLines[i]))
				{
					iEndOfSection = i + 1;
				}
				// Trim is used so that indented headers also end the section.
				if (IsSection(((string)m_aLines[i]).Trim()))
				{
					return iEndOfSection;
				}
			}
			return iEndOfSection;
		}


		//-----------------------
		// IS ASSIGNMENT
		//-----------------------
		private bool IsAssignment(string line)
		{
			// Only a ';' in the first column marks a comment here.
			if (line.IndexOf("=") != -1 && !line.StartsWith(";"))
				return true;
			return false;
		}

		#endregion


		#region Get

		//-------------
		// GETLINES
		//-------------
		public ArrayList GetLines()
		{
			// A shallow copy, so callers can reorder or edit it without touching m_aLines.
			return (ArrayList)m_aLines.Clone();
		}


		//-------------
		// GETVARIABLES
		//-------------
		public string[] GetVariables(string section)
		{
			// Names come back in the order first seen and as written, possibly with surrounding
			// spaces; an unknown section gives an empty array.
			string[] variables;

			int i = m_aSections.IndexOf(section);
			if (i != -1)
			{
				ArrayList vector;
				vector = (ArrayList)m_aVariables[i];
				variables = new string[vector.Count];

				for (int j = 0; j < vector.Count; j++)
				{
					variables[j] = (string)vector[j];
				}
				return variables;
			}
			variables = new string[0];
			return variables;

		}


		//-------------
		// EXISTSUBJECT
		//-------------
		public bool ExistSubject(string section)
		{
			int i = m_aSections.IndexOf(section);
			if (i >= 0)
			{
				return true;
			}
			return false;
		}


		//-------------
		// COUNTVARIABLES
		//-------------
		public int CountVariables(string section)
		{
			int i = m_aSections.IndexOf(section);
			if (i != -1)
			{
				return ((ArrayList)m_aVariables[i]).Count;
			}

			return 0;
		}


		//-------------
		// GETLINE
		//-------------
		public void GetLine(string section, int line, out string variable, out string value)
		{
			// line is an index into the section's variables, not a file line. Both outputs stay
			// null for an unknown section or an index past the end.
			variable = null;
			value = null;

			int i = m_aSections.IndexOf(section);

			if (i != -1)
			{
				ArrayList vector = (ArrayList)m_aVariables[i];
				if (line < vector.Count)
				{
					variable = (string)vector[line];
					variable = Clamp(variable);
					if (variable != null)
					{
						value = GetValue(section, variable);
					}
				}
			}
		}


		//-------------
		// DELLINE
		//-------------
		public void DelLine(string section, int line)
		{
			int i = m_aSections.IndexOf(section);

			if (i != -1)
			{
				ArrayList vector = (ArrayList)m_aVariables[i];

				if (line < vector.Count)
				{
					string variable = (string)vector[line];
					variable = Clamp(variable);
					DeleteValue(section, variable);
				}
			}
		}


		//-------------
		// GETSECTIONS
		//-------------
		public string[] GetSections()
		{
			string[] sections = new string[m_aSections.Count];
			for (int i = 0; i < m_aSections.Count; i++)
			{
				sections[i] = (string)m_aSections[i];
			}
			return sections;
		}


		//-------------
		// STREQUALS
		//-------------
		private bool StrEquals(string s, string str)
		{
			// True when s is str with only whitespace (chars up to space) before and after it.
			// Example: "  IP " against IP gives true, and "IPX" gives false. Only the first
			// occurrence of str in s is checked.
			int index = s.IndexOf(str);

			if (index != -1)
			{
				int i = 0;
				for (; i < index; i++)
				{
					if (s[i] > ' ')
						break;
				}
				if (i == index)
				{
					index = index + str.Length;
					for (; index < s.Length; index++)
					{
						if (s[index] > ' ')
							break;
					}
					if (index == s.Length)
					{
						return true;
					}
				}
			}
			return false;
		}


		//-------------
		// VECTOR INDEXOF
		//-------------
		private int VectorIndexOf(ArrayList v, string str)
		{
			string value;
			int size = v.Count;

			for (int i = 0; i < size; i++)
			{
				value = (string)v[i];
				if (StrEquals(value, str))
				{
					return i;
				}
			}
			return -1;
		}



		//-------------
		// GETVALUE
		//-------------
		public string GetValue(string section, string variable)
		{
			// Sections are looked up exactly; the variable is trimmed and then matched through
			// StrEquals.
			int iSection = m_aSections.IndexOf(section);
			if (iSection == -1)
			{
				return null;
			}

			variable = Clamp(variable);
			if (variable == null)
			{
				return null;
			}

			ArrayList aValues = (ArrayList)m_aValues[iSection];
			ArrayList aVariables = (ArrayList)m_aVariables[iSection];


			int iVar = VectorIndexOf(aVariables, variable);

			if (iVar != -1)
			{
				string value = (string)aValues[iVar];
				// Strips leading whitespace; trailing whitespace was already removed when the file
				// was read. Example: "IP= 8888" yields 8888, and a value of only spaces yields
				// null.
				int i = 0;
				for (; i < value.Length; i++)
				{
					if (value[i] > ' ')
						break;
				}

				if (i > 0)
				{
					if (i == value.Length)
						return null;

					return value.Substring(i);
				}
				return value;
			}
			return null;
		}


		#endregion


		#region Read

		//-----------------------
		// IniReadvalue
		//-----------------------
		public string IniReadValue(string sectionName, string varName, string def)
		{
			return Get(sectionName, varName, def);
		}


		//-----------------------
		// Get
		//-----------------------
		public string Get(string sectionName, string varName, string def)
		{
			string ret = GetValue(sectionName, varName);

			// Absent sections, absent keys and blank values all return def.
			if (ret == null)
				return def;
			return ret;
		}


		//-----------------------
		// Get
		//-----------------------
		public float Get(string sect, string var, float def)
		{
			// The default is turned into text with the invariant culture and parsed back with
			// en-GB number rules, where '.' is the decimal point. Text that does not parse gives
			// def.
			string sVal = Get(sect, var, Convert.ToString(def, CultureInfo.InvariantCulture));

			float fRet = def;

			if (!float.TryParse(sVal, NumberStyles.Any, new CultureInfo("en-GB").NumberFormat, out fRet))
			{
				fRet = def;
			}

			return fRet;
		}


		//-----------------------
		// Get
		//-----------------------
		public float Get(string sect, string var, float def, float min, float max)
		{
			float fRet = Get(sect, var, def);

			// Out-of-range values are pinned to the nearer bound: with min 0 and max 10, a stored
			// 25 gives 10.
			if (fRet < min)
				fRet = min;
			if (fRet > max)
				fRet = max;

			return fRet;
		}


		//-----------------------
		// Get
		//-----------------------
		public int Get(string sect, string var, int def)
		{
			string sVal = Get(sect, var, Convert.ToString(def, CultureInfo.InvariantCulture));

			int iRet = def;

			// Int32.TryParse uses the current culture's integer rules. Text such as 88x, or a
			// value beyond the Int32 range, gives def.
			if (!Int32.TryParse(sVal, out iRet))
			{
				iRet = def;
			}

			return iRet;
		}


		//-----------------------
		// Get
		//-----------------------
		public int Get(string sect, string var, int def, int min, int max)
		{
			int iRet = Get(sect, var, def);

			if (iRet < min)
				iRet = min;
			if (iRet > max)
				iRet = max;

			return iRet;
		}


		//-----------------------
		// Get
		//-----------------------
		public long GetL(string sect, string var, long def)
		{
			string sVal = Get(sect, var, Convert.ToString(def, CultureInfo.InvariantCulture));

			long iRet = def;

			try
			{
				// Any parse failure, overflow included, keeps def.
				iRet = Int64.Parse(sVal);
			}
			catch
			{
			}

			return iRet;
		}


		//-----------------------
		// Get
		//-----------------------
		public long GetL(string sect, string var, long def, long min, long max)
		{
			long iRet = GetL(sect, var, def);

			if (iRet < min)
				iRet = min;
			if (iRet > max)
				iRet = max;

			return iRet;
		}


		//-----------------------
		// Get
		//-----------------------
		public bool Get(string sect, string var, bool def)
		{
			// A stored 0 is false and any other integer is true. Non-numeric text gives def, so
			// "yes" with def false reads as false.
			return Get(sect, var, def ? 1 : 0) != 0;
		}

		#endregion


		#region Delete

		//-----------------------
		// DeleteValue
		//-----------------------
		public void DeleteValue(string section, string variable)
		{
			// Removes the entry from the parsed lists, then the first matching line in the
			// section. When the section has no entries left, the whole section goes too.
			int iSection = m_aSections.IndexOf(section);

			if (iSection == -1)
			{
				return;
			}

			variable = Clamp(variable);
			if (variable == null)
			{
				return;
			}

			ArrayList aValues;
			ArrayList aVariables;

			aValues = (ArrayList)m_aValues[iSection];
			aVariables = (ArrayList)m_aVariables[iSection];

			int iVar = VectorIndexOf(aVariables, variable);

			if (iVar != -1)
			{
				aValues.RemoveAt(iVar);
				aVariables.RemoveAt(iVar);

				int iLine = FindAssignmentLine(section, variable);
				if (iLine != -1)
				{
					m_aLines.RemoveAt(iLine);
				}
				if (aVariables.Count == 0)
				{
					DeleteSection(section);
				}

				m_bChanged = true;
			}
		}


		//-------------
		// DELETESECTION
		//-------------
		public void DeleteSection(string section)
		{
			// Removes the lines from the header through the last assignment; comments or blank
			// lines after that stay in m_aLines.
			int iSection = m_aSections.IndexOf(section);

			if (iSection == -1)
			{
				return;
			}

			m_aValues.RemoveAt(iSection);
			m_aVariables.RemoveAt(iSection);
			m_aSections.RemoveAt(iSection);

			// The lists are already updated, but FindSectionLine searches m_aLines only, so the
			// header is still found.
			int iBeginSection = FindSectionLine(section);
			int iEndSection = EndOfSection(iBeginSection);
			for (int i = iBeginSection; i < iEndSection; i++)
			{
				// Always removes at iBeginSection, because each removal shifts the following lines
				// up.
				m_aLines.RemoveAt(iBeginSection);
			}

			m_bChanged = true;
		}

		#endregion


		#region Save

		//-------------
		// SAVEFILE
		//-------------
		public bool SaveFile()
		{
			// A failed write (IOException) returns false and leaves the changed flag set.
			bool bSaved = SaveFile(m_sPathFile);
			if (bSaved)
				m_bChanged = false;
			return bSaved;
		}


		//-------------
		// SAVEFILE
		//-------------
		public bool SaveFile(string sPathFile)
		{
			try
			{
				// Overwrites the target file completely, one WriteLine per entry. Only IOException
				// becomes false; other exceptions propagate.
				using (StreamWriter sw = new StreamWriter(sPathFile, false, m_Encoding))
				{
					for (int i = 0; i < m_aLines.Count; i++)
					{
						sw.WriteLine((string)m_aLines[i]);
					}
					sw.Flush();
				}
			}
			catch (IOException)
			{
				return false;
			}
			return true;
		}


		//-----------------------
		// IsChanged
		//-----------------------
		public bool IsChanged()
		{
			// True after any Set or delete since the last Load or successful SaveFile().
			return m_bChanged;
		}
		
		#endregion


	}	// end class
}	// end namespace
