/*
 * Keeps one shared instance, created when the class is first used, that looks up an image by name
 * in the project resources and casts it to Image.
 */
using System.Collections.Generic;
using System.Drawing;

namespace tallaTra.BatteryIndicator
{

    public sealed class BatteryResourcesManager
    {
        private static readonly BatteryResourcesManager _instance = new BatteryResourcesManager();

        private static Dictionary<string, Image> resources =
                                      new Dictionary<string, Image>();

        public static BatteryResourcesManager Instance
        {
            get { return _instance; }
        }

        public Image getPicture(string imageName)
        {
            // An unknown name makes GetObject return null, which the cast passes through as null.
            return (Image)Properties.Resources.ResourceManager.GetObject
              (imageName);
        }

    }
        
}
