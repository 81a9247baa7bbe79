using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;

namespace CALDAZA.SOLROTOR.DragAndDropXCOM
{
    public class DragAndDropXDOM
    {
        #region attributes
        private readonly XElement XElement_;
        private readonly DragDropEffects DragDropEffect_;
        #endregion attributes

        #region constructors
        public DragAndDropXDOM(string aString, DragDropEffects dragDropEffect)
        {
            // A payload that fails to parse is logged and the exception is rethrown, so no instance
            // is created without an element.
            try
            {
                XElement_ = XElement.Parse(aString);
                DragDropEffect_ = dragDropEffect;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                Logger.Text("String causing the issue:", false);
                Logger.Text(aString, false);
                throw;
            }
        }

        private DragAndDropXDOM()
        {
        }
        #endregion constructors

        #region methods
        /// <summary>
        /// Each Element under each Collection gives one entry, keyed by its Filename text, whose
        /// value groups the Item Id texts by their Type text. For example, items (A,1), (A,2) and
        /// (B,3) give A→1,2 and B→3. A repeated filename makes ToDictionary throw.
        /// </summary>
        public Dictionary<string, ILookup<string, string>> ToDo()
        {
            // Only the Collection and Element names are qualified with the root's default
            // namespace; Filename, Item, Type and Id are matched without a namespace.
            var ns = XElement_.GetDefaultNamespace();

            return XElement_
                .Elements(ns + TagXDOM.Collection.ToString())
                .SelectMany(collection => collection.Elements(ns + TagXDOM.Element.ToString()), (collection, element) => new
                {
                    filename = element.Element(TagXDOM.Filename.ToString()).Value,
                    items = element.Elements(TagXDOM.Item.ToString()).Select(item => new
                    {
                        type = item.Element(TagXDOM.Type.ToString()).Value,
                        id = item.Element(TagXDOM.Id.ToString()).Value
                    })
                    .ToLookup(y => y.type, y => y.id)
                })
                .ToDictionary(x => x.filename, x => x.items);
        }

        /// <summary>
        /// Returns null when the enum value is undefined, when the root has no attributes, or when
        /// no attribute is named after the enum member.
        /// </summary>
        internal string AttributeValue(ELSAVIO.ProjectBrowser.Enums.Attribute anAttribute)
        {
            var attribute = default(XAttribute);

            if (Enum.IsDefined(typeof(ELSAVIO.ProjectBrowser.Enums.Attribute), anAttribute) && XElement_.HasAttributes)
            {
                attribute = XElement_.Attribute(anAttribute.ToString());
            }

            return attribute != null ? attribute.Value : null;
        }

        public string SharedMemoryName()
        {
            return AttributeValue(ELSAVIO.ProjectBrowser.Enums.Attribute.SharedMemoryName);
        }

        /// <summary>
        /// Distinct keeps the order in which values are first seen, so Type gives the first Item
        /// type in document order, or null if there is none.
        /// </summary>
        public IList<string> Types()
        {
            return XElement_
                .Elements(TagXDOM.Collection.ToString())
                .Elements(TagXDOM.Element.ToString())
                .Elements(TagXDOM.Item.ToString())
                .Elements(TagXDOM.Type.ToString())
                .Select(x => x.Value)
                .Distinct()
                .ToList();
        }

        public string Type()
        {
            return Types().FirstOrDefault();
        }
        #endregion methods
    }
}
