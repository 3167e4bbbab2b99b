/*
 * Tints the scene each frame from how far the avatar has gone along z: a brighter chapel colour
 * blends into a white path colour and is scaled by a slowly drifting cloud factor. The result
 * colours the sun and close-up lights, a half-strength sky and fog colour with worldA as alpha,
 * and the shadow material's inverse colour. Start must run before Update, since walkColour unboxes
 * the two Vector3 fields it sets.
 */
using UnityEngine;

[System.Serializable]
public class Atmosphere : MonoBehaviour
{
	public Color worldColour;
	public Color skyColour;
	public GameObject sky; 
	public float worldR = 1;
	public float worldG = 1;
	public float worldB = 1;
	public float worldA = .1f;
	public GameObject sun;
	public GameObject closeUpLight;
	public Material shadowMap;
	Shader colorCorrection;
	public float offsetR;
	public float offsetG;
	public float offsetB;

	public Transform avatar;
	public int squareStart = 10;
	public float pathPosition = 1;


	public object pathColour;
	public object chapelColour;
	
	public float cloudTarget = 1;
	public float cloudFactor = 1;
	public void Start()
{
pathColour = new Vector3(1.0f,1.0f,1.0f);
chapelColour = new Vector3(1.5f,1.5f,1.5f);
}
	
	public void Update ()
{walkColour();
}

	public void walkColour ()
{float avatarZ = avatar.position.z;
// Example: with squareStart 10 and avatar z 5, pathPosition is 0.5, halfway between the colours;
// Vector3.Lerp clamps, so beyond z 10 the colour is pure path colour.
pathPosition = (avatarZ/squareStart);
Vector3 colour = Vector3.Lerp((Vector3)chapelColour,(Vector3)pathColour,pathPosition);
if (Random.value < 0.010f)
{cloudTarget = Random.Range(0.4f,0.6f);
}
// cloudFactor closes half its gap to cloudTarget per second; once within 0.1 of a dimming target
// it may jump to a brightening one.
cloudFactor -= (cloudFactor-cloudTarget)*(0.5f*Time.deltaTime);
if (cloudFactor <= cloudTarget+0.1f && Random.value < 0.1f)
{cloudTarget = Random.Range(1.0f,1.5f);
}
colour *= cloudFactor;
worldR = colour.x;
worldG = colour.y;
worldB = colour.z;
worldColour = new Color(worldR,worldG,worldB);
skyColour = new Color((worldR*0.5f),(worldG*0.5f),(worldB*0.5f),worldA);
Color inverseColour = new Color((1-worldR),(1-worldG),(1-worldB));
		sun.light.color = worldColour;
		closeUpLight.light.color = worldColour;
		RenderSettings.fogColor = skyColour;
		shadowMap.SetColor("_Color", inverseColour);
		sky.renderer.material.SetColor("_Emission",skyColour);
}

	public void correctColor()
{
}
}
