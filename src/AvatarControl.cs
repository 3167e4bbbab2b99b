/*
 * Turns mouse or touch drags into movement: a press records the start point, and while held the
 * vertical and horizontal offsets, divided by 100 and clamped to ±1, become walkDirection and
 * turnDirection, which AvatarAnimation reads back. The CharacterController moves at the speed of
 * the walk clip AvatarAnimation chose, and only while sitting, copied from it each frame, is 0.
 * Releasing zeroes both directions.
 */
using UnityEngine;

[System.Serializable]
public class AvatarControl : MonoBehaviour
{
	public float walkSpeed = -0.3f;
	public UnityScript.Lang.Array walkSpeeds;
	public float rotateSpeed = 40;
	public int sitting;
	public float aniFrame;
	public float walkStart;
	public float walkEnd = 25;
	public GameObject avatar;
	private AvatarAnimation avatarAnimationScript;

	private bool touching;
	private Vector3 startPosition;
	private float dragFactor = 100;
	public float dragTresholdV = 0.3f;
	public float dragTresholdH = 0.6f;
	public float turnDirection;
	public float walkDirection;
	
	public float currentWalkNum;
	
	public void Start ()
	{
		// Indexed by AvatarAnimation.currentWalkNum; the speeds are negative, so a forward drag
		// moves the controller along the negative local forward axis.
		walkSpeeds = new UnityScript.Lang.Array(-0.3f, -0.36375f, -0.3293750f);
		avatarAnimationScript =  (AvatarAnimation) GameObject.Find("Avatar").GetComponent("AvatarAnimation");
	}

	public void Update ()
	{
		sitting = avatarAnimationScript.sitting;
		if (touching)
		{
			iPhoneWalk();
			if (!Input.GetMouseButton(0))
			{
				touching = false;
				stopWalk();
			}
		} else 
		{
			if (Input.GetMouseButton(0))
			{
				touching = true;
				initWalk();
			}
		}
	}
	
	public void initWalk()
	{
		startPosition = Input.mousePosition;
	}
	
	public void stopWalk()
	{
		turnDirection = 0;
		walkDirection = 0;
	}
	
	public void iPhoneWalk()
	{
		CharacterController controller = (CharacterController) GetComponent(typeof(CharacterController));
		 
		// Example: dragging 50 pixels up gives 0.5, above dragTresholdV 0.3, so the avatar walks;
		// 30 pixels or less leaves it standing.
		walkDirection = Mathf.Clamp( ( Input.mousePosition.y - startPosition.y ) / dragFactor, -1, 1);
		if (sitting == 0)
		{
		turnDirection = Mathf.Clamp( ( Input.mousePosition.x - startPosition.x ) / dragFactor, -1, 1);
			string aniName = null;
		if (turnDirection < -dragTresholdH) aniName = "turn left";
		else if (turnDirection > dragTresholdH) aniName = "turn right";
		getFrame(aniName);

		var turning =  Mathf.Abs(walkDirection) > dragTresholdV;
		// When not walking, rotation only happens while the turn clip is between frames 20 and 70;
		// while walking it always rotates, at half speed.
		var turningMove = aniFrame > 20 && aniFrame < 70;
		var weStartMoving = turning || turningMove;
		if (weStartMoving)
		{
		float factor;
		if (turning) factor = 0.5f;
		else factor = 1;
		transform.Rotate(0, turnDirection*rotateSpeed*factor*Time.deltaTime, 0);
		}
		}
	
		if (sitting == 0)
		{
		currentWalkNum = avatarAnimationScript.currentWalkNum;
		walkSpeed = (float)walkSpeeds[(int)currentWalkNum];
		var moveDirection = transform.TransformDirection(Vector3.forward);
		var moveBackward = 0;
			if (walkDirection > dragTresholdV) moveBackward = 1;
			else if (walkDirection < -dragTresholdV) moveBackward = -1;

		var theWalk = moveBackward * walkSpeed;
		if (Application.isEditor && Input.GetKey( "right shift" ) ) theWalk *= 10;
		
		controller.SimpleMove(moveDirection * theWalk);

		}
	}
	
	
	
	public void getFrame(string aniName) {
	if (!string.IsNullOrEmpty(aniName))
	{
	var ani = avatar.GetComponent(typeof(Animation));
	var aniLength = ani.animation[aniName].length;
	var aniTime = ani.animation[aniName].time;
	var cycles = Mathf.Floor(aniTime/aniLength);
	// Frame within the current loop at 25 per second: time 2.5 s of a 2 s clip gives cycles 1 and
	// frame floor(0.5 × 25) = 12.
	aniFrame = Mathf.Floor((aniTime-(cycles*aniLength))*25);
	} else
	{aniFrame = -1;}
	}
	
	
	public void walk()
	{
		CharacterController controller = (CharacterController) GetComponent(typeof(CharacterController));
 
		if (sitting <= 0)
		{
		turnDirection = Input.GetAxis("Horizontal");
		string aniName;
 		if (turnDirection < 0) aniName = "turn left";
 		else aniName = "turn right";
		getFrame(aniName);
				var turning =  Input.GetAxis("Vertical") != 0 || Input.GetMouseButton(0);
		var turningMove = aniFrame > 20 && aniFrame < 70;
		var weStartMoving = turning || turningMove;
		if (weStartMoving)
		{
		float factor;
		if (turning) factor = 0.5f;
		else factor = 1;
		transform.Rotate(0, turnDirection*rotateSpeed*factor*Time.deltaTime, 0);
		}
		}
	
		if (sitting <= 0)
		{
		currentWalkNum = avatarAnimationScript.currentWalkNum;
		walkSpeed = (float)walkSpeeds[(int)currentWalkNum];
		var moveDirection = transform.TransformDirection(Vector3.forward);
		float moveBackward = 0;
			if (Input.GetMouseButton(0)) moveBackward = walkSpeed;
			if (Input.GetMouseButton(1) || Input.touchCount > 1) moveBackward = -walkSpeed;
		
		if (Application.isEditor && Input.GetKey( "right shift" ) ) moveBackward *= 10;
		
		controller.SimpleMove(moveDirection * moveBackward);
		}
	}
}
