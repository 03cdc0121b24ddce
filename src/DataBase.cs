/*
 * Process-wide singleton that persists single ints and UTF-8 text to files and keeps an in-memory
 * key/object cache. SaveCustom and ReadCustom store a 4-byte int in a file named by the key under
 * Application.persistentDataPath, while SaveText and ReadText take a full path as given. The cache
 * also carries one object between scenes under a fixed key, and GetPrevSceneExtras removes that
 * object as it reads it.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class DataBase
{
    public static readonly DataBase Instance = new DataBase();

    private DataBase() {
        _cache = new Dictionary<string, object>();
		// BitConverter.GetBytes on a long always yields 8 bytes, so longbit_len is 8 whatever the
		// literal holds.
		long longbit_val = 19881116233505l;
		longbit_len = BitConverter.GetBytes(longbit_val).Length;
   }

    private string player_id;
    private int longbit_len;
    private Dictionary<string, object> _cache;
    private string extras = "PrevSceneExtras";

    /// <summary>
    /// FileMode.Create truncates any earlier file, so each key file holds only the 4 bytes of the
    /// last value written.
    /// </summary>
    public void SaveCustom(string key, int value)
    {
        FileStream file = File.Open(Application.persistentDataPath + "//" + key, FileMode.Create);
        writeInt(file, value);
        closeFileStream(file);
    }

    /// <summary>
    /// Returns -1 both when the file is missing and when it is empty, so a stored -1 cannot be told
    /// apart from no value.
    /// </summary>
    public int ReadCustom(string key)
    {
        String path = Application.persistentDataPath + "//" + key;
        FileInfo file = new FileInfo(path);
        if (file.Exists == true)
        {
            FileStream fs = File.Open(path, FileMode.Open);
            if (fs.Length > 0)
            {
                int val = readInt(fs);
                closeFileStream(fs);
                return val;
            }
            else
            {
                closeFileStream(fs);
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }
	
	/// <summary>
	/// Unlike SaveCustom, path is used as given, and Encoding.UTF8.GetBytes writes no byte-order
	/// mark.
	/// </summary>
	public void SaveText(string path, string text)
	{
		FileStream file = File.Open(path, FileMode.Create);
        byte[] val = System.Text.Encoding.UTF8.GetBytes(text);
        file.Write(val, 0, val.Length);
        closeFileStream(file);
	}
	
	public string ReadText(string path)
    {
        FileInfo file = new FileInfo(path);
        if (file.Exists == true)
        {
            FileStream fs = File.Open(path, FileMode.Open);
            byte[] val = new byte[fs.Length];
            fs.Read(val, 0, val.Length);
            closeFileStream(fs);
            String txt = System.Text.Encoding.UTF8.GetString(val);
            return txt;
        }
        else
        {
            return String.Empty;
        }
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException if key is already present, so call RemoveCache first
    /// to replace a value.
    /// </summary>
    public void SaveCache(String key, object value)
    {
        _cache.Add(key, value);
    }

    public object GetCache(String key)
    {
        if (_cache.ContainsKey(key))
        {
            return _cache[key];
        }
        return null;
    }

    public void RemoveCache(String key)
    {
        if (_cache.ContainsKey(key))
        {
            _cache.Remove(key);
        }
    }

    /// <summary>
    /// Removing first means an earlier extras object is replaced and only the latest one reaches
    /// the next scene.
    /// </summary>
    public void PutExtrasToNextScene(object values)
    {
        if (_cache.ContainsKey(extras))
        {
            _cache.Remove(extras);
        }
        _cache.Add(extras, values);
    }

    /// <summary>
    /// The entry is read once: it is removed here, so a second call before another
    /// PutExtrasToNextScene returns null.
    /// </summary>
    public object GetPrevSceneExtras()
    {
        if (_cache.ContainsKey(extras))
        {
            object val = _cache[extras];
            _cache.Remove(extras);
            return val;
        }
        return null;
    }

    /// <summary>
    /// Writes the 4 bytes of value in the machine's byte order, and readInt decodes the same
    /// layout.
    /// </summary>
    private void writeInt(FileStream file, int value)
    {
        byte[] buff = BitConverter.GetBytes(value);
        file.Write(buff, 0, 4);
    }

    private void writeInt(FileStream file, int value, long offset)
    {
        byte[] buff = BitConverter.GetBytes(value);
        file.Position = offset;
        file.Write(buff, 0, 4);
    }

    private int readInt(FileStream file)
    {
        byte[] buff = new byte[4];
        file.Read(buff, 0, 4);
        return BitConverter.ToInt32(buff, 0);
    }

    private int readInt(FileStream file, long offset)
    {
        byte[] buff = new byte[4];
        file.Position = offset;
        file.Read(buff, 0, 4);
        return BitConverter.ToInt32(buff, 0);
    }

    private void closeFileStream(FileStream file)
    {
        file.Flush();
        file.Close(); ;
        file.Dispose();
    }
}
