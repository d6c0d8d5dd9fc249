// JalleNix.Properties.Resources: strongly typed access to Properties/Resources.resx (the art there
// is blank placeholders; no resource file came with the sources).
namespace JalleNix.Properties
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {

        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("JalleNix.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap DialogBanner
        {
            get
            {
                return ((Bitmap) (ResourceManager.GetObject("DialogBanner", resourceCulture)));
            }
        }

        internal static Bitmap DialogFooter
        {
            get
            {
                return ((Bitmap) (ResourceManager.GetObject("DialogFooter", resourceCulture)));
            }
        }

        internal static Bitmap DratavexLogo
        {
            get
            {
                return ((Bitmap) (ResourceManager.GetObject("DratavexLogo", resourceCulture)));
            }
        }

        internal static Bitmap LoginScreen
        {
            get
            {
                return ((Bitmap) (ResourceManager.GetObject("LoginScreen", resourceCulture)));
            }
        }

        internal static Bitmap splashscreen
        {
            get
            {
                return ((Bitmap) (ResourceManager.GetObject("splashscreen", resourceCulture)));
            }
        }

        internal static string productName
        {
            get
            {
                return ResourceManager.GetString("productName", resourceCulture);
            }
        }
    }
}
