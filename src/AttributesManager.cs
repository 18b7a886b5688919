/*
 * Keeps one AttributesManager alive across scene loads. The first instance parses the attribute
 * JSON from Resources into AttributeData, then passes each artifact attribute to LoadAttribute.
 */
using UnityEngine;

public partial class AttributesManager : MonoBehaviour
{
    public static AttributesManager ATRM;

    public AttributeData AttributeData;

    private void Awake()
    {
        MakeThisTheOnlyGameManager();
    }

    void MakeThisTheOnlyGameManager()
    {
        if (ATRM == null)
        {
            DontDestroyOnLoad(gameObject);
            ATRM = this;

            // Loading runs only for the first instance, so the data is read once per run.
            LoadAttributesData();
        }
        else if (ATRM != this)
        {
            // A later duplicate destroys its whole GameObject, so only the first manager survives.
            Destroy(gameObject);
        }
    }

    // 런타임 매니저 속성들의 초기 셋팅. 게임 시작시 실행됨
    public void LoadAttributesData()
    {
        var jsonItems = Resources.Load("GameData/Attribute/AttributesData").ToString();
        // The result is stored through ATRM, so calling this on any instance fills the singleton's
        // data.
        ATRM.AttributeData = JsonUtility.FromJson<AttributeData>(jsonItems);

        foreach (var _att in ATRM.AttributeData.ArtifactAttributes)
        {
            LoadAttribute(_att);
        }
    } 
}
