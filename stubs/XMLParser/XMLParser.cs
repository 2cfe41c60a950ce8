// Stands in for XMLParser / XMLNode, the UnityScript XML parser: each element a Hashtable, children under their tag as an Array, attributes under "@name".
using System.Collections;
using System.Xml;
using UnityScript.Lang;

public class XMLNode : Hashtable
{
}

public class XMLParser
{
	public XMLNode Parse(string content)
	{
		XmlDocument document = new XmlDocument();
		document.LoadXml(content);
		return Node(document);
	}

	static XMLNode Node(XmlNode xml)
	{
		XMLNode node = new XMLNode();
		if (xml.Attributes != null)
			foreach (XmlAttribute attribute in xml.Attributes)
				node["@" + attribute.Name] = attribute.Value;
		foreach (XmlNode child in xml.ChildNodes) {
			if (!(child is XmlElement))
				continue;
			if (!(node[child.Name] is Array))
				node[child.Name] = new Array();
			((Array)node[child.Name]).Add(Node(child));
		}
		return node;
	}
}
