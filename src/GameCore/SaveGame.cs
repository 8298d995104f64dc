/*
 * Provides static typed get and set calls for saved key-value data, routed through Platform.Get(),
 * with Unity PlayerPrefs as the fallback store whenever a platform call throws. Every set also
 * writes the value into PlayerPrefs, so the fallback read in a get can find values written
 * earlier. Before each access, a loaded check logs if the platform reports the save is not loaded
 * yet, but the access still goes ahead. Save, load and delete pass straight to the platform and
 * only log failures. The serialization helpers turn a string-to-object dictionary into UTF-8 XML
 * bytes and back, using an array of key/value pair objects.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class SaveGame : MonoBehaviour
{
    /// <summary>
    /// XmlSerializer cannot serialize a Dictionary, so each entry is copied into one of these and
    /// the array of them becomes the XML root.
    /// </summary>
    [Serializable]
    public class KeyValuePairSerializeable
    {
        public string key;
        /// <summary>
        /// Because the field is typed object, a primitive such as an int, float or string is
        /// written with its type attribute and reads back as that same type.
        /// </summary>
        public object value;
    }
#region DATA ACCESS
	public static float GetFloat(string key, float defaultValue=0.0f)
    {
        try
        {
            // The check only logs, so a read before the save is loaded still returns whatever the
            // platform holds or the default.
            SaveGame.CheckGetLoaded(key);
            float value =  Platform.Get().GetFloat(key, defaultValue);
            return value;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("GetInt error:" + e.Message);
            // Reached when the platform call throws; PlayerPrefs holds the copy that SetFloat
            // mirrors there, so earlier writes are still found.
            defaultValue = UnityEngine.PlayerPrefs.GetFloat(key, defaultValue);
            return defaultValue;
        }
    }

    public static int GetInt(string key, int defaultValue=0)
    {
        try
        {
            SaveGame.CheckGetLoaded(key);
            int value = Platform.Get().GetInt(key, defaultValue);
            return value;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("GetInt error:" + e.Message);
            defaultValue = UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
            return defaultValue;
        }
    }

    public static string GetString(string key, string defaultValue = "")
    {
        try
        {
            SaveGame.CheckGetLoaded(key);
            string value = Platform.Get().GetString(key, defaultValue);
            return value;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("GetString error:" + e.Message);
            defaultValue = UnityEngine.PlayerPrefs.GetString(key, defaultValue);
            return defaultValue;
        }
    }

	public static void SetFloat(string key, float value)
    {
        try
        {
            SaveGame.CheckSetLoaded(key);
            Platform.Get().SetFloat(key, value);
            // Mirroring into PlayerPrefs after the platform write keeps the fallback store in step
            // with the platform store.
            UnityEngine.PlayerPrefs.SetFloat(key, value);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("SetFloat error:" + e.Message);
            // Even if the platform write throws, the value still lands in PlayerPrefs, so a later
            // GetFloat that also fails over returns it.
            UnityEngine.PlayerPrefs.SetFloat(key, value);
        }
    }

    public static void SetInt(string key, int value)
    {
        try
        {
            SaveGame.CheckSetLoaded(key);
            Platform.Get().SetInt(key, value);
            // Same mirroring as SetFloat; an int stored here is read back by GetInt's fallback
            // path.
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("SetInt error: " + e.Message);
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }
    }

    public static void SetString(string key, string value)
    {
        try
        {
            SaveGame.CheckSetLoaded(key);
            Platform.Get().SetString(key, value);
            UnityEngine.PlayerPrefs.SetString(key, value);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("SetString error:" + e.Message);
            UnityEngine.PlayerPrefs.SetString(key, value);
        }
    }
    
    /// <summary>
    /// Exceptions are logged and swallowed, so callers get no signal that the save failed.
    /// </summary>
    public static void Save()
    {
        try
        {
            Platform.Get().SaveLocal();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Save: " + e.Message);
        }
    }

    public static void LoadLocalSave()
    {
        try
        {
            Platform.Get().LoadLocal();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Load: " + e.Message);
        }
    }

    public static void DeleteSave()
    {
        try
        {
            Platform.Get().DeleteSave();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Delete: " + e.Message);
        }
    }

#endregion
#region HELPERS
    /// <summary>
    /// Logs an error rather than a warning because a write before loading may be lost when the save
    /// loads over it; it catches its own exceptions so the caller's platform call still runs and
    /// any failure there picks the PlayerPrefs path.
    /// </summary>
    private static void CheckSetLoaded(string key)
    {
        try
        {
            if (!Platform.Get().IsSaveGameLoaded())
            {
                UnityEngine.Debug.LogError("Tried to Set save key before loading save game: " + key);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("CheckSetLoaded: " + e.Message);
        }
    }

    /// <summary>
    /// Mirror of CheckSetLoaded for reads, logged only as a warning since a read before loading
    /// just returns defaults or fallback values.
    /// </summary>
    private static void CheckGetLoaded(string key)
    {
        try
        {
            if (!Platform.Get().IsSaveGameLoaded())
            {
                UnityEngine.Debug.LogWarning("Tried to Get save key before loading save game: " + key);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("CheckGetLoaded: " + e.Message);
        }
    }
#endregion

    #region helpers for serialization
    /// <summary>
    /// Example: a dictionary {"coins": 5, "name": "x"} becomes a two-element array of pairs
    /// serialized as indented UTF-8 XML. A null dictionary throws at the Count read.
    /// </summary>
    public static byte[] ConvertDictionaryToByteArray(Dictionary<string, object> saveKeys)
    {
        // Write dictionary as xml steam

        // Convert Dictionary to array of serializable key value pairs
        SaveGame.KeyValuePairSerializeable[] serArray = new SaveGame.KeyValuePairSerializeable[saveKeys.Count];
        // The array is sized from Count, so the index fills exactly one slot per entry in
        // enumeration order.
        int index = 0;
        foreach (KeyValuePair<string, object> kvp in saveKeys)
        {
            serArray[index] = new SaveGame.KeyValuePairSerializeable();
            serArray[index].key = kvp.Key;
            serArray[index].value = kvp.Value;
            ++index;
        }

        MemoryStream outStream = new MemoryStream();
        XmlWriterSettings xmlSettings = new XmlWriterSettings();
        xmlSettings.Indent = true;
        xmlSettings.Encoding = System.Text.Encoding.UTF8;
        XmlWriter xmlOut = XmlWriter.Create(outStream, xmlSettings);
        XmlSerializer serOut = new XmlSerializer(typeof(SaveGame.KeyValuePairSerializeable[]));
        serOut.Serialize(xmlOut, serArray);

        return outStream.ToArray();
    }

    /// <summary>
    /// Returns null for null input and for XML that fails to deserialize, not an empty dictionary,
    /// so callers must handle null.
    /// </summary>
    public static Dictionary<string, object> ConvertByteArrayToDictionary(byte[] bytes)
    {
        if (bytes == null)
        {
            return null;
        }

        // The capacity of 200 only presizes the table; more entries still fit.
        Dictionary<string, object> resultSaveDictionary = new Dictionary<string, object>(200);
        SaveGame.KeyValuePairSerializeable[] serArray = null;

        MemoryStream inStream = new MemoryStream(bytes);
        XmlSerializer serIn = new XmlSerializer(typeof(SaveGame.KeyValuePairSerializeable[]));
        try
        {
            serArray = (SaveGame.KeyValuePairSerializeable[])serIn.Deserialize(inStream);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Error loading xml stream from save file..." + e.Message);
            return null;
        }

        if (serArray != null)
        {
            for (int i = 0; i < serArray.Length; ++i)
            {
                // Null array elements are skipped. A key repeated in the XML makes Add throw, and
                // that throw is outside the try, so it reaches the caller.
                if (serArray[i] != null)
                {
                    resultSaveDictionary.Add(serArray[i].key, serArray[i].value);
                }
            }

            return resultSaveDictionary;
        }
        else
        {
            UnityEngine.Debug.LogWarning("Failed to convert byte array to dictionary! string: " + bytes);
            return null;
        }
    }
    #endregion
}
