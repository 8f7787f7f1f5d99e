namespace VALBETRO.XBRL
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Threading;

    public static class UiMessages
    {
        static bool tried = false;

        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (!tried && object.ReferenceEquals(resourceMan, null))
                {
                    Type t = Type.GetType("FD.Data.Trees.MappingTree");

                    System.Reflection.Assembly a = null;
                    if (t == null)
                    {
                        Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
                        a = assemblies.FirstOrDefault(x => string.Equals(x.GetName().Name, "data") && string.Equals(x.ManifestModule.Name, "data.dll"));
                    }
                    else
                    {
                        a = t.Assembly;
                    }
                      

                    resourceMan = a == null ? null : new global::System.Resources.ResourceManager("FD.Data.Resx.PropGridStrings", a);
                    resourceCulture = Thread.CurrentThread.CurrentUICulture;
                    tried = true;
                }
                return resourceMan;
            }
        }

        public static string Localize(string p_id)
        {
            ResourceManager mgr = UiMessages.ResourceManager;
            if (mgr == null) return p_id;
            String v_str = mgr.GetString(p_id, resourceCulture);
            if (v_str == null) return p_id;
            return v_str;
        }

        /// <summary>
        ///   Looks up a localized string similar to Could not find the specified url: &apos;{0}&apos;(local file name is &apos;{1}&apos;).
        /// </summary>
        public static string UI_Msg_Download_Fail
        {
            get
            {
                return Localize("UI_Msg_Download_Fail");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid DateTime format: .
        /// </summary>
        public static string UI_Msg_InValid_DateTimeFormat
        {
            get
            {
                return Localize("UI_Msg_InValid_DateTimeFormat");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid XML element&apos;{0}&apos; for {1}.
        /// </summary>
        public static string UI_Msg_InValid_XmlElement
        {
            get
            {
                return Localize("UI_Msg_InValid_XmlElement");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to compress files to zip package &apos;{0}&apos;.
        /// </summary>
        public static string UI_Msg_FAIL_GENERATE_ZIP_FILE
        {
            get
            {
                return Localize("UI_Msg_FAIL_GENERATE_ZIP_FILE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to file &apos;{0}&apos; doesn&apos;t exist.
        /// </summary>
        public static string UI_Msg_FILE_DOES_NOT_EXIST
        {
            get
            {
                return Localize("UI_Msg_FILE_DOES_NOT_EXIST");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Invalid XBRL Package format: &apos;{0}&apos;.
        /// </summary>
        public static string UI_Msg_INVALID_XBRL_PACK_FORMAT
        {
            get
            {
                return Localize("UI_Msg_INVALID_XBRL_PACK_FORMAT");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Can&apos;t add not existed file &apos;{0}&apos;(absolute URI is &apos;{1}&apos;) to cache.
        /// </summary>
        public static string UI_Msg_CAN_NOT_ADD_EXISTED_FILE
        {
            get
            {
                return Localize("UI_Msg_CAN_NOT_ADD_EXISTED_FILE");
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Failed to create node for Xbrl Item. {0}.
        /// </summary>
        public static string UI_Msg_FAIL_CREATE_XBRL_ITEM_ND
        {
            get
            {
                return Localize("UI_Msg_FAIL_CREATE_XBRL_ITEM_ND");
            }
        }
    }
}
