namespace WatchDog.Properties
{
	//-----------------------------------------------------------------------------
	// Strongly typed access to Properties/Resources.resx (the tray icons)
	//-----------------------------------------------------------------------------
	internal class Resources
	{
		private static System.Resources.ResourceManager m_ResourceManager;

		internal static System.Resources.ResourceManager ResourceManager
		{
			get
			{
				if (m_ResourceManager == null)
				{
					m_ResourceManager = new System.Resources.ResourceManager("WatchDog.Properties.Resources", typeof(Resources).Assembly);
				}
				return m_ResourceManager;
			}
		}

		internal static System.Drawing.Icon WatchDogIcon_BgFF0
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("WatchDogIcon_BgFF0"); }
		}

		internal static System.Drawing.Icon WatchDogIcon_BgFFF
		{
			get { return (System.Drawing.Icon)ResourceManager.GetObject("WatchDogIcon_BgFFF"); }
		}
	}
}
