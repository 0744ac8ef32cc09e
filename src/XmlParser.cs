using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.Serialization;

/// <summary>
/// Reads and writes lists of records as XML: one element per record, named like the record class,
/// anywhere under the root. Public properties and fields map to attributes (or child elements) named
/// by their [XmlAttribute] name, else by the member name. The trailing flags of Read and Write are
/// passed the same way by every caller and have no effect.
/// </summary>
public static class XmlParser {

	/// <summary>
	/// fromFile false loads a Resources text asset; true reads a file path, giving an empty list when
	/// the file does not exist. Members absent from a record, or empty for a non-string member, keep
	/// the class default.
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
			foreach (MemberInfo m in members(typeof(T))) {
				string key = xmlName(m);
				XAttribute a = e.Attribute(key);
				XElement c = e.Element(key);
				string text = a != null ? a.Value : (c != null ? c.Value : null);
				System.Type type = memberType(m);
				if (text == null || (text.Length == 0 && type != typeof(string))) {
					continue;
				}
				object value = System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
				if (m is PropertyInfo) {
					((PropertyInfo)m).SetValue(record, value);
				} else {
					((FieldInfo)m).SetValue(record, value);
				}
			}
			list.Add(record);
		}
		return list;
	}

	/// <summary>
	/// Writes &lt;Root&gt; holding one element per record with its members as attributes.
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
			foreach (MemberInfo m in members(typeof(T))) {
				object value = m is PropertyInfo ? ((PropertyInfo)m).GetValue(record) : ((FieldInfo)m).GetValue(record);
				if (value != null) {
					e.SetAttributeValue(xmlName(m), System.Convert.ToString(value, CultureInfo.InvariantCulture));
				}
			}
			doc.Root.Add(e);
		}
		doc.Save(path);
	}

	// Public instance fields and read-write properties.
	static List<MemberInfo> members(System.Type type)
	{
		List<MemberInfo> list = new List<MemberInfo>();
		foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
			if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0) {
				list.Add(p);
			}
		}
		list.AddRange(type.GetFields(BindingFlags.Public | BindingFlags.Instance));
		return list;
	}

	static string xmlName(MemberInfo m)
	{
		XmlAttributeAttribute attr = (XmlAttributeAttribute)System.Attribute.GetCustomAttribute(m, typeof(XmlAttributeAttribute));
		return attr != null && !string.IsNullOrEmpty(attr.AttributeName) ? attr.AttributeName : m.Name;
	}

	static System.Type memberType(MemberInfo m)
	{
		return m is PropertyInfo ? ((PropertyInfo)m).PropertyType : ((FieldInfo)m).FieldType;
	}
}
