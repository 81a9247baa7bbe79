/*
 * A serializable record that describes one button by a key, a name, a caption, an associated
 * ProgId, an image key, tooltip text, an action string and a numeric style, with no behaviour of
 * its own. Callers fill it through the setters and read it back through the getters.
 */
namespace alroTia
{
	
	/// <summary>
	/// Serializable lets the whole object, including all its private fields, be serialized as it
	/// stands.
	/// </summary>
	[System.Serializable()]
	public class clsButton
	{
		private string m_Key;
		private string m_ProgId;
		private string m_Caption;
		
		private string m_BmpKey;
		private string m_ToolTipText;
		
		private string m_Action;
		private string m_Name;
        private long m_Style;


        /// <summary>
        /// The constructor starts every string as "" and Style at 0, so the getters return null
        /// only if a caller has assigned null.
        /// </summary>
        public  clsButton()
		{
			m_Key = "";
			m_ProgId = "";
			m_Caption = "";	
			m_BmpKey = "";
			m_ToolTipText = "";
			m_Action = "";
			m_Name = "";
            m_Style = 0;
		}
		
		public string Key
		{
			get
			{
				string returnValue = null;
				returnValue = m_Key;
				return returnValue;
			}
			set
			{
				m_Key = value;
			}
		}
		public string Name
		{
			get
			{
				string returnValue = null;
				returnValue = m_Name;
				return returnValue;
			}
			set
			{
				m_Name = value;
			}
		}
		public string AssProgId
		{
			get
			{
				string returnValue = null;
				returnValue = m_ProgId;
				return returnValue;
			}
			set
			{
				m_ProgId = value;
			}
		}
		public string Caption
		{
			get
			{
				string returnValue = null;
				returnValue = m_Caption;
				return returnValue;
			}
			set
			{
				m_Caption = value;
			}
		}
		public string Action
		{
			get
			{
				string returnValue = null;
				returnValue = m_Action;
				return returnValue;
			}
			set
			{
				m_Action = value;
			}
		}
		public string BmpKey
		{
			get
			{
				string returnValue = null;
				returnValue = m_BmpKey;
				return returnValue;
			}
			set
			{
			
				m_BmpKey = value;
			}
		}
		public string ToolTipText
		{
			get
			{
				string returnValue = null;
				returnValue = m_ToolTipText;
				return returnValue;
			}
			set
			{
				m_ToolTipText = value;
			}
		}
        /// <summary>
        /// Style takes any long, because the setter stores the value without checking it.
        /// </summary>
        public long Style
        {
            get
            {
                long returnValue = 0;
                returnValue = m_Style;
                return returnValue;
            }
            set
            {
                m_Style = value;
            }
        }
	}
}
