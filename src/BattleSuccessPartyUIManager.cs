/*
 * Walks every party member to the right when the success screen starts and has about one in ten of
 * them show a random success emote.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleSuccessPartyUIManager : MonoBehaviour
{
    public List<GameObject> characters;

    void Start()
    {
        foreach (GameObject item in this.characters)
        {
            // The target is 150 local units to the right, passed with a duration of 2 and the
            // "isWalking" flag.
            StartCoroutine(SpriteManager.MoveSpirteTo(item, new Vector3(item.transform.localPosition.x + 150, item.transform.localPosition.y, item.transform.localPosition.z), 2f, "isWalking", true));
            if(Random.value < 0.1f){
                StartCoroutine(emoteCharacter(item.GetComponent<CharacterManager>()));
            }
        }
    }

    /// <summary>
    /// Shows the emote at once, then yields one frame.
    /// </summary>
    public System.Collections.IEnumerator emoteCharacter(CharacterManager character)
    {
        character.showRandomSuccessEmote();
        yield return null;
    }
}
