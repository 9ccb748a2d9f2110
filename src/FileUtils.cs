/*
 * Provides persistent-folder text read, write and delete helpers like FileManager's, plus a write
 * to any folder, and two wrappers for Unity serialization of collections. Serialization<T> holds a
 * list as a serialized field. Serialization<TKey, TValue> copies a dictionary into parallel key
 * and value lists before serializing and rebuilds the dictionary from them after deserializing, so
 * only the two lists are stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 文件管理-读写文件
/// </summary>
public class FileUtils
{
    public static bool WriteFile(string FilePath, string FileName, string Text)
    {
        try
        {
            // The folder and file name are joined by plain concatenation, so FilePath must end
            // with a separator: a/ and b.txt give a/b.txt.
            using (FileStream FileStream = File.Create(FilePath + FileName))
            {
                using (StreamWriter StreamWriter = new StreamWriter(FileStream, Encoding.UTF8))
                {
                    StreamWriter.Write(Text);
                    StreamWriter.Flush();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            return false;
        }
        return true;
    }

    public static bool WriteFile(string FileName, string Text)
    {
        try
        {
            using (FileStream FileStream = File.Create(Application.persistentDataPath + "//" + FileName))
            {
                using (StreamWriter StreamWriter = new StreamWriter(FileStream, Encoding.UTF8))
                {
                    StreamWriter.Write(Text);
                    StreamWriter.Flush();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            return false;
        }
        return true;
    }

    public static string ReadFile(string FileName)
    {
        string Path = Application.persistentDataPath + "//" + FileName;
        // Logs the full path on every read.
        Debug.Log("存储路径: " + Path);
        if (!File.Exists(Path))
        {
            return string.Empty;
        }
        string Text = string.Empty;
        try
        {
            using (FileStream FileStream = File.Open(Path, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader StreamReader = new StreamReader(FileStream, Encoding.UTF8))
                {
                    Text = StreamReader.ReadToEnd();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            return string.Empty;
        }
        return Text;
    }

    public static void DeleteFile(string FileName)
    {
        string Path = Application.persistentDataPath + "/" + FileName;
        if (!File.Exists(Path))
        {
            return;
        }
        try
        {
            File.Delete(Path);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}


[Serializable]
public class Serialization<T>
{
    [SerializeField]
    List<T> target;
    /// <summary>
    /// After construction this returns the very list passed in, not a copy.
    /// </summary>
    public List<T> ToList() { return target; }

    public Serialization(List<T> target)
    {
        this.target = target;
    }
}

[Serializable]
public class Serialization<TKey, TValue> : ISerializationCallbackReceiver
{
    [SerializeField]
    List<TKey> keys;
    [SerializeField]
    List<TValue> values;

    /// <summary>
    /// Not serialized itself. It lives only in memory and is rebuilt from keys and values after
    /// deserialization.
    /// </summary>
    Dictionary<TKey, TValue> target;
    public Dictionary<TKey, TValue> ToDictionary() { return target; }

    public Serialization(Dictionary<TKey, TValue> target)
    {
        this.target = target;
    }

    public void OnBeforeSerialize()
    {
        // A Dictionary's Keys and Values enumerate in the same order, so index i in both lists
        // forms one pair.
        keys = new List<TKey>(target.Keys);
        values = new List<TValue>(target.Values);
    }

    public void OnAfterDeserialize()
    {
        // Pairs are matched by index, and extra entries in the longer list are dropped: 3 keys and
        // 2 values give a dictionary of 2. A repeated key makes Add throw.
        var count = Math.Min(keys.Count, values.Count);
        target = new Dictionary<TKey, TValue>(count);
        for (var i = 0; i < count; ++i)
        {
            target.Add(keys[i], values[i]);
        }
    }
}
