using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Handles the falling star hitting something: one explosion, one shake, one impact report, then
/// the skill object is removed.
/// </summary>
public class StarcallParticleManager : MonoBehaviour
{
    public float castTimeSpent = 0;
    public ParticleSystem starcallParticle;
    public ParticleSystem starcallImpactParticle;
    private List<ParticleCollisionEvent> collisionEvents;

    // Start is called before the first frame update
    void Start()
    {
        collisionEvents = new List<ParticleCollisionEvent>();
    }

    void OnParticleCollision(GameObject other) {
        ParticlePhysicsExtensions.GetCollisionEvents(starcallParticle, other, collisionEvents);
        CameraManager.shakeCameraOnce(false);
        

		// Breaks after the first event, so one collision spawns at most one explosion.
		for (int i = 0; i < collisionEvents.Count; i++) {
			EmitAtLocation(collisionEvents[i]);
            break;
        }

        SkillDataController.OnParticleImpact_StarCall(this.castTimeSpent);

        // Removes the whole skill object; the explosion was moved to the grandparent so it
        // survives this.
        Destroy(this.transform.parent.gameObject);
    }

    private void EmitAtLocation(ParticleCollisionEvent particleCollisionEvent) {

        StartCoroutine(CameraManager.shakeCameraOnce(true)); //shake more if it's the ground

        ParticleSystem explosion = Instantiate(starcallImpactParticle, particleCollisionEvent.intersection, Quaternion.identity);
        AudioSource source = explosion.GetComponent<AudioSource>();
        if(source){
            // Uses the saved SFX level, or 0.6 when none is stored.
            source.volume = PlayerPrefs.HasKey(OtherGameDataController.SFX_LEVEL) ? PlayerPrefs.GetFloat(OtherGameDataController.SFX_LEVEL) : 0.6f;
        }
        
        explosion.transform.SetParent(transform.parent.parent, true);// UI elements use different hierarchy from sprites (double parent b/c the skill acitve is the middle parent)
		// Scale is reset after reparenting so the explosion keeps unit scale under its new parent.
		explosion.transform.localScale = new Vector3(1, 1, 1);
	}


    // Update is called once per frame
    void Update()
    {
        
    }
}
