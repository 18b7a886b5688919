/*
 * Places room cards on a depth floor's UI and slides its characters in. pickSpawnPoint picks a
 * free horizontal slot for a room and returns a SpawnInfo holding the container name, centre x and
 * padded width. Refresh reads the SpawnInfos in currentFloor.spawnedObject and passes each to
 * SpawnAndDisplayDepthRoom. That method instantiates the room prefab under the named container and
 * gives the card this manager's camera, managers and tooltip controller. Entrance and Exit rooms
 * use their own container lists; every other room type uses spawnAreaRTs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DepthFloorUIManager : MonoBehaviour {
    public DepthFloor currentFloor;
    public Camera cam;
    public DepthUIManager DepthUIManager;
    public GUIController ToolTipController;
    public WorldUIManager WorldUIManager;
    public List<GameObject> characters = new List<GameObject>();
    public List<RectTransform> spawnAreaRTs = new List<RectTransform>();
    public List<RectTransform> entranceSpawnRTs = new List<RectTransform>();
    public List<RectTransform> exitSpawnRTs = new List<RectTransform>();

    /// <summary>
    /// Each enable moves every character 50 local units right of where it stands now over 0.5
    /// seconds, so the offset adds up across repeated enables.
    /// </summary>
    void OnEnable() {
        foreach (GameObject g in characters) {
            StartCoroutine(SpriteManager.MoveSpirteTo(
                g,
                new Vector3(
                    g.transform.localPosition.x + 50,
                    g.transform.localPosition.y,
                    g.transform.localPosition.z
                ),
                0.5f,
                "isWalking",
                true
            ));
        }
    }

    /// <summary>
    /// A SpawnInfo whose container name matches nothing makes SpawnAndDisplayDepthRoom return null,
    /// and that spawn is left out.
    /// </summary>
    public void Refresh() {
        foreach (SpawnInfo spawnInfo in currentFloor.spawnedObject) {
            SpawnAndDisplayDepthRoom(spawnInfo);
        }
        foreach (RectTransform rt in spawnAreaRTs) {
            // Hides the row holding an empty ordinary spawn area, except the row named
            // "DONOT_RENAME_GroundFloor", which stays visible even when empty.
            if (rt.transform.childCount == 0 && rt.transform.parent.name != "DONOT_RENAME_GroundFloor") {
                rt.transform.parent.gameObject.SetActive(false);
            }
        }
    }

    public GameObject SpawnAndDisplayDepthRoom(SpawnInfo spawnInfo) {
        GameObject roomPrefab = DepthDataManager.DDM.getRoomPrefabByRoomType(spawnInfo.depthRoom);
        List<RectTransform> spawnRTs = this.spawnAreaRTs;
        if (spawnInfo.depthRoom.roomType == DepthRoom.RoomType.Entrance) {
            spawnRTs = this.entranceSpawnRTs;
        } else if (spawnInfo.depthRoom.roomType == DepthRoom.RoomType.Exit) {
            spawnRTs = this.exitSpawnRTs;
        }
        Transform spawnAreaTransform = spawnRTs.Find(rt => rt.gameObject.name == spawnInfo.parentTransformName);

        if (spawnAreaTransform == null) {
            return null;
        }

        GameObject depthRoomObj = Instantiate(roomPrefab, spawnAreaTransform);
        RectTransform depthRoomRT = depthRoomObj.GetComponent<RectTransform>();

        // Only x comes from the SpawnInfo, as a centre relative to the container; y and z keep the
        // prefab's values.
        depthRoomObj.transform.localPosition = new Vector3(
            spawnInfo.x,
            depthRoomObj.transform.localPosition.y,
            depthRoomObj.transform.localPosition.z    
        );

        

        // These references are set before Setroom because Setroom refreshes the card, which builds
        // its tooltip from cam and ToolTipController.
        DepthRoomCardUI depthRoomCardUI = depthRoomObj.GetComponent<DepthRoomCardUI>();
        depthRoomCardUI.cam = this.cam;
        depthRoomCardUI.DepthUIManager = this.DepthUIManager;
        depthRoomCardUI.ToolTipController = this.ToolTipController;
        depthRoomCardUI.ModalCanvas = this.WorldUIManager.ModalCanvas;
        depthRoomCardUI.Setroom(spawnInfo.depthRoom);

        spawnInfo.depthRoom.roomObj = depthRoomObj;

        return depthRoomObj;
    }

    /// <summary>
    /// Collects every slot, across the category's containers, that does not overlap an earlier pick
    /// in the same container, then returns one at random, or null if none fit. The prefab supplies
    /// only its scaled size.
    /// </summary>
    public SpawnInfo pickSpawnPoint(DepthRoom depthRoom, GameObject depthRoomPrefabObj, List<SpawnInfo> pickedSpawnPoints) {
        RectTransform rt = depthRoomPrefabObj.GetComponent<RectTransform>();

        float width = rt.rect.width;

        List<SpawnInfo> possibleSpawnPoints = new List<SpawnInfo>();
        List<RectTransform> spawnRTs = this.spawnAreaRTs;
        if (depthRoom.roomType == DepthRoom.RoomType.Entrance) {
            spawnRTs = this.entranceSpawnRTs;
        } else if (depthRoom.roomType == DepthRoom.RoomType.Exit) {
            spawnRTs = this.exitSpawnRTs;
        }


        float padding = 30;
        // For example, a card 170 wide at scale 1 gives a slot width of 200, and this padded value
        // is what SpawnInfo.width stores.
        float newWidth = rt.rect.width * rt.transform.localScale.x + padding;
        float newHeight = rt.rect.height * rt.transform.localScale.y;

        // Entrance and Exit skip the search and sit at x 0 in the first container of their list.
        if (depthRoom.roomType == DepthRoom.RoomType.Entrance || depthRoom.roomType == DepthRoom.RoomType.Exit) {
            SpawnInfo spawnInfo = new SpawnInfo(depthRoom, spawnRTs[0].name, 0f, newWidth);
            return spawnInfo;
        }
        foreach (RectTransform parentRT in spawnRTs) {

            int tries = 0;

            // Candidates step by one slot width from the leftmost centre that fits. A 1000-wide
            // container with 200-wide slots gives minx -400 and maxx 400, so x is -400, -200, 0
            // and 200; 400 fails the strict test.
            float minx = -parentRT.GetComponent<RectTransform>().rect.width /2  + newWidth / 2;
            float maxx = parentRT.GetComponent<RectTransform>().rect.width / 2 - newWidth / 2;

            while (newWidth * tries + minx < maxx) {

                float x = newWidth * tries + minx;


                bool valid = true;
                foreach (SpawnInfo sp in pickedSpawnPoints) {
                    if (parentRT.name == sp.parentTransformName) {
                        float px1 = x - newWidth / 2;
                        float pw1 = x + newWidth / 2;
                        float px2 = sp.x - sp.width / 2;
                        float pw2 = sp.x + sp.width / 2;


                        // Cards whose edges only touch do not count as overlapping.
                        if (doIntersect(px1, pw1 , px2, pw2) && !Mathf.Approximately(pw1, px2) && !Mathf.Approximately(px1, pw2)) {
                            valid = false;
                            break;
                        };
                    }
                }

                if (valid) {
                    SpawnInfo spawnInfo = new SpawnInfo(depthRoom, parentRT.name, x, newWidth);
                    possibleSpawnPoints.Add(spawnInfo);
                }

                tries += 1;

                // Caps each container at 51 candidates; with a zero slot width, x would never
                // advance.
                if (tries > 50) {
                    Debug.Log("OVERFLOW");
                    break;
                }
            } 
        }

        if(possibleSpawnPoints.Count == 0) {
            return null;
        }

        SpawnInfo randomSpawnpoint = possibleSpawnPoints[UnityEngine.Random.Range(0, possibleSpawnPoints.Count)];
        return randomSpawnpoint;
    }

    /// <summary>
    /// Returns true when an endpoint of either interval lies inside the other, which covers
    /// containment. Touching counts here: [-50,50] and [50,150] intersect, and pickSpawnPoint then
    /// excuses that case.
    /// </summary>
    static bool doIntersect(float p1, float q1, float p2, float q2) {
        if (onSegment(p1, p2, q1)) return true;
        if (onSegment(p1, q2, q1)) return true;
        if (onSegment(p2, p1, q2)) return true;
        if (onSegment(p2, q1, q2)) return true;
        return false;
    }

    static bool onSegment(float pX, float qX, float rX) {
        if (qX <= Math.Max(pX, rX) && qX >= Math.Min(pX, rX))
            return true;

        return false;
    }
}
