/// <summary>
/// Holder of the achievement data, made on first use; DataManager keeps a reference to it.
/// </summary>
public class AchieveDataManager
{
	private static AchieveDataManager m_instance = null;

	public static AchieveDataManager instance
	{
		get
		{
			if (m_instance == null)
				m_instance = new AchieveDataManager();
			return m_instance;
		}
	}
}
