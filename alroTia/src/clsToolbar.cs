using Microsoft.VisualBasic;
namespace alroTia
{

    /// <summary>
    /// The fixed GUID gives the COM class a stable identity that registered clients bind to.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("B37E8F16-8D86-4687-ABEC-6E8D4D4B162F")]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class clsToolbar
    {
        private Collection m_Items;
        private string m_Caption;
        private string m_Name;
        private bool m_bVisible;

        public clsToolbar()
        {
            m_Items = new Collection();
            m_Caption = "";
            m_Name = "";
            m_bVisible = false;
        }

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        public string Caption
        {
            get
            {
                return m_Caption;
            }
            set
            {
                m_Caption = value;
            }
        }

        public bool Visible
        {
            get
            {
                return m_bVisible;
            }
            set
            {
                m_bVisible = value;
            }
        }

        public Collection Items
        {
            get
            {
                // Returns the stored instance itself, so callers add or remove items on it
                // directly, and with no setter the collection object cannot be swapped out.
                Collection returnValue = m_Items;
                return returnValue;
            }
        }
    }
}
