/*
 * Sets the text of a Text or TextMeshProUGUI on the same GameObject from localization keys
 * resolved by LocalizationManager. This happens whenever the component is enabled or a different
 * key list is assigned, and a non-empty localizedKeyOverride replaces the list with that single
 * key.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LocalizedText : MonoBehaviour
{
    [SerializeField]
    private List<string> m_localizedKeys = new List<string>();

    public string localizedKeyOverride;

    public List<string> localizedKeys
    {
        get { return m_localizedKeys; }
        set
        {
            // The comparison is by reference, so assigning the same list instance does not
            // refresh.
            if (m_localizedKeys == value)
                return;
            m_localizedKeys = value;
            refresh();

        }
    }

    public void OnEnable()
    {
        refresh();
    }

    private void refresh()
    {
        List<string> final_keys_list = localizedKeys;
        
        // for some GameObject with a text elements that we can't add this script to ,for example Boss atlas row text
        if (localizedKeyOverride != null && localizedKeyOverride != string.Empty)
        {
            List<string> temp = new List<string>();
            temp.Add(localizedKeyOverride);
            final_keys_list = temp;
        }

        string temp_final_string = LocalizationManager.getFinalStringFromLocalizedKey(final_keys_list);

        // An empty result leaves the current text unchanged; a Text component takes priority over
        // TextMeshProUGUI.
        if (temp_final_string != string.Empty)
        {
            if(this.gameObject.GetComponent<Text>() != null)
            {
                this.gameObject.GetComponent<Text>().text = string.Format(temp_final_string);
            }
            else if (this.gameObject.GetComponent<TMPro.TextMeshProUGUI>() != null)
            {
                this.gameObject.GetComponent<TMPro.TextMeshProUGUI>().text = string.Format(temp_final_string);
            }
        }
    }
}
