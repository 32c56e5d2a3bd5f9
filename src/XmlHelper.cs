using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Reads a table from Resources: each element under the root is one row, and each attribute
/// fills the field of the same name on a new object of the given object's type.
/// </summary>
public class XmlHelper
{
    private static XmlHelper instance;

    public List<object> alList = new List<object>();

    public static XmlHelper GetInstance()
    {
        if (instance == null)
        {
            instance = new XmlHelper();
        }
        return instance;
    }

    public IEnumerator getContentsByFieldName(object template, string path)
    {
        alList = new List<object>();
        TextAsset asset = Resources.Load(path) as TextAsset;
        if (asset == null)
        {
            Debug.LogError("Table not found: " + path);
            yield break;
        }
        Type type = template.GetType();
        foreach (XElement row in XDocument.Parse(asset.text).Root.Elements())
        {
            object item = Activator.CreateInstance(type);
            foreach (XAttribute attribute in row.Attributes())
            {
                FieldInfo field = type.GetField(attribute.Name.LocalName);
                if (field == null)
                {
                    continue;
                }
                Type fieldType = field.FieldType;
                object value = fieldType.IsEnum
                    ? Enum.Parse(fieldType, attribute.Value)
                    : Convert.ChangeType(attribute.Value, fieldType, CultureInfo.InvariantCulture);
                field.SetValue(item, value);
            }
            alList.Add(item);
        }
    }
}
