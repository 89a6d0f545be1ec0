/*
 * Drives a character from an on-screen joystick each frame. The vertical axis picks a gait band
 * and speed, and the horizontal axis picks the turn variant of the clip and rotates the body.
 * Movement goes through a CharacterController with gravity applied by hand. PlayAudio runs at the
 * top of Update, before isWalk and isIdle are set, so footstep sounds follow the previous frame's
 * gait. While isJump is true the Jump clip plays and jumpFinish is scheduled to clear the flag.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour {
	public CNAbstractController MovementJoystick;
	public float walkSpeed=3.5f;
	public float speed=5;
	public float backSpeed=1.5f;
	public float turnSpeed=90.0f;
	public float jumpSpeed=8.0f;
	public float gravity=9.8f;
	private float vSpeed;
	public bool isJump;
	public bool isRun;
	public bool isIdle;
	public bool isWalk;
	public float currentSpeed;
	public string[] tarsus={"Tarsus","TarsusTurnL","TarsusTurnR"};
	public string[] trot={"Trot","TrotTurnL","TrotTurnR"};
	public string[] gallop={"Gallop","GallopTurnL","GallopTurnR"};
	public string[] idle={"Idlle","Idle01","Idle02","Idle03"};
	public string animationClipName=string.Empty;
	public AudioClip[] walk;
	public AudioClip[] run;
	private int soundCount;
	private int walkCount;
	void Awake ()
	{
		// Overwrites any joystick assigned in the Inspector with the one found on the object of
		// this name.
		MovementJoystick=GameObject.Find ("CNJoystickMovement").GetComponent<CNAbstractController>();


	}
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
		currentSpeed=speed;
		if(!isJump)
		{
			PlayAudio();
			// Vertical between 0.1 and 0.45 is the walk band. Tarsus clips play at walkSpeed, or
			// trot clips at speed when isRun is set.
			if(MovementJoystick.GetAxis("Vertical")>0.1f&&MovementJoystick.GetAxis("Vertical")<0.45f)
			{
				isIdle=false;
				isWalk=true;
				if(MovementJoystick.GetAxis("Horizontal")>0.25f)
				{
					// In all three clip arrays, index 2 is the right-turn clip, 1 the left-turn
					// clip and 0 the straight clip.
					animationClipName=tarsus[2];
					
				}
				else if(MovementJoystick.GetAxis("Horizontal")<-0.25f)
				{
					animationClipName=tarsus[1];
					
				}
				else
				{
					animationClipName=tarsus[0];
				}
				currentSpeed=walkSpeed;
				if(isRun)
				{
					if(MovementJoystick.GetAxis("Horizontal")>0.25f)
					{
						animationClipName=trot[2];
					}
					else if(MovementJoystick.GetAxis("Horizontal")<-0.25f)
					{
						animationClipName=trot[1];
					}
					else
					{
						animationClipName=trot[0];
					}
					currentSpeed=speed;
				}
				
				
			}
			else if(MovementJoystick.GetAxis("Vertical")>=0.45f&&MovementJoystick.GetAxis("Vertical")<2.1f)
			{
				isIdle=false;
				isWalk=true;
				if(MovementJoystick.GetAxis("Horizontal")>0.25f)
				{
					animationClipName=trot[2];
				}
				else if(MovementJoystick.GetAxis("Horizontal")<-0.25f)
				{
					animationClipName=trot[1];
				}
				else{
					animationClipName=trot[0];
				}
				currentSpeed=speed;
				if(isRun)
				{
					isWalk=false;
					if(MovementJoystick.GetAxis("Horizontal")>0.25f)
					{
						animationClipName=gallop[2];
					}
					else if(MovementJoystick.GetAxis("Horizontal")<-0.25f)
					{
						animationClipName=gallop[1];
					}
					else{
						animationClipName=gallop[0];
					}
					currentSpeed=speed*1.5f;
				}
				
				
			}else if (MovementJoystick.GetAxis("Vertical")<-0.1f){
				if(MovementJoystick.GetAxis("Horizontal")>0.25f)
				{
					animationClipName=tarsus[2];
					
				}
				else if(MovementJoystick.GetAxis("Horizontal")<-0.25f)
				{
					animationClipName=tarsus[1];
					
				}
				else
				{
					animationClipName=tarsus[0];
					
				}
			}else
			{
				
				isIdle=true;
				isWalk=false;
				// The literal must match the clip name in the Animation component.
				animationClipName="Idlle";
			}
			
			
		}else
		{
			animationClipName="Jump";
			if(!IsInvoking ("jumpFinish"))
				Invoke ("jumpFinish", animation.GetClip("Jump").length	-0.55f);
			
		}
		// Runs after the branches, even during a jump. Vertical -0.05 misses the backward band (<
		// -0.1), so it shows the idle clip but still moves at backSpeed.
		if(MovementJoystick.GetAxis("Vertical")<0){
			isWalk=true;
			isIdle=false;
			currentSpeed=backSpeed;
			
		}
		
		transform.Rotate (0, MovementJoystick.GetAxis("Horizontal")*turnSpeed * Time.deltaTime, 0);
		
		
		animation.Play(animationClipName);
		// Scaled by the raw axis: vertical -1 with backSpeed 1.5 gives 1.5 units/s backwards.
		Vector3 direction = transform.forward * MovementJoystick.GetAxis("Vertical") * currentSpeed;
		CharacterController controller = GetComponent<CharacterController>();	
		if (controller.isGrounded) {
			vSpeed = 0.0f;
			if(isJump){
				vSpeed = jumpSpeed;
				isJump=true;
			}
		}
		
		
		// Gravity is subtracted even when grounded, which keeps the controller pressed against the
		// ground.
		vSpeed -= gravity * Time.deltaTime;
		direction.y = vSpeed;
		controller.Move(direction * Time.deltaTime);
		
		
		
	}
	void jumpFinish()
	{
		isJump=false;
	}
	void PlayAudio()
	{
		if(isWalk)
		{
			// Switches to walk[0] only if the current clip is none of the first three walk clips.
			if(audio.clip!=walk[0]&&audio.clip!=walk[1]&&audio.clip!=walk[2])
			{
				audio.Stop();
				audio.clip=walk[0];
				
				
			}
			if(!audio.isPlaying)
			{
				walkCount++;
				// Odd steps play silently and even steps play at full volume. The clip index
				// advances only on even steps, cycling 1, 2, 0.
				if(walkCount%2==0)
				{
					soundCount++;
					audio.volume=1;
				}
				else
					audio.volume=0;
				if(soundCount>2)
				{
					soundCount=0;
					
				}
				
				audio.clip=walk[soundCount];
				
				audio.Play();
				
				
				
				
				
			}
		}else if(isRun&&!isIdle)
		{
			audio.volume=1;
			if(audio.clip!=run[0]&&audio.clip!=run[1]&&audio.clip!=run[2])
			{
				audio.Stop();
				audio.clip=run[0];
				
				
			}
			if(!audio.isPlaying)
			{
				// Each finished run clip advances the index, cycling through run[0..2].
				soundCount++;
				
				if(soundCount>2)
				{
					soundCount=0;
					
				}
				
				audio.clip=run[soundCount];
				
				audio.Play();
				
				
				
				
				
				
			}
			
		}else
			audio.Stop();
	}
}
