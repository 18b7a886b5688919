/*
 * Handles the fire particle system's collisions: for each callback it fetches the hit events
 * against the struck object, starts camera shakes and reports one impact to the skill data
 * controller.
 */
using System.Collections.Generic;
using UnityEngine;


public class CataclysmParticleManager : MonoBehaviour
{
    public ParticleSystem cataFireParticle;
    private List<ParticleCollisionEvent> collisionEvents;

    // Use this for initialization

    void Start()
    {
        collisionEvents = new List<ParticleCollisionEvent>();
    }
    void OnParticleCollision(GameObject other)
    {
        // Reuses the list created in Start, filling it with the hits on other.
        cataFireParticle.GetCollisionEvents(other, collisionEvents);
        CameraManager.shakeCameraOnce(false);
        for (int i = 0; i < collisionEvents.Count; i++)
        {
            EmitAtLocation(collisionEvents[i]);
        }

        SkillDataController.OnParticleImpact_Cataclysm();
    }

    void EmitAtLocation(ParticleCollisionEvent particleCollisionEvent)
    {
        StartCoroutine(CameraManager.shakeCameraOnce(true));

    }


    // Update is called once per frame
    void Update()
    {

    }
}
