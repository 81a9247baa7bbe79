/*
 * Description attribute whose text is copied at construction from the Description of a named
 * property on another type. The placeholder text remains when the type has no property of that
 * name or its description is empty.
 */
using System.ComponentModel;

namespace tallaTra.AdvancedDataGridView
{
    //DescriptionValue is not static
    public class ReferencedDescriptionAttribute : DescriptionAttribute
    {
        public ReferencedDescriptionAttribute(System.Type referencedType, string propertyName)
        {
            string description = "Referenced description not available";

            // TypeDescriptor reads the type's properties, so the description can be reused without
            // repeating the text.
            PropertyDescriptorCollection properties =
                TypeDescriptor.GetProperties(referencedType);
            if (properties != null)
            {
                PropertyDescriptor property = properties[propertyName];
                if (property != null)
                {
                    DescriptionAttribute attribute =
                        (property.Attributes[
                        typeof(DescriptionAttribute)])
                        as DescriptionAttribute;
                    if (!string.IsNullOrEmpty(attribute.Description))
                    {
                        description = attribute.Description;
                    }
                }
            }

            // Sets the protected DescriptionValue, which is what the base Description property
            // returns.
            this.DescriptionValue = description;
        }
    }
}
