/*
 * Loads English strings from a resource file into a key-to-text dictionary and builds display text
 * from lists of keys. The first instance becomes LOCM, survives scene loads and loads the English
 * table straight away; later copies are destroyed. A lookup tries localizedText first, then the
 * English table, then falls back to the key itself, so a missing entry shows its key instead of
 * failing.
 */
using System.Collections.Generic;
using UnityEngine;

using System;
using System.IO;
using System.Security.Cryptography;

public class LocalizationManager : MonoBehaviour {

    public static LocalizationManager LOCM;

    // string key, value
    public Dictionary<string, string> enUSText = new Dictionary<string, string>();

    public Dictionary<string, string> localizedText = new Dictionary<string, string>();

    void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (LOCM == null)
        {
            DontDestroyOnLoad(gameObject);
            LOCM = this;
            LoadLocalData();
        }
        else if (LOCM != this)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Reads key=value lines until a line reads exactly "END". Without an "END" line, reading
    /// stops at end of file.
    /// </summary>
    public void LoadLocalData()
    {
        // Cleared first so that loading a second time does not hit keys that are already present.
        enUSText.Clear();
        try
        {
            TextAsset eng_US = (TextAsset)Resources.Load("Local/en_US");

            Stream s = new MemoryStream(eng_US.bytes);
            StreamReader sr = new StreamReader(s);

            string sLine = string.Empty;

            while (sLine != null && sLine != "END")
            {
                sLine = sr.ReadLine();
                if (sLine != null && sLine != string.Empty && sLine != "END")
                {
                    // Splitting into at most two parts keeps any '=' inside the value, so "a=b=c"
                    // maps a to "b=c". Keys in the file must be unique, because Add throws
                    // ArgumentException on a repeat and only IOException is caught.
                    string[] l = sLine.Split(new char[] { '=' }, 2);
                    enUSText.Add(l[0], l[1]);
                }
            }
            sr.Close();
            s.Close();
        }
        catch (IOException e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// get the final localized string or key string
    /// </summary>
    /// <returns></returns>
    public static string getFinalStringFromLocalizedKey(List<string> localizedKeys)
    {
        string returnString = string.Empty;
        // Keys equal to DEFAULT_TOOLTIP_SPACE are skipped, and every other piece is followed by
        // one spacer. The result therefore ends with a spacer, and an empty list gives an empty
        // string.
        foreach (string key in localizedKeys)
        {
            if (key == Constants.DEFAULT_TOOLTIP_SPACE)
            {
                continue;
            }
            if (LocalizationManager.LOCM.localizedText.ContainsKey(key))
            {
                returnString += LocalizationManager.LOCM.localizedText[key];
                returnString += Constants.DEFAULT_TOOLTIP_SPACE;
            }
            else if (LocalizationManager.LOCM.enUSText.ContainsKey(key))
            {
                returnString += LocalizationManager.LOCM.enUSText[key];
                returnString += Constants.DEFAULT_TOOLTIP_SPACE;
            }
            else
            {
                returnString += key;
                returnString += Constants.DEFAULT_TOOLTIP_SPACE;
            }
        }
        return returnString;
    }
}
