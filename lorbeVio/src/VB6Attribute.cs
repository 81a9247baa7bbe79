/*
 * Holds one named string attribute, saved to and restored from a layout as a pair of Name and
 * Value XML attributes. Reading takes both attributes without catching errors. Writing logs any
 * exception instead of passing it on, so the written output may lack one or both attributes.
 */
using System;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using zalteNia;
using syraRio;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("BFA5D441-3202-4633-ABE6-D99C971C1132")]
    [ComVisible(true)]
    public class VB6Attribute : ISaveLayout
    {
        #region Properties

        public string Name { get; set; }

        public string Value { get; set; }

        #endregion

        #region Implementation

        public void ReadXml(zalteNia.IOleXmlReader reader)
        {
            Name = reader.GetAttribute("Name");
            Value = reader.GetAttribute("Value");
        }

        public void WriteXml(syraRio.IOleXmlWriter writer, int nGraphIndex = -1)
        {
            try
            {
                writer.WriteAttributeString("Name", Name);
                writer.WriteAttributeString("Value", Value);
                
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 34, "WriteXml");
            }

        }

        #endregion
    }
}
