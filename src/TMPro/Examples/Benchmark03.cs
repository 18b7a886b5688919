/*
 * Start spawns NumberOfNPC yellow "@" labels at the origin, centred and at font size 96. A
 * SpawnType of 0 builds each one with a TextMeshPro component; any other value uses a legacy
 * TextMesh drawn with TheFont.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {
        public int SpawnType;
        public int NumberOfNPC = 12;
        public Font TheFont; 
         

        void Awake()
        {
        }


        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMeshPro tp = go.AddComponent<TextMeshPro>();
                    tp.alignment = TextAlignmentOptions.Center;
                    tp.fontSize = 96;
                    tp.text = "@";
                    tp.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh tm = go.AddComponent<TextMesh>();
                    // This branch needs TheFont assigned. Its material goes on the renderer as
                    // well as the font being set, so glyphs draw from that font's texture.
                    tm.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    tm.font = TheFont;
                    tm.anchor = TextAnchor.MiddleCenter;
                    tm.fontSize = 96;
                    tm.color = new Color32(255, 255, 0, 255);
                    tm.text = "@";
                }
            }
        }
  
    }
}
