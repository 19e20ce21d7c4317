namespace VELVORA.Ressource {
    /// <summary>
    ///   Small pictures of the dialogs (the info mark of the delete dialogs), read from Resources.resx.
    /// </summary>
    public class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal Resources() {
        }

        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("VELVORA.Ressource.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static global::System.Drawing.Bitmap information_11x11 {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("information_11x11")));
            }
        }
    }
}
