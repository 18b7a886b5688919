using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Saves, loads and deletes encrypted data files
/// </summary>
public class DataSaver
{
    /// <summary>
    /// To String class to set the prefix of Salt
    /// </summary>
    private static string SALT_STRING = "T";
    /// <summary>
    /// position of salt
    /// </summary>
    private static int SALT_POS = 9;
    /// <summary>
    /// position of death salt
    /// </summary>
    private static int DEATH_SALT_POS = 10;

    /// <summary>
    /// To String class to set the prefix of DeathSalt
    /// </summary>
    private static string DEATH_SALT_STRING = "D";

    /// <summary>
    /// Saves the data.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="dataToSave">Data to save.</param>
    /// <param name="dataFileName">Data file name.</param>
    public static void saveData<T>(T dataToSave, string dataFileName, bool salt = false, bool deathSalt = false)
    {
        // Every path is built under persistentDataPath/data; the archive path below is absolute,
        // so Path.Combine returns it unchanged and archive files land outside the data folder.
        string tempPath = Path.Combine(Application.persistentDataPath, "data");
        string realPath = Path.Combine(tempPath, dataFileName + ".txt");
        string savePath = Path.Combine(tempPath, dataFileName + "_TEMP.txt");
        string bkpPath = Path.Combine(tempPath, dataFileName + "_BKP.txt");
        // The archive name joins the save slot and the current file time, so each archived save
        // gets a distinct name.
        string pth = string.Format("{0}/Archive/{1}_{2}", Application.persistentDataPath, PlayerDataController.PDM.currentPlayerData.saveSlot, System.DateTime.Now.ToFileTime());
        string archivePath = Path.Combine(tempPath, pth + ".txt");
        try
        {
            // The text being encrypted is dataToSave.ToString(), so T must override ToString with
            // the serialized form that loadData can parse back as JSON.
            var plainText = PlayerDataController.PDM.Encrypt(dataToSave.ToString());
            // Salt is only inserted when the encrypted text is longer than 10 characters, so that
            // both positions 9 and 10 exist.
            if (salt && plainText.Length > 10)
            {
                plainText = plainText.Insert(SALT_POS, SALT_STRING);
            }
            if (deathSalt && plainText.Length > 10)
            {
                // This runs after the salt insert, so with both flags set the "D" sits at index
                // 10, right after the "T" at index 9.
                plainText = plainText.Insert(DEATH_SALT_POS, DEATH_SALT_STRING);
            }
            // Encoding is ASCII on both save and load, so the encrypted text must stay within
            // ASCII to round-trip.
            byte[] encrypted = Encoding.ASCII.GetBytes(plainText);

            if (!Directory.Exists(Path.GetDirectoryName(savePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(savePath));
            }

            if (!Directory.Exists(Path.GetDirectoryName(realPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(realPath));
            }

            if (!Directory.Exists(Path.GetDirectoryName(archivePath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(archivePath));
            }

            // Backup and archive copies are written only once more than 35 saves have passed since
            // the last one, then the counter restarts at zero.
            if (OtherGameDataController.SAVE_COUNT > 35f)
            {
                Debug.Log("Saved Data to BKP_PATH: " + bkpPath.Replace("/", "\\"));
                Debug.Log("Saved Data to ARCHIVE: " + archivePath.Replace("/", "\\"));
                File.WriteAllBytes(bkpPath, encrypted);

                if (Directory.Exists(Path.GetDirectoryName(archivePath)))
                {
                    string[] files = Directory.GetFiles(Path.GetDirectoryName(archivePath));
                    // When the archive folder holds more than 100 files it is emptied completely,
                    // not trimmed to the newest ones.
                    if (files.Length > 100)
                    {
                        Directory.Delete(Path.GetDirectoryName(archivePath), true);
                        Directory.CreateDirectory(Path.GetDirectoryName(archivePath));
                    }
                }
                OtherGameDataController.SAVE_COUNT = 0;
                File.WriteAllBytes(archivePath, encrypted);
            }

            // The new data goes to the _TEMP file first and is read back before it may replace the
            // real file, so a bad write never overwrites a good save.
            File.WriteAllBytes(savePath, encrypted);

            // Both flags are passed here, so validation removes every inserted character.
            if (validateSavedData(savePath, salt, deathSalt)) //If data valid, then we try to write it to realPath
            {
                File.WriteAllBytes(realPath, encrypted);
            }
            // The counter goes up on each save that gets this far, whether or not validation
            // passed.
            OtherGameDataController.SAVE_COUNT++;
        }
        catch (Exception e)
        {
            // Any exception is logged and swallowed, so callers are never told that the save
            // failed.
            Debug.LogWarning("Failed To Save PlayerInfo Data to: " + realPath.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }

    }

    /// <summary>
    /// Loads the data.
    /// </summary>
    /// <returns>The data.</returns>
    /// <param name="dataFileName">Data file name.</param>
    /// <param name="isAbsolutePath">If set to <c>true</c> is absolute path.</param>
    /// <typeparam name="T"></typeparam>
    public static T loadData<T>(string dataFileName, bool isAbsolutePath = false, bool salted = false, bool deathSalt = false)
    {
        string path = Path.Combine(Application.persistentDataPath, "data");
        path = Path.Combine(path, dataFileName + ".txt");

        // With isAbsolutePath the name is taken as a full file path, including its extension.
        if (isAbsolutePath)
        {
            path = dataFileName;
        }

        // A missing folder or file returns default(T): null for classes, so callers must check for
        // it.
        if (!Directory.Exists(Path.GetDirectoryName(path)))
        {
            Debug.LogWarning("Directory does not exist");
            return default(T);
        }


        if (!File.Exists(path))
        {
            Debug.Log("File does not exist");
            return default(T);
        }

        byte[] encrypted = null;
        try
        {
            encrypted = File.ReadAllBytes(path);
            Debug.Log("Loaded Data from: " + path.Replace("/", "\\"));
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed To Load Data from: " + path.Replace("/", "\\"));
            Debug.LogWarning("Error: " + e.Message);
        }

        string encpStr = Encoding.ASCII.GetString(encrypted);
        // The "D" death salt sits after the "T" salt, so it is removed first.
        if (deathSalt)
        {
            encpStr = encpStr.Remove(DEATH_SALT_POS, DEATH_SALT_STRING.Length);
        }
        if (salted)
        {
            encpStr = encpStr.Remove(SALT_POS, SALT_STRING.Length);
        }
        // JsonUtility builds a new T from the decrypted text; ChangeType then gives that same
        // object back as T.
        var decryptedStr = PlayerDataController.PDM.Decrypt(encpStr);
        object obj = JsonUtility.FromJson<T>(decryptedStr);
        return (T)Convert.ChangeType(obj, typeof(T));
    }

    /// <summary>
    /// Deletes the data.
    /// </summary>
    /// <param name="dataFileName">Data file name.</param>
    public static bool deleteData(string dataFileName)
    {
        bool success = false;
        string tempPath = Path.Combine(Application.persistentDataPath, "data");
        string realPath = Path.Combine(tempPath, dataFileName + ".txt");
        string savePath = Path.Combine(tempPath, dataFileName + "_TEMP.txt");
        string bkpPath = Path.Combine(tempPath, dataFileName + "_BKP.txt");

        // Ensure the directory containing the file we want to delete exists
        if (!Directory.Exists(Path.GetDirectoryName(savePath)))
        {
            Debug.LogWarning("Directory does not exist");
            return false;
        }

        try
        {
            // A missing file is only logged. File.Delete does not throw on a missing file, so
            // success still comes back true.
            if (!File.Exists(realPath))
            {
                Debug.Log("realPath File does not exist");
            }
            if (!File.Exists(savePath))
            {
                Debug.Log("tempPath File does not exist");
            }
            if (!File.Exists(bkpPath))
            {
                Debug.Log("bkpPath File does not exist");
            }
            File.Delete(realPath);
            File.Delete(savePath);
            File.Delete(bkpPath);
            Debug.Log("Data deleted from: " + savePath.Replace("/", "\\"));
            success = true;
        }
        catch (Exception e)
        {
            Debug.LogWarning("Failed To Delete Data: " + e.Message);
        }
        return success;
    }

    /// <summary>
    /// Validates the saved data.
    /// </summary>
    /// <returns><c>true</c>, if save data was validated, <c>false</c> otherwise.</returns>
    /// <param name="dataFilePath">Data file path.</param>
    public static bool validateSavedData(string dataFilePath, bool salted = false, bool deathSalt = false)
    {
        bool valid = true;
        // Validation only checks that the file can be read, decrypted and parsed as PlayerData;
        // the loaded values are never checked.
        PlayerData dataToBeValidate = new PlayerData();
        try
        {
            // True marks dataFilePath as a full path, so no folder or ".txt" is added to it.
            dataToBeValidate = loadData<PlayerData>(dataFilePath, true, salted: salted, deathSalt: deathSalt);
            Debug.Log("Validating PATH: " + dataFilePath.Replace("/", "\\") + "SUCCESSFUL");
        }
        catch (Exception e)
        {
            // Any exception counts as invalid, but a missing file returns default without throwing
            // and so counts as valid.
            Debug.Log("Validating PATH: " + dataFilePath.Replace("/", "\\") + "FAILURE" + e);
            valid = false;
        }

        return valid;
    }
}
