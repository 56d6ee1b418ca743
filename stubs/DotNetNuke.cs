// Stand-in for DotNetNuke, the CMS that hosts part 001 and cannot run here: only the members
// that part 001 calls, written from its callers. stubs/Default.aspx does the host page's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

namespace DotNetNuke.Framework.Providers
{
    public class Provider
    {
        public NameValueCollection Attributes = new NameValueCollection();
    }

    // Reads the dotnetnuke/{type} section of web.config, for which it is also the section handler.
    public class ProviderConfiguration : IConfigurationSectionHandler
    {
        public string DefaultProvider;
        public Hashtable Providers = new Hashtable();

        public static ProviderConfiguration GetProviderConfiguration(string strProvider)
        {
            return (ProviderConfiguration)ConfigurationManager.GetSection("dotnetnuke/" + strProvider);
        }

        public object Create(object parent, object configContext, XmlNode section)
        {
            ProviderConfiguration config = new ProviderConfiguration();
            config.DefaultProvider = section.Attributes["defaultProvider"].Value;
            foreach (XmlNode node in section.SelectNodes("providers/add"))
            {
                Provider provider = new Provider();
                foreach (XmlAttribute attribute in node.Attributes)
                {
                    provider.Attributes.Add(attribute.Name, attribute.Value);
                }
                config.Providers[provider.Attributes["name"]] = provider;
            }
            return config;
        }
    }
}

namespace DotNetNuke.Framework
{
    public class Reflection
    {
        // Creates namespace + "." + the default provider of that type, from the assembly named
        // like the namespace where no assembly is given.
        public static object CreateObject(string ObjectProviderType, string ObjectNamespace, string ObjectAssemblyName)
        {
            string typeName = ObjectNamespace + "." + Providers.ProviderConfiguration.GetProviderConfiguration(ObjectProviderType).DefaultProvider;
            string assemblyName = ObjectAssemblyName == "" ? ObjectNamespace : ObjectAssemblyName;
            return Activator.CreateInstance(Type.GetType(typeName + ", " + assemblyName, true));
        }
    }
}

namespace DotNetNuke.Common.Utilities
{
    public class Config
    {
        public static string GetConnectionString()
        {
            Framework.Providers.ProviderConfiguration config = Framework.Providers.ProviderConfiguration.GetProviderConfiguration("data");
            string name = ((Framework.Providers.Provider)config.Providers[config.DefaultProvider]).Attributes["connectionStringName"];
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[name];
            return settings == null ? "" : settings.ConnectionString;
        }
    }

    public class Null
    {
        public const int NullInteger = -1;

        public static object GetNull(object Field, object DBNull)
        {
            return Field == null || Field.Equals(NullInteger) ? DBNull : Field;
        }
    }

    public class XmlUtils
    {
        public static string XMLEncode(string HTML)
        {
            return System.Security.SecurityElement.Escape(HTML);
        }
    }

    // Fills objects from a reader's columns by property name, and closes the reader.
    public class CBO
    {
        public static List<T> FillCollection<T>(IDataReader dr)
        {
            List<T> objects = new List<T>();
            using (dr)
            {
                while (dr.Read())
                {
                    objects.Add((T)CreateObject(typeof(T), dr));
                }
            }
            return objects;
        }

        public static object FillObject(IDataReader dr, Type objType)
        {
            using (dr)
            {
                return dr.Read() ? CreateObject(objType, dr) : null;
            }
        }

        private static object CreateObject(Type objType, IDataReader dr)
        {
            object obj = Activator.CreateInstance(objType);
            for (int i = 0; i < dr.FieldCount; i++)
            {
                System.Reflection.PropertyInfo property = objType.GetProperty(dr.GetName(i));
                if (property != null && !dr.IsDBNull(i))
                {
                    property.SetValue(obj, Convert.ChangeType(dr.GetValue(i), property.PropertyType), null);
                }
            }
            return obj;
        }
    }
}

namespace DotNetNuke.Common
{
    public class Globals
    {
        public static XmlNode GetContent(string Content, string ContentType)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(Content);
            return xmlDoc.SelectSingleNode(ContentType);
        }

        // The current page, for the same module and user, without the control key.
        public static string NavigateURL()
        {
            // DotNetNuke builds this link from the current tab, often as a friendly URL, while
            // this stub reuses the request path and keeps every query value except ctl.
            NameValueCollection query = HttpUtility.ParseQueryString(HttpContext.Current.Request.Url.Query);
            query.Remove("ctl");
            return HttpContext.Current.Request.Path + "?" + query;
        }
    }
}

namespace DotNetNuke.Services.Exceptions
{
    public class Exceptions
    {
        // Shows the error in the module's place; the end of a Response.Redirect passes.
        public static void ProcessModuleLoadException(Control ctrl, Exception exc)
        {
            if (exc is ThreadAbortException)
            {
                return;
            }
            // Nothing is logged here, unlike DotNetNuke, which also writes the exception to its
            // event log.
            ctrl.Controls.Clear();
            ctrl.Controls.Add(new LiteralControl("<div class=\"NormalRed\">" + HttpUtility.HtmlEncode(exc.Message) + "</div>"));
        }
    }
}

namespace DotNetNuke.Services.Search
{
    public class SearchItemInfo
    {
        public string Content, GUID;
        public int Author;
        public DateTime PubDate;

        /// <summary>
        /// Title, Description, ModuleID and SearchKey are dropped here, unlike DotNetNuke's
        /// SearchItemInfo, which keeps them as properties.
        /// </summary>
        public SearchItemInfo(string Title, string Description, int Author, DateTime PubDate, int ModuleID, string SearchKey, string Content, string Guid)
        {
            this.Author = Author;
            this.PubDate = PubDate;
            this.Content = Content;
            this.GUID = Guid;
        }
    }

    public class SearchItemInfoCollection : List<SearchItemInfo>
    {
    }

    public interface ISearchable
    {
        SearchItemInfoCollection GetSearchItems(Entities.Modules.ModuleInfo ModInfo);
    }
}

namespace DotNetNuke.Entities.Modules
{
    public class ModuleInfo
    {
        public int ModuleID;
        public string ModuleTitle;
    }

    public interface IPortable
    {
        string ExportModule(int ModuleID);
        void ImportModule(int ModuleID, string Content, string Version, int UserID);
    }

    // The host page sets these, as DotNetNuke does for the module it loads.
    public class PortalModuleBase : UserControl
    {
        public int ModuleId;
        public Users.UserInfo UserInfo;
        public Portals.PortalSettings PortalSettings;
    }
}

namespace DotNetNuke.Entities.Users
{
    public class UserInfo
    {
        public int UserID;
        public bool IsSuperUser;
        public string[] Roles;

        public bool IsInRole(string role)
        {
            return Array.IndexOf(Roles, role) >= 0;
        }
    }
}

namespace DotNetNuke.Entities.Portals
{
    public class PortalSettings
    {
        public string AdministratorRoleName;
    }
}

namespace DotNetNuke.UI.UserControls
{
    public class LabelControl : Label
    {
    }
}
