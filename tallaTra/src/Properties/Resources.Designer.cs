namespace tallaTra.Properties {
    /// <summary>
    ///   Resource class of the images in Properties/Resources.resx (the battery indicator's
    ///   plugged-in picture), looked up by name through ResourceManager.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("tallaTra.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
