using UnityEngine;

[System.Serializable]
public class Subtitles : MonoBehaviour
{
	public GUIStyle subtitleStyle;
	public int 		languageID;
	public Font[]	titleFonts;
	public Material[] titleMaterials;
	
	public GameObject subtitlesUnder;
	public Font[]	titleUnderFonts;
	public Material[] titleUnderMaterials;
	
	public TextAsset[] subtitles;
	public TextAsset lyrics;
	public TextAsset lyricsTime;
	string[]  		lyricsTimes;
	string[]  		lyricsLines;
	public int 		currentLine = -1;
	
	public float 	songTime;
	public float 	songStart;
	public float 	lineStart;
	public float 	lineEnd = 1.0f;
	public string 	lineText = "";
	
	public float 	avatarAudioVolume;
	AvatarAnimation avatarAnimationScript;
	
	public string 	thisFullLine = "";
	public int 		numberOfLines;
	public string 	theLine = "";
	
	GUIText underText;
	
	bool windows;

	public void Start() {
		// language version
		guiText.font = titleFonts[languageID];
		guiText.material = titleMaterials[languageID];
		
		subtitlesUnder.guiText.font = titleUnderFonts[languageID];
		subtitlesUnder.guiText.material = titleUnderMaterials[languageID];
		
		/// language version
		lyrics = subtitles[languageID];
		
		// split the lyrics files into their stand alone lines
		lyricsLines = lyrics.text.Split("\n"[0]);
		lyricsTimes = lyricsTime.text.Split("\n"[0]);
		
		
		// position the underlay under the subtitle
		if (languageID == 1) { // if CAT
			Vector3 underPos = subtitlesUnder.transform.position;
			// Offsets the underlay only for languageID 1.
			underPos.x = underPos.x + 0.001f;
			underPos.y = underPos.y + 0.001f;
			subtitlesUnder.transform.position = underPos;
		}
		
		// Last index assumed to be valid; an empty trailing line makes this count lines, not
		// indexes.
		numberOfLines = lyricsTimes.Length - 1;
		
		avatarAnimationScript = (AvatarAnimation)GameObject.Find("Avatar").GetComponent("AvatarAnimation");
		songStart = avatarAnimationScript.songStart;
		
		// get the GUIText component on the sub shadow or outline
		underText = (GUIText)GameObject.Find("Interface/Subtitles under").GetComponent(typeof(GUIText));
	}

	public void OnGUI() {
		guiText.text = theLine; // use the same text for the main styled subtitle and the outline
		underText.text = theLine;
	}

	public void Update() {
		showSubtitles();
	}
	
	public void showSubtitles() {
		// Looks up the avatar source every frame rather than caching it.
		AudioSource song = (AudioSource)GameObject.Find("Avatar").GetComponent(typeof(AudioSource));
		
		if (song.isPlaying) {
			// Song time is counted from frames while playing and resets to 0 when it stops.
			songTime += Time.deltaTime;
		} else {
			songTime = 0;
		}

		// Before songStart no line is shown and timing resets, so the first line loads right
		// after.
		if (songTime < songStart) {
			currentLine = -1;
			theLine = "";
			
			// reset any possibly hang over values in the beginning silence is over
			lineStart = 0;
			lineEnd = 1.0f;
		}
		else if (songTime > lineEnd) {
			// clear the subtitle
			theLine = "";
			// Advances at most one line per frame and stops once the last index is reached.
			if (currentLine < numberOfLines) {
				currentLine++;
				
				// start of line point to the initiation and end of this subtitle
				thisFullLine = lyricsTimes[currentLine];
				
				// this part handles the timings and splitting for the start and the end
				string[] temporalArray = thisFullLine.Split("\t"[0]);
				// this part handles the start point of the subtitle
				string[] splitStringHighArray = temporalArray[0].Split(":"[0]);
				int minutes = UnityScript.Lang.UnityBuiltins.parseInt(splitStringHighArray[0]);
				float decimals = 0.1f * UnityScript.Lang.UnityBuiltins.parseInt(splitStringHighArray[1]);
				// "1:5" gives 60 + 0.5 = 60.5 seconds.
				lineStart = (minutes * 60) + decimals;
				// this part handles the end point of the subtitle
				string[] splitStringLowArray = temporalArray[1].Split(":"[0]);
				float minutesFinish = UnityScript.Lang.UnityBuiltins.parseFloat(splitStringLowArray[0]);
				float decimalsFinish = 0.1f * UnityScript.Lang.UnityBuiltins.parseInt(splitStringLowArray[1]);
				lineEnd = (minutesFinish * 60) + decimalsFinish;
				
				// now process the subtitle in its given language
				lineText = lyricsLines[currentLine]; // set the line to be shown between the start and the end of the timing
			}
		}
		else if (songTime > lineStart) {
			// Text appears only after lineStart, leaving a gap between the previous end and this
			// start.
			theLine = lineText;
		}
	}
}
