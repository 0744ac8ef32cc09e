using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

/// <summary>
/// Reads and writes lists of records as XML: one element per record, named like the record class,
/// anywhere under the root. Public properties map to attributes (or child elements) named by their
/// [XmlAttribute] name, else by the property name. The trailing flags of Read and Write are
/// passed the same way by every caller and have no effect.
/// </summary>
public static class XmlParser {

	/// <summary>
	/// fromFile false loads a Resources text asset; true reads a file path, giving an empty list when
	/// the file does not exist. Properties absent from a record, or empty for a non-string property,
	/// keep the class default.
	/// </summary>
	public static List<T> Read<T>(string path, bool fromFile, bool unusedFlag1, bool unusedFlag2) where T : new()
	{
		List<T> list = new List<T>();
		XDocument doc;
		if (fromFile) {
			if (!System.IO.File.Exists(path)) {
				return list;
			}
			doc = XDocument.Load(path);
		} else {
			TextAsset asset = Resources.Load(path) as TextAsset;
			if (asset == null) {
				Debug.LogError("XmlParser: no resource " + path);
				return list;
			}
			doc = XDocument.Parse(asset.text.TrimStart('\uFEFF'));
		}

		foreach (XElement e in doc.Root.Descendants(typeof(T).Name)) {
			T record = new T();
			foreach (PropertyInfo p in typeof(T).GetProperties()) {
				string key = xmlName(p);
				XAttribute a = e.Attribute(key);
				XElement c = e.Element(key);
				string text = a != null ? a.Value : (c != null ? c.Value : null);
				if (text == null || (text.Length == 0 && p.PropertyType != typeof(string))) {
					continue;
				}
				p.SetValue(record, System.Convert.ChangeType(text, p.PropertyType, CultureInfo.InvariantCulture));
			}
			list.Add(record);
		}
		return list;
	}

	/// <summary>
	/// Writes &lt;Root&gt; holding one element per record with its properties as attributes.
	/// overwrite false appends the records to those already in the file.
	/// </summary>
	public static void Write<T>(List<T> list, string path, bool overwrite, bool unusedFlag1, bool unusedFlag2, bool unusedFlag3)
	{
		XDocument doc;
		if (!overwrite && System.IO.File.Exists(path)) {
			doc = XDocument.Load(path);
		} else {
			doc = new XDocument(new XElement("Root"));
		}

		foreach (T record in list) {
			XElement e = new XElement(typeof(T).Name);
			foreach (PropertyInfo p in typeof(T).GetProperties()) {
				e.SetAttributeValue(xmlName(p), System.Convert.ToString(p.GetValue(record), CultureInfo.InvariantCulture));
			}
			doc.Root.Add(e);
		}
		doc.Save(path);
	}

	static string xmlName(PropertyInfo p)
	{
		XmlAttributeAttribute attr = (XmlAttributeAttribute)System.Attribute.GetCustomAttribute(p, typeof(XmlAttributeAttribute));
		return attr != null && !string.IsNullOrEmpty(attr.AttributeName) ? attr.AttributeName : p.Name;
	}
}
