/*
 * Sets the animator's Hovered flag while the mouse is over this object, if an animator is
 * assigned.
 */
using UnityEngine;

public class LevelDescriptionLootItem : MonoBehaviour {
	public Animator animator;

	public void OnMouseEnter(){

		if(this.animator){
			this.animator.SetBool("Hovered", true);
		}

	}

	public void OnMouseExit(){
		if(this.animator){
			this.animator.SetBool("Hovered", false);
		}
	}
}
