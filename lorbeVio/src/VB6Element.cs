using System;
using System.Collections.Generic;
using System.Runtime.InteropServices; 
using System.Xml;
using zalteNia; 

namespace lorbeVio
{
    /// <summary>
    /// Defines a Visual Basic 6 VB6Element object
    /// </summary>
    [ComVisible(true), Guid("E54F8B9F-6447-476D-9356-77109BFD5001"),
    ClassInterface(ClassInterfaceType.AutoDual)]
    public class VB6Element : syraRio.ISaveLayout
    {
        /// <summary>
        /// The name of the VB6Element.
        /// </summary>
        public string Name { get; set; }

        List<VB6Attribute> _cAttributes = new List<VB6Attribute>();
        /// <summary>
        /// Gets the Attributes associated with the VB6Element object
        /// </summary>
        [ComVisible(false)]
        public  List<VB6Attribute> Attributes { get{ return _cAttributes; } }

		#region Public Methods
	
		public void ReadXml(IOleXmlReader reader)
		{
		    //obtain attributes
	        this.Name = reader.GetAttribute("Name");
	        // Reads child nodes until the reader sits on an end element. Only empty elements named
	        // "Attribute" become pairs; any other node is skipped.
	        while (reader.NodeType != XmlNodeType.EndElement)
	        {
	            reader.ReadStartElement();
	            if (reader.IsEmptyElement == true)
	            {
	                if (reader.Name == "Attribute")
	                {
	                    VB6Attribute m_vb6Attrib = new VB6Attribute();
	                    m_vb6Attrib.ReadXml(reader);
	                    Attributes.Add(m_vb6Attrib);
	                }
		            }
		        }
	        // Leaves the reader past this group's end tag (and the Attributes end tag before it), on
	        // the next group, where the caller's loop goes on.
	        if (reader.Name == "Attributes")
	            reader.ReadEndElement();
	        reader.ReadEndElement();
            }

        public void WriteXml(syraRio.IOleXmlWriter writer, int nGraphIndex = -1)
		{
			// Any exception is logged and swallowed, so the caller is not told and the writer may
			// be left with a partly written group.
			try
			{
                //write attributes
                writer.WriteAttributeString("Name", Name);
                // Pairs are nested in an "Attributes" wrapper, and each one is written inside its
                // own "Attribute" element.
                writer.WriteStartElement("Attributes");
                foreach (VB6Attribute VB6attribute in Attributes)
                {
                    writer.WriteStartElement("Attribute");
                    VB6attribute.WriteXml(writer);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
			}
			catch(System.Exception e)
			{
				ELSAVIO.Common.Logging.Logger.Error(e, 86,"WriteXml");
			}
		}

		/******************************************************
		*   Method: GetAttribute 
		*   Returns : VB6Attribute object or null
		*   Handles a null value sent for Name;
		*   returns null if not found
		******************************************************/
		public VB6Attribute GetAttribute(string Name)
		{
            VB6Attribute oAttribute = null;
			if(String.IsNullOrEmpty(Name))
				return null;
			for(int i = 0; i < Attributes.Count; i++)
			{
				// The first pair with a matching name wins, using an ordinal, case-sensitive
				// comparison.
				if(((VB6Attribute)Attributes[i]).Name == Name)
				{
                    oAttribute = (VB6Attribute)Attributes[i];
					break;
				}
			}
			return oAttribute;
		}

		#endregion Public Methods
    }

    /// <summary>
    /// Defines a Visual Basic 6 VB6Persistency object
    /// </summary>
    [ComVisible(true), Guid("DA59447D-ECCB-46F8-9C4C-2D0944655ED2"),
    ClassInterface(ClassInterfaceType.AutoDual)]
    public class VB6Persistency : System.MarshalByRefObject, IDisposable, IVB6Persistency, syraRio.ISaveLayout
	{
        List<VB6Element> _cElements = new List<VB6Element>();
        string _Version = string.Empty;
        public VB6Persistency()
        {
        }

		/// <summary>
		/// The finalizer passes false so that only unmanaged cleanup would run during finalization.
		/// </summary>
		~VB6Persistency()
		{
            Dispose(false);
		}
		public void Dispose()
		{
			// SuppressFinalize follows, so the finalizer does not run again after an explicit
			// Dispose.
			Dispose(true);	
			// Take this object off the finalization queue
			// and prevent finalization code from executing twice
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool bDisposing)
		{
			if(bDisposing)
			{
				// Dispose of managed objects
			}
			// Dispose of unmanaged objects
		}

        /// <summary>
        /// Gets/Sets Version of the VB6Persistency
        /// </summary>
        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

		public void ReadXml(IOleXmlReader reader)
		{
		    //obtain attributes
            Version = reader.GetAttribute("Version");
		    while (reader.NodeType != XmlNodeType.EndElement)
		    {
		        reader.ReadStartElement();
                // Only children named "Element" become groups, read one after the other. Groups read
                // here are appended to any already held, because nothing is cleared first.
                while (reader.Name == "Element")
		        {
                    VB6Element m_vb6Element = new VB6Element();
                    m_vb6Element.ReadXml(reader);
                    Elements.Add(m_vb6Element);
                }
		    }
			
		}

