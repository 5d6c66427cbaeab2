using System.Resources;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Diagnostics;


namespace PictureViewer.Properties
{
    [GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCodeAttribute()]
    internal class Resources
    {
        static ResourceManager resourceMan;

        static CultureInfo resourceCulture;

        internal Resources()
        {
        }
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if ((object.ReferenceEquals(resourceMan, null)))
                {
                    ResourceManager temp = new ResourceManager("PictureViewer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        internal static Bitmap CopyHS1
        {
            get
            {
                object obj = ResourceManager.GetObject("CopyHS1", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap DataContainer_MoveNextHS
        {
            get
            {
                object obj = ResourceManager.GetObject("DataContainer_MoveNextHS", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap DataContainer_MovePreviousHS
        {
            get
            {
                object obj = ResourceManager.GetObject("DataContainer_MovePreviousHS", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap document
        {
            get
            {
                object obj = ResourceManager.GetObject("document", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap RepeatHS
        {
            get
            {
                object obj = ResourceManager.GetObject("RepeatHS", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap Resource_Bitmap
        {
            get
            {
                object obj = ResourceManager.GetObject("Resource_Bitmap", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap RightArrow2HS
        {
            get
            {
                object obj = ResourceManager.GetObject("RightArrow2HS", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap search
        {
            get
            {
                object obj = ResourceManager.GetObject("search", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}
