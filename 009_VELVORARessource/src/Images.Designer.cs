namespace VELVORA.Ressource {
    /// <summary>
    ///   The pictures that are no icons (the splash screen's logo), read from Images.resx.
    /// </summary>
    public class Images {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Images() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("VELVORA.Ressource.Images", typeof(Images).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap Trimble {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("Trimble")));
            }
        }
    }
}
