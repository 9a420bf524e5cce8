/*
 * Saves the three demon fields to a JSON file under the persistent data path and reads them back.
 * Save copies the fields into a serializable snapshot, and quitting writes it along with
 * PlayerPrefs.
 */
using System.IO;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    [HideInInspector]
    public string demonName;
    [HideInInspector]
    public string demonInfo;
    [HideInInspector]
    public float demonSuccess;

    /// <summary>
    /// The leading slash is needed because this is appended directly to Application.persistentDataPath.
    /// </summary>
    [HideInInspector]
    private string infoFileLocation = "/playerSettings.dat";

    private void OnApplicationQuit()
    {
            Save();
            PlayerPrefs.Save();
    }

    public void Save()
    {
        SaveData data = new SaveData();
        data.demonName = demonName;
        data.demonInfo = demonInfo;
        data.demonSuccess = demonSuccess;
        // Each call overwrites the whole file with the current values.
        File.WriteAllText(Application.persistentDataPath + infoFileLocation, JsonUtility.ToJson(data));
    }

    public void Load()
    {
        // Without a saved file, the fields keep their current values.
        if (File.Exists(Application.persistentDataPath + infoFileLocation))
        {
            string json = File.ReadAllText(Application.persistentDataPath + infoFileLocation);
            SaveData data = JsonUtility.FromJson<SaveData>(json);
            // Any field absent from the JSON comes back as null or 0.
            demonName = data.demonName;
            demonInfo = data.demonInfo;
            demonSuccess = data.demonSuccess;
        }
    }

    /// <summary>
    /// JsonUtility only serializes classes marked Serializable.
    /// </summary>
    [System.Serializable]
    private class SaveData
    {
        public string demonName;
        public string demonInfo;
        public float demonSuccess;
    }
}
