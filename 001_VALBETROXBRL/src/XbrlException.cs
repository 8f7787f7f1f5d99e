/*
 * Defines the library's exception type and static helpers that build its messages, several of them
 * from localized UiMessages templates. When no resource is available, Localize returns the key
 * itself. The message then is just the key name, with no argument values inserted.
 */
using System;
using System.Resources;

namespace VALBETRO.XBRL
{
    public class XbrlException : Exception
    {
        public XbrlException(string p_strMsg, Exception p_innerException)
            : base(p_strMsg, p_innerException)
        {
        }
        public XbrlException(string p_strMsg)
            : base(p_strMsg)
        {
        }

        public static XbrlException InvalidDateTimeFormat(string p_str)
        {
            // The input is appended straight after the template text, e.g. "abc" lands right after
            // the template's last character.
            return new XbrlException(UiMessages.UI_Msg_InValid_DateTimeFormat + p_str);
        }

        /// <summary>
        /// Returns the exception for the caller to throw. The XML name fills {0} and the type's
        /// short name fills {1}.
        /// </summary>
        public static Exception InvalidXmlElement(System.Type p_xbrlObjectType, string p_xmlName)
        {
            return new XbrlException(string.Format(UiMessages.UI_Msg_InValid_XmlElement, p_xmlName, p_xbrlObjectType.Name));
        }

        public static Exception FailedToZip(string p_strPackageFileName)
        {
            // Throws from inside the helper, so a call written as throw
            // XbrlException.FailedToZip(...) raises this exception here and the declared return is
            // never reached. The same holds for every helper below.
            throw new XbrlException(string.Format(UiMessages.UI_Msg_FAIL_GENERATE_ZIP_FILE, p_strPackageFileName));
        }

        internal static Exception FileNotExist(string source)
        {
            throw new XbrlException(string.Format(UiMessages.UI_Msg_FILE_DOES_NOT_EXIST, source));
        }

        public static Exception InvalidXbrlPackageFormat(string p_strPackagePath)
        {
            throw new XbrlException(string.Format(UiMessages.UI_Msg_INVALID_XBRL_PACK_FORMAT, p_strPackagePath));
        }

        internal static Exception FoundLoopInTree()
        {
            throw new XbrlException(@"Found loop in tree");
        }

        public static Exception CannotSetUriObjectWithNull(System.Uri p_uri)
        {
            throw new XbrlException(string.Format(@"Cannot set URI with null object in repository, uri is '{0}'", p_uri));
        }

        public static Exception FileNameToParseDoesnotExist(System.Uri p_uri, string fileName)
        {
            // The URI fills {0} and the local file name fills {1}.
            throw new XbrlException(string.Format(UiMessages.UI_Msg_Download_Fail, p_uri, fileName));
        }

        public static Exception CannotAddNotExistedFileToCache(string p_absUri, string p_fileName)
        {
            // The argument order differs from the parameter order: the file name fills {0} and the
            // URI fills {1}.
            throw new XbrlException(string.Format(UiMessages.UI_Msg_CAN_NOT_ADD_EXISTED_FILE, p_fileName, p_absUri));
        }

        internal static Exception InvalidContainerType(object p_container, Type type)
        {
            // A null container prints as an empty name, since string.Format renders null arguments
            // as empty.
            throw new XbrlException(string.Format(@"Invalid container type '{0}', '{1}' expected",(p_container==null)?null: p_container.GetType(), type));
        }

        internal static Exception InvalidContainerType(object p_container, Type type, Type type_2)
        {
            throw new XbrlException(string.Format(@"Invalid container type '{0}', '{1}' or '{2}' expected",
                (p_container == null) ? null : p_container.GetType(), type, type_2));
        }

        internal static Exception LabelSourceMustBeSchemaElement(IUri fromUri)
        {
            throw new XbrlException(string.Format(@"Source of label must be XBRL Schema element, '{0}' is not allowed", (fromUri==null)?null: fromUri.GetType()));
        }

        internal static Exception LabelTargetMustBeLabelResource(IUri toResource)
        {
            throw new XbrlException(string.Format(@"Target of label must be LabelResourceType, '{0}' is not allowed", (toResource == null) ? null : toResource.GetType()));
        }

        /// <summary>
        /// The arc appears in the message through its ToString.
        /// </summary>
        internal static Exception NotFoundToResources(LabelArcType arc)
        {
            throw new XbrlException(string.Format(@"To resource doesn't found for arc {0}", arc));
        }

        public static Exception UnitIdIsEmpty()
        {
            throw new XbrlException(@"Unit element in XBRL instance must has ID");
        }

        public static Exception ContextIdIsEmpty()
        {
            throw new XbrlException(@"Context element in XBRL instance must has ID");
        }

        public static Exception CannotCreateXbrlItemNode(string msg)
        {
            // Uses a fixed English template rather than the localized
            // UI_Msg_FAIL_CREATE_XBRL_ITEM_ND.
            throw new XbrlException(string.Format("Failed to create node for Xbrl Item. {0}", msg));
        }

        internal static Exception ItemTypeNotFoundInSchema(System.Xml.XmlQualifiedName itmTypeName, XbrlSchema xbrlSchema)
        {
            throw new XbrlException(string.Format("Item type '{0}' not found in '{1}'", itmTypeName, xbrlSchema));
        }

        internal static Exception MustProvideTaxonomyManager()
        {
            throw new XbrlException("Parameter Taxonomy manager can't be null");
        }
    }
}
