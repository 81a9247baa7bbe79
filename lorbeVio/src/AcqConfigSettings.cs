using System;
using ELSAVIO.Common;

namespace lorbeVio
{
    /// <summary>
    /// The acquisition configuration's choice of advanced setup features (setup tabs such as
    /// Metadata, Inputs, Tachos), kept in the config settings as AdvancedFeature&lt;name&gt; entries.
    /// </summary>
    public static class AcqConfigSettings
    {
        /// <summary>
        /// A feature that has no entry counts as selected.
        /// </summary>
        public static bool IsAdvancedFeatureSelected(string feature)
        {
            string value = XMLUse.Current.ReadValueFromConfigSettings("AdvancedFeature" + feature, bool.TrueString);
            return !bool.TryParse(value, out bool selected) || selected;
        }
    }
}
