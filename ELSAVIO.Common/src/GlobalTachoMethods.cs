/*
 * Decides whether tachometer inputs may be used from a map of feature flags: any enabled SinRed,
 * ShockCapture or SRS feature forbids them.
 */
using System;
using System.Collections.Generic;
using ELSAVIO.Common.Logging;
using System.Linq;

namespace ELSAVIO.Common
{

    public class GlobalTachoMethods
    {
        public enum FeatureTypes
        {
            SinRed,
            ShockCapture,
            SRS,
            SteppedSine
        }

        public static bool CheckIfTachosAllowed(Dictionary<FeatureTypes, bool> features)
        {
            bool isAllowed = true;
            try
            {
                // A missing key counts as disabled, so an empty dictionary yields true;
                // SteppedSine is not checked.
                bool hasSinRed = features.Keys.Contains(FeatureTypes.SinRed) && features[FeatureTypes.SinRed];
                bool hasShock = features.Keys.Contains(FeatureTypes.ShockCapture) && features[FeatureTypes.ShockCapture];
                bool hasSRS = features.Keys.Contains(FeatureTypes.SRS) && features[FeatureTypes.SRS];

                if (hasSinRed || hasShock || hasSRS)
                {
                    isAllowed = false;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 0x22, "CheckIfTachosAllowed");
                // A null dictionary throws on its Keys and ends here, so it is reported as not
                // allowed.
                isAllowed = false;
            }
            return isAllowed;
        }
    }

}
