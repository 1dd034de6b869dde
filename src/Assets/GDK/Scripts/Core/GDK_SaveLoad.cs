/*
 * Writes SaveData.Instance as JSON to SaveData.json under persistentDataPath, with a SHA-256 hash
 * stored in it. The hash is computed from the JSON of SaveObjectCreator's result. Loading takes
 * the file only when that hash, recomputed from the loaded data, matches the stored one.
 * Otherwise, or if reading fails, it keeps the instance that was there before.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Saves SaveData.Instance to a file, with a hash of its saved copy so that a changed file is not loaded.
/// </summary>
public static class GDK_SaveLoad
{
    static string SaveFile { get { return Path.Combine(Application.persistentDataPath, "SaveData.json"); } }

    public static void SaveProgress()
    {
        // The hash is set before the JSON is written, so the file contains it.
        SaveData.Instance.hashOfSaveData = Hash(SaveData.Instance.SaveObjectCreator());
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(SaveFile, JsonUtility.ToJson(SaveData.Instance));
    }

    public static void LoadProgress()
    {
        // No file leaves the current instance as it is.
        if (!File.Exists(SaveFile))
            return;
        // Keeps the current instance so it can be put back on a mismatch or an exception.
        SaveData defaults = SaveData.Instance;
        try
        {
            SaveData.Instance = JsonUtility.FromJson<SaveData>(File.ReadAllText(SaveFile));
            if (SaveData.Instance.hashOfSaveData == Hash(SaveData.Instance.SaveObjectCreator()))
                return;
            Debug.LogWarning("GDK: Save file does not match its hash; it is not loaded.");
        }
        catch (Exception e)
        {
            Debug.LogWarning("GDK: Save file could not be read; it is not loaded. " + e.Message);
        }
        SaveData.Instance = defaults;
    }

    public static void DeleteProgress()
    {
        if (File.Exists(SaveFile))
            File.Delete(SaveFile);
    }

    static string Hash(SaveData data)
    {
        using (SHA256 sha = SHA256.Create())
            return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(JsonUtility.ToJson(data)))).Replace("-", "");
    }
}
