/*
 * Moves the player through a CharacterController relative to the camera each frame and drives the
 * Animator, boost flames and evade sound from input. Update runs UpdateSmoothedMovementDirection,
 * ApplyGravity and ApplyJumping to set facing, horizontal speed and vertical speed, then sums them
 * with inAirVelocity into one Move whose collision flags IsGrounded reads on the next frame. Dash,
 * evade and jump draw on PlayerStatus energy; an empty pool blocks dash and evade and gives jumps
 * no lift.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(CharacterController))]
public class PlayerControl2 : MonoBehaviour
{
	public Animator anima;

	private GameObject boostFlameR;

	private GameObject boostFlameL;

	private GameObject evadeSound;

	private GameObject jumpboostFlame;

	private Animation _animation;

	/// <summary>
	/// Changed by WeaponState from the scroll wheel and passed to the Animator; BulletShot treats 1
	/// as the charge weapon.
	/// </summary>
	public int weaponState;

	private CharacterState _characterState;

	public float walkSpeed;

	public float trotSpeed;

	public float runSpeed;

	/// <summary>
	/// Multiplies the target speed on an evade press; moveSpeed only eases toward it through Lerp,
	/// so it acts as a short burst.
	/// </summary>
	public float evadeSpeed;

	public float inAirControlAcceleration;

	public float jumpHeight;

	/// <summary>
	/// True while a jump animation may start; ApplyGravity clears it when one starts and sets it
	/// again on ground.
	/// </summary>
	public bool InAir;

	public float gravity;

	public float speedSmoothing;

	public float rotateSpeed;

	public float trotAfterSeconds;

	public bool canJump;

	private float jumpRepeatTime;

	private float jumpTimeout;

	private float groundedTimeout;

	private float lockCameraTimer;

	private Vector3 moveDirection;

	private Vector3 moveD;

	private float verticalSpeed;

	private float moveSpeed;

	private CollisionFlags collisionFlags;

	private bool jumping;

	private bool jumpingReachedApex;

	private bool movingBack;

	private bool isMoving;

	private float walkTimeStart;

	private float lastJumpButtonTime;

	private float lastJumpTime;

	private float lastJumpStartHeight;

	private Vector3 inAirVelocity;

	private float lastGroundedTime;

	private bool isControllable;

	public PlayerControl2()
	{
		walkSpeed = 2f;
		trotSpeed = 4f;
		runSpeed = 6f;
		evadeSpeed = 1000000f;
		inAirControlAcceleration = 3f;
		jumpHeight = 0.5f;
		InAir = true;
		gravity = 20f;
		speedSmoothing = 10f;
		rotateSpeed = 500f;
		trotAfterSeconds = 3f;
		canJump = true;
		jumpRepeatTime = 0.05f;
		jumpTimeout = 0.15f;
		groundedTimeout = 0.25f;
		moveDirection = Vector3.zero;
		moveD = Vector3.zero;
		lastJumpButtonTime = -10f;
		lastJumpTime = -1f;
		inAirVelocity = Vector3.zero;
		isControllable = true;
	}

	public virtual void Awake()
	{
		moveDirection = transform.TransformDirection(Vector3.forward);
		moveD = transform.TransformDirection(Vector3.forward);
	}

	/// <summary>
	/// Needs scene objects named BoostFlame_R, BoostFlame_L and EvadeSound; GameObject.Find returns
	/// null for a missing name and the next lines would throw.
	/// </summary>
	public virtual void Start()
	{
		anima = (Animator)GetComponent(typeof(Animator));
		boostFlameR = GameObject.Find("BoostFlame_R");
		boostFlameL = GameObject.Find("BoostFlame_L");
		evadeSound = GameObject.Find("EvadeSound");
		boostFlameR.gameObject.SetActiveRecursively(false);
		boostFlameL.gameObject.SetActiveRecursively(false);
		evadeSound.gameObject.SetActiveRecursively(false);
	}

	/// <summary>
	/// Reads the move axes against the flattened camera view, updates facing, picks a speed tier
	/// from energy and buttons, and eases moveSpeed toward it.
	/// </summary>
	public virtual void UpdateSmoothedMovementDirection()
	{
		Transform cameraTransform = Camera.main.transform;
		bool grounded = IsGrounded();
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		forward.y = 0;
		forward = forward.normalized;
		// Forward turned 90° about the up axis: forward (0,0,1) gives right (1,0,0).
		Vector3 right = new Vector3(forward.z, 0, -forward.x);
		float vertical = Input.GetAxisRaw("Vertical");
		float horizontal = Input.GetAxisRaw("Horizontal");
		if (vertical < (-0.2f))
		{
			movingBack = true;
		}
		else
		{
			movingBack = false;
		}
		bool wasMoving = isMoving;
		
		isMoving = (Mathf.Abs(horizontal) > 0.1f)||(Mathf.Abs(vertical) > 0.1f);
		Vector3 targetDirection = horizontal * right + vertical * forward;
		moveD = forward.normalized;
		lockCameraTimer += Time.deltaTime;

		// The timer counts up while the moving state holds and restarts from 0 when it flips.
		if (isMoving != wasMoving)
		{
			lockCameraTimer = 0f;
		}
		if (targetDirection != Vector3.zero)
		{
			// Below 90% of walk speed and grounded, the facing snaps to the input. Otherwise it
			// turns at rotateSpeed degrees per second; Mathf.Deg2Rad converts degrees to radians.
			// 500°/s at 60 fps is about 8.3° per frame.
			if (moveSpeed < walkSpeed * 0.9f && grounded)
			{
				moveDirection = targetDirection.normalized;
			}
			else
			{
				moveDirection = Vector3.RotateTowards(moveDirection, targetDirection, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000f);
				moveD = Vector3.RotateTowards(moveD, forward, rotateSpeed * Mathf.Deg2Rad * Time.deltaTime, 1000f);
				moveD = forward.normalized;
				moveDirection = moveDirection.normalized;
			}
		}
		float curSmooth = speedSmoothing * Time.deltaTime;
		
		// Diagonal input such as (1,1) has magnitude about 1.41; Min caps it at 1, so diagonals
		// are not faster.
		float targetSpeed = Mathf.Min(targetDirection.magnitude, 1f);
		_characterState = CharacterState.Idle;

		// An empty pool blocks evade and dash.
		bool empty = PlayerStatus.IsEnergyEmpty();
		if (empty) Debug.Log ("EMPTY");
		if (!empty && Input.GetButtonDown("Fire2"))
		{
			// Energy is charged only while a direction is held. With no direction targetSpeed is
			// already 0, so the multiplier has no effect.
			if (vertical != 0 || horizontal != 0)
			{
				PlayerStatus.EvadeEnergy();
				evadeSound.gameObject.SetActiveRecursively(true);
				anima.SetBool("esc", true);
			}
			// With a direction held at 60 fps, curSmooth is about 0.17, so one press lifts
			// moveSpeed from 0 to about 167,000 in a frame before it decays.
			targetSpeed *= evadeSpeed;
		}
		else if (!empty && (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)))
		{
			if (vertical != 0 || horizontal != 0)
				PlayerStatus.DashEnergy();
			anima.SetBool("dash", true);
			targetSpeed *= runSpeed;
			_characterState = CharacterState.Running;
		}
		else if (Time.time - trotAfterSeconds > walkTimeStart)
		{
			anima.SetBool("dash", false);
			targetSpeed *= trotSpeed;
			_characterState = CharacterState.Trotting;
		}
		else
		{
			anima.SetBool("dash", false);
			targetSpeed *= walkSpeed;
			_characterState = CharacterState.Walking;
		}
		// With speedSmoothing 10 at 60 fps each frame closes about 17% of the gap: from 0 toward
		// walk speed 2, moveSpeed is about 0.33 after one frame.
		moveSpeed = Mathf.Lerp(moveSpeed, targetSpeed, curSmooth);
		if (moveSpeed < walkSpeed * 0.3f)
		{
			walkTimeStart = Time.time;
		}
		// Under 2.2 by default the evade animation and sound stop, so they last while an evade
		// burst decays; faster movement also pushes inAirVelocity along the input.
		if (moveSpeed <= walkSpeed * 1.1f)
		{
			anima.SetBool("esc", false);
			evadeSound.gameObject.SetActiveRecursively(false);
		}
		else
		{
			if (jumping)
				lockCameraTimer = 0f;
			if (isMoving)
				inAirVelocity += targetDirection.normalized * Time.deltaTime * inAirControlAcceleration;
		}
	}

	/// <summary>
	/// Sets a jump speed when Jump was seen within jumpTimeout and jumpRepeatTime has passed since
	/// the last jump. Update refreshes lastJumpButtonTime every held frame, so holding Jump sets
	/// verticalSpeed again every 0.05 s.
	/// </summary>
	public virtual void ApplyJumping()
	{
		if (lastJumpTime + jumpRepeatTime > Time.time)
		{
			return;
		}
		if (canJump && Time.time < lastJumpButtonTime + jumpTimeout)
		{
			verticalSpeed = CalculateJumpVerticalSpeed(jumpHeight);
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Only while controllable: starts the jump animation when allowed, marks the apex once
	/// vertical speed stops rising, and on ground zeroes verticalSpeed, else subtracts gravity ×
	/// deltaTime, about 0.33 per frame at 60 fps.
	/// </summary>
	public virtual void ApplyGravity()
	{
		if (isControllable)
		{
			bool button = Input.GetButton("Jump");
			if (button && InAir)
			{
				anima.SetBool("jump", true);
				anima.SetBool("InAir", true);
				InAir = false;
			}
			else
				anima.SetBool("jump", false);
			if (jumping && !jumpingReachedApex && verticalSpeed <= 0f)
			{
				jumpingReachedApex = true;
				SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
			}
			if (IsGrounded())
			{
				anima.SetBool("InAir", false);
				InAir = true;
				verticalSpeed = 0f;
			}
			else
			{
				verticalSpeed -= gravity * Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// From v² = 2gh: jumpHeight 0.5 and gravity 20 give √20 ≈ 4.47; an empty energy pool gives 0.
	/// </summary>
	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		if (PlayerStatus.IsEnergyEmpty())
			targetJumpHeight = 0;
		return Mathf.Sqrt(2f * targetJumpHeight * gravity);
	}

	public virtual void DidJump()
	{
		jumping = true;
		jumpingReachedApex = false;
		lastJumpTime = Time.time;
		lastJumpStartHeight = transform.position.y;
		lastJumpButtonTime = -10f;
		_characterState = CharacterState.Jumping;
	}

	/// <summary>
	/// Does nothing while the PlayerCollider on this object reports dead; that component must be
	/// present, since the cast result is dereferenced.
	/// </summary>
	public virtual void Update()
	{
		if (!((PlayerCollider)GetComponent(typeof(PlayerCollider))).isDead())
		{
			if (!isControllable)
			{
				Input.ResetInputAxes();
			}
			anima.SetBool("jump", false);
			// Charged every frame the button is held, not per press: 2 per frame, 120 per second
			// at 60 fps.
			if (Input.GetButton("Jump"))
			{
				PlayerStatus.JumpEnergy();
				lastJumpButtonTime = Time.time;
			}
			// Gravity runs before jumping because on ground ApplyGravity zeroes verticalSpeed,
			// which would cancel a jump speed set earlier in the frame.
			UpdateSmoothedMovementDirection();
			ApplyGravity();
			ApplyJumping();
			if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0 || Input.GetButton("Jump"))
			{
				boostFlameR.gameObject.SetActiveRecursively(true);
				boostFlameL.gameObject.SetActiveRecursively(true);
			}
			else
			{
				boostFlameR.gameObject.SetActiveRecursively(false);
				boostFlameL.gameObject.SetActiveRecursively(false);
			}
			anima.SetFloat("moveHorizontal", Input.GetAxisRaw("Horizontal"));
			anima.SetFloat("moveVertical", Input.GetAxisRaw("Vertical"));
			if (Input.GetButtonDown("Fire2"))
			{
			}
			if (Input.GetButton("Fire2"))
			{
			}
			if (Input.GetButtonUp("Fire2"))
			{
			}
			WeaponState();
			anima.SetInteger("FireType", weaponState);
			if (Input.GetButton("Fire1"))
				anima.SetBool("Fire", true);
			else
				anima.SetBool("Fire", false);
			// Speeds are per second and become this frame's displacement; walking 2 forward with
			// verticalSpeed -0.33 at 60 fps moves about (0, -0.0056, 0.033).
			Vector3 movement = moveDirection * moveSpeed + new Vector3(0, verticalSpeed, 0) + inAirVelocity;
			movement *= Time.deltaTime;
			CharacterController characterController = (CharacterController)GetComponent(typeof(CharacterController));
			collisionFlags = characterController.Move(movement);
			Vector3 horizontalMovement = movement;
			horizontalMovement.y = 0;
			// Turns to the horizontal motion only above about 0.03 units (0.001 squared), which
			// also keeps LookRotation off a zero vector.
			if (!(horizontalMovement.sqrMagnitude <= 0.001f))
				transform.rotation = Quaternion.LookRotation(horizontalMovement);
			if (IsGrounded())
			{
				lastGroundedTime = Time.time;
			}
			if (Input.GetButton("Fire1"))
				transform.rotation = Quaternion.LookRotation(moveD);
			inAirVelocity = Vector3.zero;
			if (jumping && IsGrounded())
			{
				jumping = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (!(hit.moveDirection.y <= 0.01f))
		{
		}
	}

	public virtual float GetSpeed()
	{
		return moveSpeed;
	}

	public virtual bool IsJumping()
	{
		return jumping;
	}

	public virtual bool IsGrounded()
	{
		return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}

	public virtual Vector3 GetDirection()
	{
		return moveDirection;
	}

	public virtual bool IsMovingBackwards()
	{
		return movingBack;
	}

	public virtual float GetLockCameraTimer()
	{
		return lockCameraTimer;
	}

	/// <summary>
	/// Unlike the isMoving field (over 0.1 on either axis), this sums both axes against 0.5: 0.3
	/// and 0.3 count, 0.4 alone does not.
	/// </summary>
	public virtual bool IsMoving()
	{
		return Mathf.Abs(Input.GetAxisRaw("Vertical")) + Mathf.Abs(Input.GetAxisRaw("Horizontal")) > 0.5f;
	}

	public virtual bool HasJumpReachedApex()
	{
		return jumpingReachedApex;
	}

	public virtual bool IsGroundedWithTimeout()
	{
		return lastGroundedTime + groundedTimeout > Time.time;
	}

	public virtual void Reset()
	{
		gameObject.tag = "Player";
	}

	/// <summary>
	/// Scrolling up steps 0→1→2→0; scrolling down goes 2→1, 1→0 and 0→1.
	/// </summary>
	public virtual void WeaponState()
	{
		if (Input.GetAxis("Mouse ScrollWheel") > 0f)
		{
			if (weaponState > 1)
				weaponState = 0;
			else
				weaponState++;
		}
		if (Input.GetAxis("Mouse ScrollWheel") < 0f)
		{
			if (weaponState < 1)
				weaponState = 1;
			else
				weaponState--;
		}
	}
}
