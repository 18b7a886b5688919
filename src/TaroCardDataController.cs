/*
 * Keeps a single persistent TaroCardDataController. The first instance to wake becomes the static
 * TARO_DM, survives scene loads and parses the card JSON from Resources into taroCardsData. Any
 * later instance destroys its own GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO; //Import to access StreamReader and StreamWriter classes
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using TMPro;
using UnityEngine.UI;

public class TaroCardDataController : MonoBehaviour
{
    public TaroCardsData taroCardsData;

    public static TaroCardDataController TARO_DM;
    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    private void MakeThisTheOnlyGameManager()
    {
        if (TARO_DM == null)
        {
            DontDestroyOnLoad(this.gameObject);
            TARO_DM = this;
            LoadTaroCardData();

        }
        else if (TARO_DM != this)
        {
            Destroy(this.gameObject);

        }
    }

    public void LoadTaroCardData()
    {
        StartCoroutine(LoadTaroCardDataCO());
    }

    public IEnumerator LoadTaroCardDataCO()
    {
        // Resources.Load takes a path under a Resources folder without an extension. If nothing is
        // found it returns null and ToString throws. The parse runs before the first yield, so
        // StartCoroutine returns with the data already set.
        string dataAsJson = (Resources.Load("GameData/TaroCard/TaroCardData")).ToString();
        TARO_DM.taroCardsData = JsonUtility.FromJson<TaroCardsData>(dataAsJson);
        yield return null;
    }
}
