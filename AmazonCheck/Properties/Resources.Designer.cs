using System.Resources;
using System.Reflection;
using System.Globalization;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Diagnostics;


namespace AmazonCheck.Properties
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
                    ResourceManager temp = new ResourceManager("AmazonCheck.Properties.Resources", typeof(Resources).Assembly);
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
        internal static Bitmap Book_angleHS
        {
            get
            {
                object obj = ResourceManager.GetObject("Book_angleHS", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap Cancel
        {
            get
            {
                object obj = ResourceManager.GetObject("Cancel", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap Cartb
        {
            get
            {
                object obj = ResourceManager.GetObject("Cartb", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap Control_PictureBox
        {
            get
            {
                object obj = ResourceManager.GetObject("Control_PictureBox", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap Control_PictureBoxShadow
        {
            get
            {
                object obj = ResourceManager.GetObject("Control_PictureBoxShadow", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap delete
        {
            get
            {
                object obj = ResourceManager.GetObject("delete", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap Edit
        {
            get
            {
                object obj = ResourceManager.GetObject("Edit", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap favicon
        {
            get
            {
                object obj = ResourceManager.GetObject("favicon", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap Folder
        {
            get
            {
                object obj = ResourceManager.GetObject("Folder", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap html
        {
            get
            {
                object obj = ResourceManager.GetObject("html", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap InternetTime
        {
            get
            {
                object obj = ResourceManager.GetObject("InternetTime", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap kesigomu
        {
            get
            {
                object obj = ResourceManager.GetObject("kesigomu", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap ListView
        {
            get
            {
                object obj = ResourceManager.GetObject("ListView", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap newFolder
        {
            get
            {
                object obj = ResourceManager.GetObject("newFolder", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap panel1
        {
            get
            {
                object obj = ResourceManager.GetObject("panel1", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap panel2
        {
            get
            {
                object obj = ResourceManager.GetObject("panel2", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap panelHorizontal
        {
            get
            {
                object obj = ResourceManager.GetObject("panelHorizontal", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap panelPosition
        {
            get
            {
                object obj = ResourceManager.GetObject("panelPosition", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap panelVertical
        {
            get
            {
                object obj = ResourceManager.GetObject("panelVertical", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap searchweb
        {
            get
            {
                object obj = ResourceManager.GetObject("searchweb", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap status_anim
        {
            get
            {
                object obj = ResourceManager.GetObject("status_anim", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap status_stop
        {
            get
            {
                object obj = ResourceManager.GetObject("status_stop", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap ThumbnailList
        {
            get
            {
                object obj = ResourceManager.GetObject("ThumbnailList", resourceCulture);
                return ((Bitmap)(obj));
            }
        }

        internal static Bitmap VSProject_database
        {
            get
            {
                object obj = ResourceManager.GetObject("VSProject_database", resourceCulture);
                return ((Bitmap)(obj));
            }
        }
    }
}