        public void WriteXml(syraRio.IOleXmlWriter writer, int nGraphIndex = -1)
		{
			// As with VB6Element, a failure is only logged; output written before it stays in the
			// writer.
			try
			{
                //write attributes
                writer.WriteAttributeString("Version", Version);

                //write children
                writer.WriteStartElement("Elements");

                // Groups are written in insertion order, which is also the order Item indexes.
                foreach(VB6Element VB6element in Elements)
                {
                    writer.WriteStartElement("Element");
                    VB6element.WriteXml(writer);
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
			}
			catch(System.Exception e)
			{
				ELSAVIO.Common.Logging.Logger.Error(e, 195, "WriteXml");
			}
		}

		#region Public Methods

		/******************************************************
		*   Method: ElementStart 
		*   Purpose:    Starts a new VB6Element
		*   Parameters: Element - Element label
		******************************************************/
		public bool ElementStart(string Element)
		{
            VB6Element oElement = null;
			if(String.IsNullOrEmpty(Element))
				return false;
			//add new element to collection
            oElement = new VB6Element();
            oElement.Name = Element;
			// Duplicate group names are accepted. GetElement returns the first match, so a later
			// group with the same name is reachable only through Item.
			_cElements.Add(oElement);
			return true;
		}


		/******************************************************
		*   Method: AttributeAdd 
		*   Purpose:    Creates a new Attribute for the current Element
		*               and adds it to the collection of attributes
		*   Parameters: Name - Attribute Name
		*               Value - Attribute Value
		******************************************************/
		public bool AttributeAdd(string Name, string Value)
		{
            VB6Element oElement = null;
			VB6Attribute oAttribute = null;

			if(String.IsNullOrEmpty(Name))
				return false;
			// An empty or null value is refused as well as an empty name, so an empty string can
			// never be stored and read back.
			if(String.IsNullOrEmpty(Value))
				return false;

			//get element
			if(_cElements.Count <= 0)
				return false;
            // Attributes always go to the most recently started group, so ElementStart must come
            // first; with no group started the call returns false.
            oElement = (VB6Element)_cElements[_cElements.Count - 1];

			if(oElement == null)
				return false;
			
			//add attribute to collection
            oAttribute = new VB6Attribute();
			oAttribute.Name = Name;
			oAttribute.Value = Value;
			// Duplicate names are not checked; a second pair with the same name is kept, but
			// GetAttribute only ever returns the first.
			oElement.Attributes.Add(oAttribute);
			return true;
		}


		/******************************************************
		*   Method: GetElement 
		*   Returns : VB6Element or null
		******************************************************/
		VB6Element GetElement(string Element)
		{
            VB6Element oElement = null;
			if(String.IsNullOrEmpty(Element))
				return null;
			for(int i = 0; i < _cElements.Count; i++)
			{
				// The comparison is ordinal and case-sensitive, so "Main" and "main" are different
				// groups.
				if(((VB6Element)_cElements[i]).Name == Element)
				{
                    oElement = (VB6Element)_cElements[i];
					break;
				}
			}
			return oElement;
		}


		/******************************************************
		*   Method: ReadAttribute 
		*   Purpose:    Searches for the Element in the Collection.
		*               Searches for the attribute in the element
		*               Object, if found, return's attribute's value
		*   Parameters: Element - element name
		*               Name - Attribute Name
		******************************************************/
		public object ReadAttribute(string Element, string Name)
		{
            VB6Element oElement = null;
            VB6Attribute oAttribute = null;
            object oRet = null;

			// Every miss (an empty argument, an unknown group or an unknown name) returns null, so
			// a caller cannot tell these cases apart.
			if(String.IsNullOrEmpty(Element))
				return oRet;
			if(String.IsNullOrEmpty(Name))
				return oRet;

			//get element
            oElement = GetElement(Element);
			if(oElement == null)
				return oRet;

			//get attribute (handles null value)
            oAttribute = oElement.GetAttribute(Name);
			
			if(oAttribute == null)
				return oRet;

			//return value
            oRet = oAttribute.Value;
			return oRet;
		}


		/******************************************************
		*   Method: Clear
		******************************************************/
		public bool Clear()
		{
			// Removes every group together with its pairs. Version is left unchanged, and the
			// method always returns true.
			_cElements.Clear();
			return true;
		}

		/******************************************************
		*   Method: Count 
		*   Cnt based on Number of Elements
		******************************************************/
		public int Count
		{
			get{ return _cElements.Count; }
		}

		/******************************************************
		*   Method: Item
		*   Parameters:  Index - 0 Based Index
		******************************************************/
		public VB6Element Item(int Index)
		{
			// An out-of-range index returns null instead of throwing; with Count 3, Item(3) and
			// Item(-1) are both null.
			if((Index < 0) || (Index >= Count))
				return null;

			return _cElements[Index];
		}

		#endregion
        /// <summary>
        /// Gets the Elements of the VB6Persistency class
        /// </summary>
        [ComVisible(false)]
        public List<VB6Element> Elements { get{ return _cElements; } }
    }
}
