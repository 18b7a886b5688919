// Stand-in for LootItemSpriteEdgeParticle (asset-store effect): fits particles to the edge of the loot's sprite;
// here it takes the sprite whose edge the particles follow.
using UnityEngine;

public class LootItemSpriteEdgeParticle : MonoBehaviour
{
    private Sprite edgeSprite;

    public void UpdateShape()
    {
        SpriteRenderer sr = GetComponentInChildren<SpriteRenderer>();
        edgeSprite = sr != null ? sr.sprite : null;
    }
}
