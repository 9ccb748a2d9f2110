/*
 * Reads, writes and deletes UTF-8 text files under the application's persistent data folder.
 * Exceptions are logged instead of being passed to the caller.
 */
using System;
using System.IO;
using System.Text;

using UnityEngine;

/// <summary>
/// 文件管理-读写文件
/// </summary>
public class FileManager
{

    public static bool WriteFile(string FileName, string Text)
    {
        try
        {
            // File.Create replaces any existing file, so the text overwrites the old contents
            // rather than appending to them.
            using (FileStream FileStream = File.Create(Application.persistentDataPath + "//" + FileName))
            {
                // Encoding.UTF8 writes a byte-order mark, which the reader in ReadFile detects and
                // strips.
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
        if (!File.Exists(Path))
        {
            // A missing file and a failed read both give an empty string, the same result as an
            // existing empty file.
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
            // Deleting a file that doesn't exist does nothing and logs nothing.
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
