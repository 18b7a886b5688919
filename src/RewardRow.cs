/*
 * Holds the sprite, colors, text, particle and prefab used for one reward row.
 */
using UnityEngine;

public class RewardRow
{
	public Sprite LeftImage;
	public Color32 LeftImageColor = new Color32(255, 255, 255, 255);
	public GameObject Particle;
	public string Text;
	public Color32 TextColor = new Color32(255, 255, 255, 255);

	public GameObject prefab;
}
