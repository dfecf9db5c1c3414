using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The program's one XML serializer, behind AppContext.Serializer and AppLogger.Serializer.
/// </summary>
public sealed class XmlStore
{
    /// <summary>
    /// Saves obj as XML to path, replacing the file. Every caller passes true for the flag; it changes nothing here.
    /// </summary>
    public bool SaveToFile<T>(T obj, string path, bool overwrite)
    {
        try
        {
            if (obj == null)
            {
                return false;
            }
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            using (StreamWriter writer = new StreamWriter(path, false))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
            return true;
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("XmlStore|Save|" + path, ex);
            return false;
        }
    }

    public bool SaveListToFile<T>(List<T> list, string path)
    {
        return SaveToFile(list, path, true);
    }

    /// <summary>
    /// Loads a T from an XML file; false (obj untouched) when the file is missing or unreadable.
    /// </summary>
    public bool LoadFromFile<T>(ref T obj, string path)
    {
        try
        {
            if (!File.Exists(path))
            {
                return false;
            }
            using (StreamReader reader = new StreamReader(path))
            {
                obj = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            return true;
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("XmlStore|Load|" + path, ex);
            return false;
        }
    }

    /// <summary>
    /// A serialized List&lt;T&gt;, given as XML text or as the path of an XML file; empty on failure.
    /// </summary>
    public IEnumerable<T> Deserialize<T>(string xmlOrPath)
    {
        List<T> list = null;
        try
        {
            if (!string.IsNullOrEmpty(xmlOrPath) && !xmlOrPath.TrimStart().StartsWith("<"))
            {
                LoadFromFile(ref list, xmlOrPath);
            }
            else if (!string.IsNullOrEmpty(xmlOrPath))
            {
                using (StringReader reader = new StringReader(xmlOrPath))
                {
                    list = (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(reader);
                }
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("XmlStore|Read|", ex);
        }
        return list ?? new List<T>();
    }
}
