/*
 * Describes a combo box to COM clients through a key, name, caption, numeric style, ProgId, action
 * and a VB Collection of clsComboItem entries. FillItems empties that collection and rebuilds it
 * from any late-bound source that exposes Count and a 1-based default indexer, marking the first
 * entry as the default. clsComboItem is the record stored for each entry.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Runtime.InteropServices;

namespace alroTia
{
    /// <summary>
    /// The fixed GUID and the AutoDual interface give COM clients a stable class identity and a
    /// dual interface over the public members, so changing the GUID breaks existing registrations.
    /// </summary>
    [Guid("3058D5B8-4ABD-4914-BC19-B9C3406482ED")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ClsComboBox
	{
		public ClsComboBox()
		{
			m_Values = new Collection();
			m_Key = "";
			m_Name = "";
			m_Caption = "";
			m_ProgId = "";
            m_Action = "";
            // New combos start with the dropdown-list style 0x9 rather than the combo-box code
            // 0x10.
            m_Style = TDROPDOWNLIST;

		}
		
		
		private string m_Key;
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
		
		private string m_Name;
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
		
		private string m_Caption;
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

        private long m_Style;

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
        private string m_ProgId;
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

        private string m_Action;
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


        /// <summary>
        /// Readonly keeps the same Collection instance for the object's whole life, so a reference
        /// obtained from Values also sees the changes FillItems makes.
        /// </summary>
        private readonly Collection m_Values;
		/// <summary>
		/// There is no setter, but callers can still Add and Remove through the returned reference.
		/// </summary>
		public Microsoft.VisualBasic.Collection Values
		{
			get
			{

				Microsoft.VisualBasic.Collection returnValue = null;
				
				returnValue = m_Values;

				return returnValue;
			}
		}

        //Style Enumeration
        internal const long TBUTTON = 0x0; //Button
        internal const long TBUTTONPOPUP = 0x3; //Popup Button
        private const long TCHECKBOX = 0x2; //CheckBox
        private const long TCHECKGROUP = 0x6; //CheckBox Group
        internal const long TCOMBOBOX = 0x10; //ComboBox
        private const long TDROPDOWNBUTTON = 0x8; //Dropdown Button
        internal const long TDROPDOWNLIST = 0x9; //Dropdown List
        private const long TGROUP = 0x4; //Group
        internal const long TSEPARATOR = 0x1; //Separator
        internal const long TLABEL = 0x11; //Label
        internal const long TIMAGE = 0x12; //Image
        internal const long TSPLITBUTTONPOPUP = 0x13; //Split Button Popup

        /// <summary>
        /// Returns false and leaves Values untouched only when coItems is null. Any non-null source
        /// clears Values first and then returns true, even when it has no items.
        /// </summary>
        public bool FillItems(object coItems )
        {
            bool functionReturnValue = false;

            functionReturnValue = false;
            clsComboItem objItem = null;

            if (!ReferenceEquals(coItems, null))
            {
                // The count is taken once, before the loop, because each Remove(1) shrinks the
                // collection. With 3 items, removing index 1 three times leaves it empty, whereas
                // removing index i would skip entries.
                long valueCount = m_Values.Count;
                for (long i = 1; i <= valueCount; i++)
                {
                    m_Values.Remove(1);
                }

                // Count is read by late binding, so a source without a Count member, or with one
                // that does not convert to long, throws here after Values has already been
                // cleared.
                long count = Conversions.ToLong(NewLateBinding.LateGet(coItems, null, "Count", new object[] { }, null, null, null));

                // Indices run from 1 through Count, so the source must accept 1-based indexing, as
                // a VB Collection does.
                for (long i = 1; i <= count; i++)
                {
                    objItem = new clsComboItem();
                    // Keys come from the position and not from the value, so the third item gets
                    // "Key3".
                    objItem.Key = "Key" + Conversions.ToString(i);
                    objItem.Value = Conversions.ToString(NewLateBinding.LateIndexGet(coItems, new object[] { i }, null));
                    objItem.AssProgId = "";
                    objItem.Default = false;

                    // Only the first item is marked as the default, so a source with Count 0
                    // leaves Values empty and without any default.
                    if (i == 1)
                    {
                        objItem.Default = true;
                    }

                    // Adding with a null key and no before or after position appends the item, so
                    // it can be looked up only by position and not by key.
                    m_Values.Add(objItem,null,null,null);
                }
                functionReturnValue = true;
            }

            return functionReturnValue;
        }
    }

    /// <summary>
    /// One entry of a combo box, exposed to COM in the same way, with strings starting at "" and
    /// Default at false.
    /// </summary>
    [Guid("8433F214-3533-406e-A0D4-AD9E6561C2AA")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class clsComboItem
	{		
        public clsComboItem()
        {
            m_Key = "";
            m_Value = "";
            m_ProgId = "";
            m_Action = "";
            m_Default = false;
        }
		private string m_Key;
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
		
		private string m_Value;
		public string Value
		{
			get
			{
				string returnValue = null;
				returnValue = m_Value;
				return returnValue;
			}
			set
			{
				m_Value = value;
			}
		}
		private string m_ProgId;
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

        private string m_Action;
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

        private bool m_Default;
        public bool Default
        {
            get
            {
                bool returnValue = false;
                returnValue = m_Default;
                return returnValue;
            }
            set
            {
                m_Default = value;
            }
        }
		
	}
}
