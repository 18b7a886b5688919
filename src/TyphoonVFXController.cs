/*
 * Moves the object back and forth along local x between minX and maxX and destroys it once
 * selfDestructTime seconds have passed. In the last 0.4 seconds it fires the Disappear animation
 * trigger.
 */
using UnityEngine;

public class TyphoonVFXController : MonoBehaviour
{
    public float minX;
    public float maxX;
    public float currentDirection;
    public float speed = 100f;
    public float selfDestructTime = 5f;

    // Update is called once per frame
    void Update()
    {
        // A paused game freezes both the countdown and the movement.
        if (Time.timeScale == 0) return;
        selfDestructTime -= Time.deltaTime;
        if (selfDestructTime <= 0)
        {
            Destroy(this.gameObject);
            return;
        }
        else if(selfDestructTime < 0.4f)
        {
            // The trigger is set again on every frame during the last 0.4 seconds.
            this.GetComponent<Animator>().SetTrigger("Disappear");
        }

        // A value of 0 means heading toward maxX, and any other value heads toward minX.
        if (currentDirection == 0)
        {
            // speed is a step per frame, not scaled by deltaTime. With the default of 100, the
            // target is reached in one frame unless it is more than 100 units away.
            this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, new Vector3(maxX, this.transform.localPosition.y, this.transform.localPosition.z), speed);
            // Exact equality works here because MoveTowards returns the target itself once it is
            // within one step.
            if (this.transform.localPosition.x == maxX)
            {
                currentDirection = -1;
            }
        }
        else
        {
            this.transform.localPosition = Vector3.MoveTowards(this.transform.localPosition, new Vector3(minX, this.transform.localPosition.y, this.transform.localPosition.z), speed);
            if (this.transform.localPosition.x == minX)
            {
                currentDirection = 0;
            }
        }
    }

}
