using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog box of a scene. A dialog is a localization key: its pages are the texts of
/// KEY_1, KEY_2 ... in order, or the text of KEY itself when it has no numbered pages (the key
/// shows as it is when nothing holds it). nextDialog (the dialog box's click) turns the page and
/// ends the dialog after the last one. Ending it closes the box and runs OnDialogEnd once; both
/// handlers are cleared then, so the next dialog starts with none.
/// </summary>
public class DialogManager : MonoBehaviour
{
    public static DialogManager DDM;

    public GameObject DialogCanvas;
    public Text DialogText;
    /// <summary>
    /// Shown only while OnActionButton1Pressed is set; its click calls actionButton1.
    /// </summary>
    public GameObject ActionButton1;

    public bool isInDialog;
    public Action OnDialogEnd;
    public Action OnActionButton1Pressed;

    private List<string> pages = new List<string>();
    private int pageIndex;

    void Awake()
    {
        DDM = this;
        DialogCanvas.SetActive(false);
    }

    public void showDialog(string dialogKey)
    {
        pages = getDialogPages(dialogKey);
        pageIndex = 0;
        isInDialog = true;
        DialogCanvas.SetActive(true);
        ActionButton1.SetActive(OnActionButton1Pressed != null);
        DialogText.text = pages[pageIndex];
    }

    public void nextDialog()
    {
        if (!isInDialog)
        {
            return;
        }
        pageIndex++;
        if (pageIndex >= pages.Count)
        {
            endDialog();
            return;
        }
        DialogText.text = pages[pageIndex];
    }

    public void actionButton1()
    {
        if (isInDialog && OnActionButton1Pressed != null)
        {
            OnActionButton1Pressed();
        }
    }

    public void endDialog()
    {
        if (!isInDialog)
        {
            return;
        }
        isInDialog = false;
        DialogCanvas.SetActive(false);

        Action onEnd = OnDialogEnd;
        OnDialogEnd = null;
        OnActionButton1Pressed = null;
        if (onEnd != null)
        {
            onEnd();
        }
    }

    private static List<string> getDialogPages(string dialogKey)
    {
        List<string> result = new List<string>();
        string text;
        for (int i = 1; tryGetLocalizedText(string.Format("{0}_{1}", dialogKey, i), out text); i++)
        {
            result.Add(text);
        }
        if (result.Count == 0)
        {
            result.Add(tryGetLocalizedText(dialogKey, out text) ? text : dialogKey);
        }
        return result;
    }

    private static bool tryGetLocalizedText(string key, out string text)
    {
        text = null;
        if (LocalizationManager.LOCM == null)
        {
            return false;
        }
        return LocalizationManager.LOCM.localizedText.TryGetValue(key, out text)
            || LocalizationManager.LOCM.enUSText.TryGetValue(key, out text);
    }
}
