namespace SetupLog.Properties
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
                    resourceMan = new global::System.Resources.ResourceManager("SetupLog.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string IMGSave
        {
            get { return ResourceManager.GetString("IMGSave", resourceCulture); }
        }

        internal static string IMGSave_Activate
        {
            get { return ResourceManager.GetString("IMGSave_Activate", resourceCulture); }
        }

        internal static string IMGSave_Over
        {
            get { return ResourceManager.GetString("IMGSave_Over", resourceCulture); }
        }

        internal static System.Drawing.Bitmap save
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save", resourceCulture); }
        }

        internal static System.Drawing.Bitmap save_activate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_activate", resourceCulture); }
        }

        internal static System.Drawing.Bitmap save_over
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("save_over", resourceCulture); }
        }
    }
}
