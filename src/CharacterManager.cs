/*
 * Drives a 2D character's physics movement, landing detection, crouching and jumping, along with
 * sprite flipping, a horizontal jitter effect, skill animation timing and temporary emote icons.
 * On each physics step, FixedUpdate checks for ground, fires landing effects and feeds
 * horizontalMove into Move, which also sets the attached Character's canAttack. Skill coroutines
 * fire an animator trigger, wait, then start the damage coroutine the caller passed in. Emotes are
 * spawned under EmotesContainer and destroyed after a delay, and a cooldown holds back the nervous
 * emote. TrioCraftingRow is a separate plain data holder.
 */
using UnityEngine;
using UnityEngine.Events;

public class CharacterManager : MonoBehaviour
{
	[SerializeField] private bool m_AirControl;
	[SerializeField] private LayerMask m_WhatIsGround;
	[SerializeField] private Transform m_GroundCheck;
	[SerializeField] private Transform m_CeilingCheck;
	[SerializeField] private Collider2D m_CrouchDisableCollider;
	public GameObject sprites;
	private const float k_GroundedRadius = .2f;
	private const float k_CeilingRadius = .2f;
	[SerializeField] private float m_JumpForce = 400f;
	[Range(0, 1)] [SerializeField] private float m_CrouchSpeed = .36f;
	[Range(0, .3f)] [SerializeField] private float m_MovementSmoothing = .05f;
	public bool m_Grounded = true;
	public bool m_FacingRight = true;
	private Rigidbody2D m_Rigidbody2D;
	/// <summary>
	/// SmoothDamp's running velocity, which must persist between Move calls for the smoothing to
	/// work.
	/// </summary>
	private Vector3 m_Velocity = Vector3.zero;
	public GameObject PS_Jump_PuffPrefab;
	public Character attachedCharacter;
	public GameObject ParticleContainer;
	public float horizontalMove = 0f;

	[Header("Events")]
	[Space]
	public UnityEvent OnLandEvent;
	[System.Serializable] public class BoolEvent : UnityEvent<bool> { }
	public BoolEvent OnCrouchEvent;
	private bool m_wasCrouching = false;

	private void Awake()
	{
		m_Rigidbody2D = GetComponent<Rigidbody2D>();
		if (OnLandEvent == null)
			OnLandEvent = new UnityEvent();
		if (OnCrouchEvent == null)
			OnCrouchEvent = new BoolEvent();
	}

	// shake
	Vector3 originPosition;
	Quaternion originRotation;
	float shake_decay = 0.007f;
	float temp_shake_intensity = 0;

	public GameObject EmotesContainer;
	public GameObject EmotesPrefab;
	/// <summary>
	/// Seconds left before a NERVOUS emote may show again; Update counts it down and clamps it to
	/// exactly 0, the value showEmote tests for.
	/// </summary>
	public float healthNervousEmoteCD;

	private void FixedUpdate()
	{
		bool wasGrounded = m_Grounded;
		m_Grounded = false;
		// Any ground-layer collider within 0.2 units of the ground check counts as ground, except
		// this object's own collider.
		Collider2D[] colliders = Physics2D.OverlapCircleAll(m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
		for (int i = 0; i < colliders.Length; i++)
		{
			if (colliders[i].gameObject != gameObject)
			{
				m_Grounded = true;
				// Landing effects run only on the step where the character goes from airborne to
				// grounded.
				if (!wasGrounded)
				{
					SpriteManager.SPM.SpawnVFXInterface(gameObject.transform.Find("ParticleContainer"), PS_Jump_PuffPrefab,1.0f);
					AudioManager.PlayOneShotAudio("CHARACTER_LAND");
					OnLandEvent.Invoke();
				}

			}
		}
		if (attachedCharacter != null)
			{
				// For example, input 1, speed 5 and a 0.02 timestep give move 0.1, which Move
				// turns into a target x velocity of 1.
				this.Move((horizontalMove*attachedCharacter.movementSpd)*Time.fixedDeltaTime, false, false);
				// Attacking is allowed only while there is no horizontal input.
				attachedCharacter.canAttack = horizontalMove == 0;
			}
	}

	void Update()
	{
		if (temp_shake_intensity > 0)
		{
			// Jitters only x around the position stored by Shake; intensity drops by 0.007 each
			// frame, so the default 0.17 lasts 25 frames.
			transform.position = new Vector3(originPosition.x + Random.insideUnitSphere.x * temp_shake_intensity, originPosition.y,originPosition.z);
			temp_shake_intensity -= shake_decay;
		}

		if (healthNervousEmoteCD > 0f) {
			healthNervousEmoteCD -= Time.deltaTime;
			if (healthNervousEmoteCD < 0f) {
				healthNervousEmoteCD = 0f;
			}
		}
	}

	public void Move(float move, bool crouch, bool jump)
	{
		// Skips movement only when the character is both stunned and feared.
		if (attachedCharacter != null && attachedCharacter.isStunned && attachedCharacter.isFeared) {
			return;
		}
			if (!crouch)
			{
				// Anything overlapping the ceiling check forces a crouch, so the character cannot
				// stand up into a ceiling.
				if (Physics2D.OverlapCircle(m_CeilingCheck.position, k_CeilingRadius, m_WhatIsGround))
				{
					crouch = true;
				}
			}

			if (m_Grounded || m_AirControl)
			{
				if (crouch)
				{
					// Crouch events fire only when the crouch state changes, not on every call.
					if (!m_wasCrouching)
					{
						m_wasCrouching = true;
						OnCrouchEvent.Invoke(true);
					}
					// With the default crouch speed, a move of 1.0 becomes 0.36.
					move *= m_CrouchSpeed;
					if (m_CrouchDisableCollider != null)
						m_CrouchDisableCollider.enabled = false;
				} else
				{
					if (m_CrouchDisableCollider != null)
						m_CrouchDisableCollider.enabled = true;

					if (m_wasCrouching)
					{
						m_wasCrouching = false;
						OnCrouchEvent.Invoke(false);
					}
				}
				// Only the horizontal velocity is steered; vertical velocity is kept so gravity
				// and jumps are not overridden.
				Vector3 targetVelocity = new Vector2(move * 10f, m_Rigidbody2D.velocity.y);
				m_Rigidbody2D.velocity = Vector3.SmoothDamp(m_Rigidbody2D.velocity, targetVelocity, ref m_Velocity, m_MovementSmoothing);

				if (move > 0 && !m_FacingRight)
				{
					Flip();
				}
				else if (move < 0 && m_FacingRight)
				{
					Flip();
				}
			}

			// Velocity is zeroed before the upward force so each jump starts from rest; clearing
			// grounded stops a second jump in the same step.
			if (m_Grounded && jump)
			{
				m_Rigidbody2D.velocity = new Vector3();
				m_Grounded = false;
				m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
			}
	}

	public void Shake(float intensity = .17f)
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		temp_shake_intensity = intensity;
	}

