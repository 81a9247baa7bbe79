/*
 * Wraps an XmlReader for COM callers and passes attribute, node type, start and end element,
 * emptiness and name calls straight through to it. The wrapped reader is disposed when the wrapper
 * is disposed or finalized.
 */
#region ************************************************************
#region COleXmlReader Class
using System;

using System.Runtime.InteropServices;

using System.Xml;

namespace syraRio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("58B3C5CB-0A0C-4F3C-A0CD-2569007CD93D")]
    [ComVisible(true)]
    public class COleXmlReader : zalteNia.IOleXmlReader, IDisposable
    {
        #region ************************************************************
        private XmlReader _Reader;

        /// <summary>
        /// Takes ownership: disposing this wrapper also disposes the reader passed in.
        /// </summary>
        public COleXmlReader(XmlReader Reader)
        {
            _Reader = Reader;
        }
        /// <summary>
        /// The finalizer calls Dispose(true), so the reader is disposed even without an explicit
        /// Dispose.
        /// </summary>
        ~COleXmlReader()
        {
            Dispose(true);
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// After disposal _Reader is null, so any later member call throws a
        /// NullReferenceException.
        /// </summary>
        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                if (_Reader != null) _Reader.Dispose();
                _Reader = null;
            }
        }
        public string GetAttribute(string name)
        {
            return _Reader.GetAttribute(name);
        }
        public XmlNodeType NodeType
        {
            get { return _Reader.NodeType; }
        }
        public void ReadStartElement()
        {
            _Reader.ReadStartElement();
        }
        /// <summary>
        /// XmlReader throws an XmlException when the current element is not named name.
        /// </summary>
        public void ReadStartElement(string name)
        {
            _Reader.ReadStartElement(name);
        }
        public void ReadEndElement()
        {
            _Reader.ReadEndElement();
        }
        public bool IsEmptyElement { get { return _Reader.IsEmptyElement; } }
        public string Name { get { return _Reader.Name; } }
        #endregion ************************************************************
    }
}
#endregion COleXmlReader Class
#endregion ************************************************************
