/*
 * Animates the face in LateUpdate, after the animated pose: eyelids blink by easing their z
 * rotation between two angles, the jaw now and then switches between two z angles, and the eyes
 * drift to a random direction and back. Each part keeps its own timer and only reconsiders its
 * target when that timer passes its interval.
 */
using UnityEngine;

[System.Serializable]
public class AvatarFace : MonoBehaviour
{
	public Transform leftLid;
	public Transform rightLid;
	public float[] blinkRot;
	public int blink;
	public float currentRot;
	public float blinkVelocity;
	public float blinkTime = 0.02f;
	public float loopTime;
	public float intervalTime = 0.1f;

	public Transform jaw;
	public UnityScript.Lang.Array jawRotZ = new UnityScript.Lang.Array(258.1468f, 252.8268f);
	public int jawClosed;
	private object jawRot;
	private float jawVelocity;
	private float jawTime = 0.5f;
	public float jawLoop;
	public float jawInterval = 4;
	
	public Transform leftEye;
	public Transform rightEye;
	public float lookLoop;
	public float lookInterval = 2;
	public Vector3 eyeRot = new Vector3(0,0,-90);
	public Vector3 eyeTarget;
	public bool lookAt;

	public AvatarFace()
	{
		jawRot = jawRotZ[jawClosed];
		eyeTarget = eyeRot;
	}

	public void Start ()
	{
		// blinkRot needs at least two entries: index 0 is the angle while not blinking, index 1
		// while blinking.
		blinkRot[0] = 260;
		blinkRot[1] = 290;
		currentRot = blinkRot[blink];
	}
	
	public void LateUpdate ()
	{
		blinkLids();
		closeMouth();
		lookEyes();
	}
	
	public void blinkLids()
	{
		loopTime += Time.deltaTime;
		
		if (loopTime >= intervalTime)
		{
			loopTime = 0;
			if (blink == 0)
			{
				if (Random.value < 0.1f)
				{
					blink = 1;
					intervalTime = 0.03f;
				}
			} else {
					// A blink ends only once the lids are within 1 degree of blinkRot[1], and then
					// only half the time; the check interval drops to 0.03 s during a blink and
					// rises to 0.3 s after.
					if (Mathf.Abs(currentRot - blinkRot[1]) < 1 && Random.value < 0.5) { blink = 0; intervalTime = 0.3f;}
			}
		}
			
				currentRot = Mathf.SmoothDampAngle(currentRot,blinkRot[blink],ref blinkVelocity,blinkTime);
				
				Vector3 leftAngles = leftLid.localEulerAngles;
				leftAngles.z = currentRot;
				leftLid.localEulerAngles = leftAngles;
				Vector3 rightAngles = rightLid.localEulerAngles;
				rightAngles.z = currentRot;
				rightLid.localEulerAngles = rightAngles;
	}
	
	public void closeMouth()
	{
		jawLoop += Time.deltaTime;
		if (jawLoop >= jawInterval)
		{
			jawLoop = 0;
			if (Random.value < 0.3f)
			{
				// Flips jawClosed between 0 and 1, selecting the other jawRotZ angle.
				jawClosed = Mathf.Abs(jawClosed-1);
			}
		}
		
		jawRot = Mathf.SmoothDampAngle((float)jawRot,(float)jawRotZ[jawClosed],ref jawVelocity,jawTime);
		
		Vector3 jawAngles = jaw.localEulerAngles;
		jawAngles.z = (float)jawRot;
		jaw.localEulerAngles = jawAngles;
	}
	
	public void lookEyes()
	{
		lookLoop += Time.deltaTime;
		
		if (lookLoop >= lookInterval)
		{
			lookLoop = 0;
			if (lookAt)
			{
			if (Random.value < 0.7f)
			{
				eyeTarget = new Vector3(0,0,-90);
				lookAt = false;
			}
			} else
			{
			if (Random.value < 0.3f)
			{
				// While looking straight, a 30% chance per interval to pick a random angle; while
				// looking away, a 70% chance to return.
				eyeTarget = new Vector3(Random.Range(-25,25),0,Random.Range(-75,-100));
				lookAt = true;
			}
			}
		}
        var smooth = 5;
        eyeRot = Vector3.Lerp(eyeRot,eyeTarget,Time.deltaTime*smooth);
        leftEye.localEulerAngles = eyeRot;
		rightEye.localEulerAngles = eyeRot;
	}
}
