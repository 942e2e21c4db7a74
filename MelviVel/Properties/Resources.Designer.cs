namespace MelviVel.Properties
{
    /// <summary>
    ///   The strongly typed accessors of Resources.resx beside this file.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("MelviVel.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static System.Drawing.Bitmap record
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("record", resourceCulture); }
        }

        internal static System.Drawing.Bitmap norecord
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("norecord", resourceCulture); }
        }
    }
}