	/// <summary>
	/// Only the sprites object is mirrored; this object's own transform and rigidbody are left
	/// unchanged.
	/// </summary>
	public void Flip()
	{
		m_FacingRight = !m_FacingRight;
		Vector3 Scaler = sprites.transform.localScale;
		Scaler.x *= -1;
		sprites.transform.localScale = Scaler;
	}

	/// <summary>
	/// With jump, the character jumps if grounded, gravity drops to 0.25 at 0.2 s, the damage
	/// coroutine starts at 0.5 s, and gravity becomes 1.3 at 1.3 s. Without jump, damage starts 0.3
	/// s after the trigger.
	/// </summary>
	public System.Collections.IEnumerator RapidShotAnimation(System.Collections.IEnumerator damageCoroutine, bool jump = true)
	{
		if (jump) {
			GetComponent<CharacterManager>().Move(0f, false ,true);
			this.gameObject.GetComponent<Animator>().SetTrigger("skill"); 
			yield return new WaitForSeconds(.2f);
			GetComponent<Rigidbody2D>().gravityScale = .25f;
			yield return new WaitForSeconds(.3f);
			StartCoroutine(damageCoroutine);
			yield return new WaitForSeconds(.8f);
			GetComponent<Rigidbody2D>().gravityScale = 1.3f;
		} else {

			this.gameObject.GetComponent<Animator>().SetTrigger("rapidShotNoJump");
			yield return new WaitForSeconds(.3f);
			StartCoroutine(damageCoroutine);
		}
	}

	public System.Collections.IEnumerator ChaosStrikeAnimation(System.Collections.IEnumerator damageCoroutine)
	{
			this.gameObject.GetComponent<Animator>().SetTrigger("skill"); 
			yield return new WaitForSeconds(.1f);
			StartCoroutine(damageCoroutine);
	}

	/// <summary>
	/// Parented with worldPositionStays false so the icon sits at the container's local origin; it
	/// is destroyed after time seconds.
	/// </summary>
	private System.Collections.IEnumerator showEmoteCO(Sprite emoteIcon, float time = 1.5f) {
		GameObject emote = Instantiate(EmotesPrefab, new Vector3(0,0,0), Quaternion.identity);
		emote.GetComponent<SpriteRenderer>().sprite = emoteIcon;
		emote.transform.SetParent(this.EmotesContainer.transform, false);
		emote.transform.localScale = new Vector3(1, 1, 1);
		yield return new WaitForSeconds(time);
		Destroy(emote);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so children can be removed while iterating the
	/// container.
	/// </summary>
	public void clearAllEmotes() {
		foreach (Transform emote in EmotesContainer.transform) {
			Destroy(emote.gameObject);
		}
	}

	public void showEmote(EmotesManager.Emote emote) {
		Sprite icon = EmotesManager.getEmoteIconbyKey(emote);
		// Every emote shown through this method restarts the 10 s cooldown, so a nervous emote is
		// also held back for 10 s after any other emote.
		if (emote == EmotesManager.Emote.NERVOUS && this.healthNervousEmoteCD != 0f) {
			return;
		}
		healthNervousEmoteCD = 10f;
		StartCoroutine(showEmoteCO(icon));
	}

	public void showRandomIdleEmote() {
		// The int overload of Range excludes its upper bound, so the index covers the whole list;
		// the list must not be empty.
		int random = UnityEngine.Random.Range(0, EmotesManager.EMOM.IDLE_EMOTES.Count);
		Sprite icon = EmotesManager.EMOM.IDLE_EMOTES[random];
		StartCoroutine(showEmoteCO(icon, 2.0f));
	}

	public void showRandomSuccessEmote() {
		int random = UnityEngine.Random.Range(0, EmotesManager.EMOM.SUCCESS_EMOTES.Count);
		Sprite icon = EmotesManager.EMOM.SUCCESS_EMOTES[random];
		StartCoroutine(showEmoteCO(icon, 2.0f));
	}
}


/// <summary>
/// Plain data row; the three-argument constructor leaves attriubteType at its default.
/// </summary>
public class TrioCraftingRow {
	public string title;
	public int unlockedLevel = 1;
	public int tier = 1;
	public ArtifactAttribute.AttriubteType attriubteType = ArtifactAttribute.AttriubteType.INCREASE_ALL_PHYSICAL_DAMAGE_FLAT;

	public TrioCraftingRow() {}

	public TrioCraftingRow(string _title, int _tier, int _unlockedLevel) {
		title = _title;
		tier = _tier;
		unlockedLevel = _unlockedLevel;
	}
}
