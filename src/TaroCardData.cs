/*
 * Serializable shapes for card data. TaroCardsData wraps an array so JsonUtility can read it as a
 * top-level object. Each TaroCard carries display data plus an OnExchange event, which JsonUtility
 * does not serialize. TaroCardSaveInfo counts owned and used cards per Key.
 */
using DG.Tweening;
using System;
using UnityEngine;

[System.Serializable]
public class TaroCardsData
{
    public TaroCard[] TaroCards;
}

[System.Serializable]
public class TaroCard
{
    public string CardName;
    public string Key;

    public Sprite Icon;

    public int requiredAmount;
    public float dropRate;
    public string CardRewardDescription;
    public Artifact.RarityType Rarity;

    // Define the delegate event handler type
    public delegate void OnExchangeEventHandler(TaroCard taroCard);
    public event OnExchangeEventHandler OnExchange;

    /// <summary>
    /// Raises OnExchange with the passed card, which need not be this instance. With no
    /// subscribers, nothing happens.
    /// </summary>
    public void Exchange(TaroCard taroCard)
    {
        // Invoke the event if there are any subscribers
        if (OnExchange != null)
        {
            OnExchange.Invoke(taroCard);
        }
    }
}

[Serializable]
public class TaroCardSaveInfo
{
    public string Key;
    public int owned;
    public int used;
}
