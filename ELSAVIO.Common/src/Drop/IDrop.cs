/*
 * Holds a drag-and-drop payload as a list of CDropElement, each a file name with its own list of
 * CDropItem entries (id, name and type), and converts that list to and from XML. ToXML writes a
 * Drag/Collection/Element/Item structure, and FromXML reads the same structure and adds what it
 * finds to Elements. Both methods log any exception, and they report failure as an empty string or
 * false.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace ELSAVIO.Common.Drop
{
	public class CDrop
	{
		#region Private Fields

		private List<CDropElement> dropElements = new List<CDropElement>();

		#region Exported

		/// <summary>
		/// Returns the live list, so callers can add or remove elements directly, and FromXML fills
		/// this same list.
		/// </summary>
		public List<CDropElement> Elements
		{
			get
			{
				return dropElements;
			}
		}

		#endregion Exported

		#endregion Private Fields

		#region Public Methods
		/// <summary>
		/// Writes one Element per entry, with its Filename and one Item per CDropItem holding Name,
		/// Type and Id. Because the writer sits on a StringWriter, the XML declaration names
		/// utf-16, which FromXML rewrites before parsing.
		/// </summary>
		public string ToXML()
		{
			try
			{
				using (var stringwriter = new System.IO.StringWriter())
				using (var xmlwriter = new XmlTextWriter(stringwriter))
				{
					xmlwriter.WriteStartDocument();
					// open the element
					xmlwriter.WriteStartElement("Drag");
					xmlwriter.WriteStartElement("Collection");
					foreach (var element in dropElements)
					{
						xmlwriter.WriteStartElement("Element");
						xmlwriter.WriteElementString("Filename", element.Filename);

						foreach (var dropitem in element.Items)
						{
							xmlwriter.WriteStartElement("Item");
							xmlwriter.WriteElementString("Name", dropitem.Name);
							xmlwriter.WriteElementString("Type", dropitem.Type);

							xmlwriter.WriteElementString("Id", dropitem.Id);
							xmlwriter.WriteEndElement();
						}
						xmlwriter.WriteEndElement();
					}
					// Close the element.
					xmlwriter.WriteEndElement();
					xmlwriter.WriteEndElement();
					xmlwriter.WriteEndDocument();
					return stringwriter.ToString();
				} // close text writer
			}
			catch (System.Exception ex)
			{
				Logger.Error(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// Appends to Elements without clearing it first, so reading the same XML twice doubles the
		/// entries. Empty or whitespace input returns false and logs nothing.
		/// </summary>
		public bool FromXML(string xml)
		{
			try
			{
				if (string.IsNullOrWhiteSpace(xml))
				{
					return false;
				}
				// The StreamWriter below writes the text as UTF-8, so a utf-16 declaration, as
				// ToXML produces, would not match the bytes. Both spellings are replaced.
				string xmlReplaced = xml.Replace("utf-16", "utf-8");
				xmlReplaced = xmlReplaced.Replace("UTF-16", "UTF-8");
				xmlReplaced = CNetPreamble.RemoveIfAny(xmlReplaced);

				MemoryStream xmlStream = new MemoryStream();
				using (StreamWriter xmlStreamW = new StreamWriter(xmlStream))
				{
					xmlStreamW.Write(xmlReplaced);
					xmlStreamW.Flush();
					// Rewinds the stream so the reader starts from the text that was just written.
					xmlStream.Seek(0, SeekOrigin.Begin);
					using (var reader = XmlReader.Create(xmlStreamW.BaseStream))
					{
						var xmlElements = XDocument.Load((reader)).Descendants("Element").Select(iElements => iElements);
						if (xmlElements == null)
						{
							return false;
						}
						foreach (var elements in xmlElements)
						{
							// Element returns null for a missing child, so a missing Filename,
							// Name, Type or Id throws. The exception is logged and the method
							// returns false, but elements added before it stay in the list. An
							// element with an empty Filename is skipped.
							string filename = elements.Element("Filename").Value;
							if (!String.IsNullOrEmpty(filename))
							{
								CDropElement dropElement = new CDropElement(filename);
								var xmlitems = elements.Descendants("Item").Select(iItem => iItem);
								if (xmlitems != null)
								{
									foreach (var item in xmlitems)
									{
										string name = item.Element("Name").Value;
										string type = item.Element("Type").Value;
										CDropItem dropitem = new CDropItem(item.Element("Id").Value, name, type);
										dropElement.Items.Add(dropitem);
									}
								}

								dropElements.Add(dropElement);
							}
						}
					}
				}
				return true;
			}
			catch (System.Exception ex)
			{
				Logger.Error(ex);
				return false;
			}
		}

		#endregion Public Methods
	}

	/// <summary>
	/// Owns its item list from construction, so Items is never null and callers add to it in place.
	/// </summary>
	public class CDropElement
	{
		#region Private Fields

		private string filename;
		private List<CDropItem> dropItems = new List<CDropItem>();

		#endregion Private Fields

		#region Public Constructors

		public CDropElement(string filename)
		{
			this.filename = filename;
		}

		#endregion Public Constructors

		#region Exported

		public string Filename
		{
			get
			{
				return filename;
			}
		}

		public List<CDropItem> Items
		{
			get
			{
				return dropItems;
			}
		}

		#endregion Exported
	}

	/// <summary>
	/// This class is used to drag and drop OBJECT_TYPE:OBJECT_ID:OBJECT_NAME of internal types and to drop external filenames
	/// </summary>
	public class CDropItem
	{
		#region Private Fields

		private string name;
		private string type;
		private string id;

		#endregion Private Fields

		#region Public Constructors

		public CDropItem(string id, string name, string type)
		{
			this.id = id;
			this.name = name;
			this.type = type;
		}

		#endregion Public Constructors

		#region Exported

		public string Name
		{
			get
			{
				return name;
			}
		}

		public string Type
		{
			get
			{
				return type;
			}
		}

		public string Id
		{
			get
			{
				return id;
			}
		}

		#endregion Exported
	}
}
