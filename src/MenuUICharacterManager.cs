/*
 * Wanders a menu character left and right inside a rect and sometimes plays an idle emote.
 * OnEnable works out the horizontal limit and starts two coroutines. One picks a new target x
 * every 7–16 seconds and flips the character to face it. The other rolls for an emote. Update
 * steps the transform toward the shared targetPos each frame and switches the animator between
 * walk and idle, with isOn holding the last state sent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MenuUICharacterManager : MonoBehaviour
{
    public GameObject attachedCharacter;
    public Animator attachedCharacterAnimator;
    public RectTransform moveLimite;
    /// <summary>
    /// Half the width of moveLimite, so targets fall within ±widthLimite of the parent's local
    /// origin; a 600-wide rect gives x between -300 and 300.
    /// </summary>
    private float widthLimite;
    public bool isOn = false;

    public Vector3 targetPos = new Vector3();
    private void OnEnable()
    {
        widthLimite = moveLimite.sizeDelta.x / 2;
        targetPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        StartCoroutine(moveCharacter(attachedCharacter));
        StartCoroutine(emoteCharacter(attachedCharacter));
    }

    void OnDisable()
    {
        StopAllCoroutines();
        targetPos = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        attachedCharacter.GetComponent<CharacterManager>().clearAllEmotes();
    }

    void Update()
    {
        RandomMove();
    }

    public void RandomMove()
    {
        if (transform.localPosition != targetPos) {
            // isOn makes the walk trigger and the idle trigger fire once per change of state
            // rather than every frame.
            if (!isOn) {
                isOn = true;
                attachedCharacterAnimator.SetTrigger("isWalking");
                attachedCharacterAnimator.SetBool("isWalking", true);
            }
            // Each step moves 80–130 divided by 400, so 0.2 to 0.325 local units per Update call.
            // MoveTowards never overshoots, so the position ends up equal to targetPos and the
            // idle branch then runs.
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, targetPos, Random.Range(80f, 130f) / 400);
        }
        else {
            if (isOn) {
                isOn = false;
                attachedCharacterAnimator.SetBool("isWalking", false);
                attachedCharacterAnimator.SetTrigger("idle_1");
            }

        }
    }

    public IEnumerator moveCharacter(GameObject character){
        yield return new WaitForSeconds(Random.Range(1, 2));
        while(true){
            float randomX = Random.Range(-widthLimite, widthLimite);
            targetPos = new Vector3(randomX, transform.localPosition.y, transform.localPosition.z);

            if(targetPos.x >= transform.localPosition.x){
                transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }else if(targetPos.x < transform.localPosition.x){
                transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            }


            yield return new WaitForSeconds(Random.Range(7, 17));
        }
    }

    public IEnumerator emoteCharacter(GameObject character){
        yield return new WaitForSeconds(5);
        while(true){
            if (Random.value < 0.3f) {
                attachedCharacter.GetComponent<CharacterManager>().showRandomIdleEmote();
            }
            yield return new WaitForSeconds(Random.Range(13, 18));
        }
    }
}
