/*
 * Keeps the prefab, canvas, overlay and icon references a level-select screen uses, and calls
 * buildGuardiansLevels each time the object is enabled; that method's body is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GuardiansLevelUIManager : MonoBehaviour
{
    private List<GameObject> LevelBtns = new List<GameObject>();
    public GameObject LevelBtnPrefab;
    public GameObject LevelUIFrontCanvas;
    public GameObject LockedOverlay;
    public ScreenManager ScreenManager;
    public Sprite LevelCompletionIcon_COMPLETE;
    public Sprite LevelCompletionIcon_INCOMPLETE;

    void OnEnable()
    {
        buildGuardiansLevels();
    }

    public void buildGuardiansLevels()
    {
    }
}
