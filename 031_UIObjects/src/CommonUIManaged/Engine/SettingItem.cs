namespace CommonUIManaged.Engine
{
	/// <summary>
	/// One entry of the Settings screen: the settings pane layout it opens (in the skin of its assembly)
	/// or the web link it browses to, its menu text and icon, and the category it belongs to.
	/// </summary>
	public class SettingItem
	{
		private readonly int m_iAssembly;
		private readonly string m_settingPane;
		private readonly string m_menuName;
		private readonly string m_image;
		private readonly string m_link;
		private readonly Category.CategoryID m_categoryID;

		public SettingItem(int iAssembly, string szSettingPane, string szMenuName, string szImage, string szLink, Category.CategoryID categoryID)
		{
			m_iAssembly = iAssembly;
			m_settingPane = szSettingPane;
			m_menuName = szMenuName;
			m_image = szImage;
			m_link = szLink;
			m_categoryID = categoryID;
		}

		public int Assembly { get { return m_iAssembly; } }
		public string SettingPane { get { return m_settingPane; } }
		public string MenuName { get { return m_menuName; } }
		public string Image { get { return m_image; } }
		public string Link { get { return m_link; } }
		public Category.CategoryID CategoryID { get { return m_categoryID; } }
	}
}
