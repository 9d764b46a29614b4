namespace UChecklist.Properties {
    /// <summary>
    /// The images of Resources.resx.
    /// </summary>
    internal class Resources {
        static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager {
            get {
                if ( resourceMan == null )
                    resourceMan = new System.Resources.ResourceManager("UChecklist.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap BMP_LOGO {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("BMP_LOGO"); }
        }
    }
}
