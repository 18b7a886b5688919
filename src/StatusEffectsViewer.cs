using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the effects of a battlefield object that is not a character (a lightning orb, a dropped
/// potion): one status icon per effect. Its owner counts the effects' durations down; once one runs
/// out, the viewer removes it and runs its end handlers, so the owner reacts to the end of the
/// effect.
/// </summary>
public class StatusEffectsViewer : MonoBehaviour
{
    public List<EffectData> currentEffects = new List<EffectData>();
    public GameObject StatusIconPrefab;

    public void addStatusEffect(EffectData effect)
    {
        currentEffects.Add(effect);

        GameObject statusIcon = Instantiate(StatusIconPrefab, transform);
        Transform iconImage = statusIcon.transform.Find("Solid");
        if (iconImage != null && iconImage.GetComponent<Image>() != null)
        {
            iconImage.GetComponent<Image>().sprite = effect.EffectIcon;
        }
        effect.StatusIcon = statusIcon;
    }

    public void removeAllStatusEffect()
    {
        foreach (EffectData effect in currentEffects)
        {
            if (effect.StatusIcon != null)
            {
                Destroy(effect.StatusIcon);
            }
        }
        currentEffects.Clear();
    }

    void Update()
    {
        // A copy is walked, because an end handler may add or remove effects.
        foreach (EffectData effect in new List<EffectData>(currentEffects))
        {
            if (effect.isPermanent || effect.currentDuration > 0)
            {
                continue;
            }

            currentEffects.Remove(effect);
            if (effect.StatusIcon != null)
            {
                Destroy(effect.StatusIcon);
            }
            if (effect.OnEndEffect != null)
            {
                effect.OnEndEffect(null, new List<EnemyContainer>(), new List<Character>(), null, effect);
            }
        }
    }
}
