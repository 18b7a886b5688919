/*
 * Shows every tarot card material in a four-column grid with its owned count, and clicking a card
 * passes its key to tarotCardItemInfo. initTarotInventory clears the old cards and the info panel,
 * lays out new cards and sizes the content. OnEnable clears the selection first, so only a direct
 * call selects the previous card again.
 */
using UnityEngine;
using UnityEngine.UI;


public class TarotInventory : MonoBehaviour
{
    public GameObject TarotCardsScrollRect;
    public GameObject TarotCardsContent;
    public GameObject TarotCardPrefab;

    public string selectedTaroCardKey;
    public TarotCardItemInfo tarotCardItemInfo;

    /// <summary>
    /// Left at 0, so the first row sits at y 0.
    /// </summary>
    int startingY;
    int startingX = 75;
    int XIncrement = 90;
    int YIncrement = -145;

    void OnEnable()
    {
        selectedTaroCardKey = null;
        initTarotInventory();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void initTarotInventory()
    {
        foreach (Transform child in TarotCardsContent.transform)
        {
            Object.Destroy(child.gameObject);
        }

        // clear selected info
        tarotCardItemInfo.Reset();

        int count = 0;

        Vector3 tarotRowPosition = getPosition(count);
        foreach (StackableMaterial tarotCard in MaterialDataController.MATDM.getMaterialByType(StackableMaterial.MaterialType.TAROTCARD))
        {
            // For example, the sixth card (count 5) lands in column 1, row 1, at (165, -145).
            tarotRowPosition = getPosition(count);
            GameObject tarotCardObject = Object.Instantiate(TarotCardPrefab, tarotRowPosition, Quaternion.identity);
            tarotCardObject.transform.position = tarotRowPosition;
            tarotCardObject.transform.SetParent(TarotCardsContent.transform, false);
            count++;

            // init tarot data
            tarotCardObject.transform.Find("icon").GetComponent<Image>().sprite = tarotCard.Icon;
            tarotCardObject.transform.Find("text").GetComponent<Text>().text = "x"+ MaterialDataController.MATDM.getMaterialOwnedByKey(tarotCard.Key);

            //remove listeners from prefab
            tarotCardObject.GetComponent<Button>().onClick.RemoveAllListeners();
            tarotCardObject.transform.Find("icon").GetComponent<Button>().onClick.RemoveAllListeners();

            // reinit
            tarotCardObject.GetComponent<Button>().onClick.AddListener(() => selectTaroCard(tarotCard.Key));
            tarotCardObject.transform.Find("icon").GetComponent<Button>().onClick.AddListener(() => selectTaroCard(tarotCard.Key));
        }
        // Height comes from the last placed card: six cards end at y -145, giving |-145 - 145 -
        // 30| = 320; with no cards it is 175.
        int newHeight = Mathf.Abs(Mathf.RoundToInt(tarotRowPosition.y + YIncrement - 30f));
        var rect = TarotCardsContent.GetComponent(typeof(RectTransform)) as RectTransform;
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, newHeight);


        if(selectedTaroCardKey != null)
        {
            selectTaroCard(selectedTaroCardKey);
        }
    }

    Vector3 getPosition(int count)
    {
        int modX = count % 4;
        int modY = count / 4;
        int X = startingX + (modX * XIncrement);
        int Y = startingY + (modY * YIncrement);
        Vector3 position = new Vector3(X, Y, 0);
        return position;
    }

    void selectTaroCard(string key)
    {
        selectedTaroCardKey = key;
        tarotCardItemInfo.Initialize(selectedTaroCardKey);
    }

}
