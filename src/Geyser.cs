/*
 * Warns of an eruption three times, one second apart, by spawning a hint effect and optionally
 * playing a hint sound. It then spawns an impact effect and calls confirmDeath on every character
 * in a box of the given size centred on the object. startErupt starts the coroutine and keeps its
 * handle in eruptCO. The coroutine sets eruptCO back to null when it ends, so a non-null value
 * means an eruption is still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Geyser : MonoBehaviour
{
    public IEnumerator eruptCO;
    // Det her er den range som det rammer
    public Vector2 size = new Vector2(0.7f, 2f);
    public LayerMask characterLayer;

    public void startErupt(bool playAudio = true)
    {
        eruptCO = startEruptCO(playAudio);
        StartCoroutine(eruptCO);
    }

    IEnumerator startEruptCO(bool playAudio = true)
    {
        for( int i = 0; i < 3; i++)
        {
            SpriteManager.SPM.SpawnVFXInterface(this.transform, SpriteManager.SPM.VFX_COMMON_CHARACTER_POISON_MAGMA_HINT, 1, null, -999, -999, -999, -999, -999, true);
            if(playAudio)
                AudioManager.PlayOneShotAudio("OTHER_GEYSER_HINT");
            yield return new WaitForSeconds(1);
        }
        SpriteManager.SPM.SpawnVFXInterface(this.transform, SpriteManager.SPM.VFX_COMMON_CHARACTER_POISON_MAGMA_IMPACT, 1, null, -999, -999, -999, -999, -999, true);
        // The box is not rotated, and only colliders on characterLayer are returned.
        Collider2D[] hitCharacters = Physics2D.OverlapBoxAll(this.transform.position, size, 0, layerMask: characterLayer);
        foreach(Collider2D characterCollider in hitCharacters)
        {
            CharacterManager character = characterCollider.GetComponent<CharacterManager>();
            if (character != null)
            {
                character.attachedCharacter.confirmDeath();
            }
            // The erupt sound plays once for each collider found, even one without a
            // CharacterManager, and never plays when nothing is hit.
            if (playAudio)
                AudioManager.PlayOneShotAudio("OTHER_GEYSER_ERUPT");
        }
        eruptCO = null;
        yield break;
    }

    // Visualisere den range som det rammer i Scenen (koden virker uden denne funktion)
    void OnDrawGizmosSelected()
    {
        Gizmos.DrawWireCube(transform.position, size);
    }
}
