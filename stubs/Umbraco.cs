// Stand-in for Umbraco, the CMS that hosts part 002 and cannot run here: only the members that
// AddEditTab calls, reading nodes, their properties and prevalues from stubs/umbraco.config.
// stubs/Macro.aspx does the host's part.
using System;
using System.Collections.Generic;
using System.Xml;

namespace umbraco
{
    public class library
    {
        internal static XmlDocument Content()
        {
            XmlDocument content = new XmlDocument();
            content.Load(AppDomain.CurrentDomain.BaseDirectory + "stubs/umbraco.config");
            return content;
        }

        public static string GetPreValueAsString(int Id)
        {
            return Content().SelectSingleNode("//prevalue[@id='" + Id + "']").InnerText;
        }
    }
}

namespace umbraco.NodeFactory
{
    public class Node
    {
        public int Id;
        public string Name;
        public List<Node> Children = new List<Node>();

        public Node(int NodeId) : this((XmlElement)library.Content().SelectSingleNode("//node[@id='" + NodeId + "']"))
        {
        }

        private Node(XmlElement node)
        {
            Id = int.Parse(node.GetAttribute("id"));
            Name = node.GetAttribute("name");
            foreach (XmlElement child in node.SelectNodes("node"))
            {
                Children.Add(new Node(child));
            }
        }
    }
}

namespace umbraco.cms.businesslogic.property
{
    public class Property
    {
        public object Value;
    }
}

namespace umbraco.cms.businesslogic.web
{
    public class Document
    {
        private XmlNode node;

        public Document(int id)
        {
            // The node comes from the published XML file, unlike Umbraco's Document, which loads
            // it from the database with any unpublished changes.
            node = library.Content().SelectSingleNode("//node[@id='" + id + "']");
        }

        public property.Property getProperty(string alias)
        {
            XmlNode value = node.SelectSingleNode(alias);
            return value == null ? null : new property.Property { Value = value.InnerText };
        }
    }
}

namespace umbraco.editorControls.userControlGrapper
{
    public interface IUsercontrolDataEditor
    {
        object value { get; set; }
    }
}
