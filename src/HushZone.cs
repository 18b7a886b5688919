using UnityEngine;

/// <summary>
/// HUSH_ZONE: a zone that lies inert on the party's ground until detonate(); from then on every
/// character inside it is silenced until it leaves. A zone set movingLeftRight travels to
/// destination (local position) and back to where it started, over and over.
/// </summary>
public class HushZone : TriggerZone
{
    public bool movingLeftRight;
    public Vector3 destination;
    public float moveSpeed = 100f;

    private bool isDetonated;
    private Vector3 origin;

    public void detonate()
    {
        isDetonated = true;
        origin = transform.localPosition;
        foreach (Character character in charactersInside)
        {
            OnCharacterEnter(character);
        }
    }

    public override void Update()
    {
        // The lifetime only starts counting once the zone is live.
        if (!isDetonated)
        {
            return;
        }

        base.Update();

        if (movingLeftRight)
        {
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, destination, moveSpeed * Time.deltaTime);
            if (transform.localPosition == destination)
            {
                destination = origin;
                origin = transform.localPosition;
            }
        }
    }

    public override void OnCharacterEnter(Character enteredCharacter)
    {
        if (isDetonated)
        {
            enteredCharacter.AddOngoingEffect(SkillDataController.getSilenceEffect(-1f, false), false);
        }
    }

    public override void OnCharacterExit(Character exitedCharacter)
    {
        if (isDetonated)
        {
            exitedCharacter.removeAllEffectByKey("SILENT", true);
        }
    }
}
