/*
 * Builds an FAQ screen from a JSON resource, with one button per FAQ category in a control list
 * and the entries of the selected category stacked in a detail list. displayFAQData parses the
 * data into fAQData and builds both lists. selectFAQType changes selectedType, recolors the
 * buttons and rebuilds only the detail list. Rows in both lists are placed by hand, and each row's
 * y offset and the content height are computed from row counts and sizes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FAQData
{
    public FAQ[] FAQs;
}

[System.Serializable]
public class FAQ
{
    public enum FAQType
    {
        General_Tips,
        Artifacts,
        Crafting,
        Runes,
        Builds
    }

    public FAQType type;
    public string title = string.Empty;
    public string description = string.Empty;
    /// <summary>
    /// Row height for this entry in the detail list; it also adds to the offset of every row below
    /// it.
    /// </summary>
    public float size = 110f;
}

public class FAQUIManager : MonoBehaviour
{
    public GameObject FAQTypeButtonPrefab;
    public GameObject FAQControlScrollViewContent;

    public GameObject FAQPrefab;
    public GameObject FAQDetailScrollViewContent;

    FAQData fAQData;
    /// <summary>
    /// Starts at General_Tips, the enum's first value, and is not reset on enable, so the last
    /// chosen category is shown again.
    /// </summary>
    FAQ.FAQType selectedType;

    void OnEnable()
    {
        displayFAQData();
    }

    public void displayFAQData()
    {
        // The loaded resource's string form is what JsonUtility parses into FAQData.
        string jsonPath = Resources.Load("GameData/FAQ/FAQData").ToString();
        fAQData = JsonUtility.FromJson<FAQData>(jsonPath);


        updateFAQControlBtns();
        updateFAQDetailView();


    }

    void updateFAQControlBtns()
    {
        foreach (Transform child in FAQControlScrollViewContent.transform)
        {
            Object.Destroy(child.gameObject);
        }

        int count = 0;

        string[] names = System.Enum.GetNames(typeof(FAQ.FAQType));
        for (int i = 0; i < names.Length; i++)
        {
            // Casting the name index works because the enum values run from 0 to 4 in declaration
            // order.
            FAQ.FAQType type = (FAQ.FAQType)i;

            // y = -15 - 35 * count, so the third button (count 2) sits at -85.
            Vector3 FAQRowPosition = getPosition(-15, -35, count);
            GameObject FAQRowObject = Object.Instantiate(FAQTypeButtonPrefab, FAQRowPosition, Quaternion.identity);
            FAQRowObject.transform.position = FAQRowPosition;
            FAQRowObject.transform.SetParent(FAQControlScrollViewContent.transform, false);

            // FAQRowObject and type are declared inside the loop, so each listener captures its
            // own row and category.
            FAQRowObject.transform.Find("Button").GetComponent<Button>().onClick.AddListener(() => selectFAQType(FAQRowObject, type));
            // Underscores become spaces, so General_Tips reads as General Tips.
            FAQRowObject.transform.Find("Button").Find("Text").GetComponent<Text>().text = names[i].Replace("_"," ");


            // slot button
            FAQRowObject.transform.Find("Button").GetComponent<Image>().color = type == selectedType ? OtherGameDataController.mainBtnSelectedColor : OtherGameDataController.mainBtnUnSelectedColor;
            count++;
        }

        // set content height
        int newHeight = count * 36;

        var rect = FAQControlScrollViewContent.GetComponent(typeof(RectTransform)) as RectTransform;
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, newHeight);
        rect.position = new Vector3(rect.position.x, -newHeight, rect.position.z);
    }

    void updateFAQDetailView()
    {
        foreach (Transform child in FAQDetailScrollViewContent.transform)
        {
            Object.Destroy(child.gameObject);
        }

        int count = 0;
        float startingY = 20;
        float YIncrement = 0;
        foreach (FAQ fAQ in fAQData.FAQs.Where(fAQ => fAQ.type == selectedType))
        {
            float YIncrementSpacing = 20f;
            // Each row starts 20 below the sum of the earlier rows' heights, plus 20 for each
            // earlier row. With sizes 110 and 150, the rows sit at y -20 and -150.
            float actualY = startingY + YIncrement + (count * YIncrementSpacing);
            Vector3 FAQRowPosition = new Vector3(0, -(actualY), 0);
            GameObject FAQRowObject = Object.Instantiate(FAQPrefab, FAQRowPosition, Quaternion.identity);
            FAQRowObject.transform.position = FAQRowPosition;
            var rect = FAQRowObject.GetComponent(typeof(RectTransform)) as RectTransform;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, fAQ.size);
            FAQRowObject.transform.SetParent(FAQDetailScrollViewContent.transform, false);



            FAQRowObject.transform.Find("Title").GetComponent<Text>().text = fAQ.title;

            FAQRowObject.transform.Find("Desc").GetComponent<Text>().text = fAQ.description;

            YIncrement += fAQ.size;
            count++;
        }

        // set content height
        var rec = FAQDetailScrollViewContent.GetComponent(typeof(RectTransform)) as RectTransform;
        // Height uses the same formula past the last row, so the example above gives 20 + 260 + 40
        // = 320.
        rec.sizeDelta = new Vector2(rec.sizeDelta.x, startingY + YIncrement + (count * 20f));
        rec.position = new Vector3(rec.position.x, -(startingY + YIncrement + (count * 20f)), rec.position.z);
    }

    public void selectFAQType(GameObject button, FAQ.FAQType faqType)
    {
        selectedType = faqType;

        // clear selected button color
        foreach (Transform child in FAQControlScrollViewContent.transform)
        {
            // The clicked row is matched by object identity, so only the pressed button gets the
            // selected color.
            child.gameObject.transform.Find("Button").GetComponent<Image>().color = child.gameObject == button ? OtherGameDataController.mainBtnSelectedColor : OtherGameDataController.mainBtnUnSelectedColor;
        }

        // update
        updateFAQDetailView();
    }

    Vector3 getPosition(int startingY, float YIncrement, int count)
    {
        int newCount = count;
        Vector3 position = new Vector3(0, startingY + (YIncrement * newCount), 0);
        return position;
    }
}
