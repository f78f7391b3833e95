// Stand-in for the game's dedicated server (launcher64.exe -server), for running WatchDog here.
// It is not the game: it only serves the text console that WatchDog drives, on 127.0.0.1 at the
// port of [Console] IP in <userdoc>/confs.ini, where <userdoc> is the folder given after -server.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Launcher64Stub
{
	public static class Program
	{
		private static string m_sUserdocPath;
		private static string m_sMissionLoaded = null;

		public static void Main(string[] args)
		{
			// Started as "launcher64.exe -server <userdoc>"; the folder may hold spaces.
			m_sUserdocPath = String.Join(" ", args, 1, Math.Max(0, args.Length - 1)).Trim();

			TcpListener Listener = new TcpListener(IPAddress.Loopback, ReadConsolePort());
			Listener.Start();

			// One connection after another: a start connects once, a stop connects again.
			while (true)
			{
				using (TcpClient Client = Listener.AcceptTcpClient())
				{
					ServeConsole(Client.GetStream());
				}
			}
		}

		//-----------------------
		// ReadConsolePort
		//-----------------------
		private static int ReadConsolePort()
		{
			string sSection = "";
			foreach (string sLine in File.ReadAllLines(Path.Combine(m_sUserdocPath, "confs.ini")))
			{
				string s = sLine.Trim();
				if (s.StartsWith("[") && s.EndsWith("]"))
					sSection = s.Substring(1, s.Length - 2).Trim();
				else if (sSection == "Console" && s.StartsWith("IP") && s.Contains("="))
					return Int32.Parse(s.Substring(s.IndexOf('=') + 1).Trim());
			}
			throw new Exception("confs.ini has no [Console] IP");
		}

		//-----------------------
		// ServeConsole
		//-----------------------
		private static void ServeConsole(NetworkStream Stream)
		{
			StreamReader Reader = new StreamReader(Stream, Encoding.ASCII);
			string sLine;
			while ((sLine = Reader.ReadLine()) != null)
			{
				string sCommand = sLine.Trim();
				if (sCommand.Length == 0)
					continue;

				if (sCommand == "exit")
				{
					Stream.Close();
					Environment.Exit(0);
				}

				byte[] Answer = Encoding.ASCII.GetBytes(Execute(sCommand) + "\n>");
				Stream.Write(Answer, 0, Answer.Length);
			}
		}

		//-----------------------
		// Execute
		//-----------------------
		private static string Execute(string sCommand)
		{
			if (sCommand.StartsWith("missLoad "))
			{
				string sMission = sCommand.Substring("missLoad ".Length).Trim().Trim('"').Replace('\\', '/');
				if (!File.Exists(Path.Combine(m_sUserdocPath, sMission)))
					return "ERROR: no such file " + sMission;

				m_sMissionLoaded = sMission;
				return "Loading " + sMission + "\nMission loaded.";
			}

			if (sCommand == "battle start")
				return (m_sMissionLoaded == null) ? "ERROR: no mission" : "Battle begins!";

			if (sCommand == "battle stop")
				return "Battle stopped.";

			return "ok: " + sCommand;
		}
	}
}
