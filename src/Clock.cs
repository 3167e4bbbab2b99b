/*
 * Rings the audio source on the hour and at the quarters, using the system clock. Each Update
 * reads the time, compares it with what previousTime saved in the last frame to start a chime,
 * plays one ding per new second that is a multiple of five, and then saves the time for the next
 * frame.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Clock : MonoBehaviour
{
	private object date;
	
	private int hours;
	
	private int minutes;
	
	private int seconds;
	
	private float thisInterval;
	
	private int previoushours;
	
	private int previousminutes;
	
	private int previousseconds;
	
	public bool chime;
	
	public int chimecount;
	
	public bool quarter;
	
	public int minuteOffset;
	
	public Clock()
	{
		hours = -1;
		minutes = -1;
		seconds = -1;
		previoushours = -1;
		previousminutes = -1;
		previousseconds = -1;
	}
	
	public virtual void Start()
	{
		getTime();
		previousTime();
	}
	
	public virtual void Update()
	{
		getTime();
		if (hours != previoushours)
		{
			chime = true;
			chimecount = 0;
		}
		if (minutes != previousminutes)
		{
			// A quarter keeps chime on for this one frame only, because it is cleared below in the
			// same Update.
			quarter = minutes == 15 || minutes == 30 || minutes == 45;
			if (quarter)
			{
				chime = true;
			}
		}
		if (chime)
		{
			if (seconds != previousseconds)
			{
				// seconds*0.2 is whole only at 0, 5, … 55. At 3 o'clock the dings fall at :00, :05
				// and :10, and chimecount reaching hours stops them.
				thisInterval = seconds * 0.2f;
				if (thisInterval == Mathf.Round(thisInterval))
				{
					audio.Play();
					chimecount++;
					Debug.Log("ding");
				}
			}
			if (quarter)
			{
				chime = false;
				quarter = false;
			}
			if (chimecount >= hours)
			{
				chime = false;
			}
		}
		previousTime();
	}
	
	public virtual void getTime()
	{
		date = System.DateTime.Now;
		hours = ((System.DateTime)date).Hour;
		minutes = ((System.DateTime)date).Minute;
		seconds = ((System.DateTime)date).Second;
		// Converts to a 12-hour face: 13 becomes 1, and 0 becomes 12.
		if (hours > 12)
		{
			hours -= 12;
		}
		if (hours == 0)
		{
			hours = 12;
		}
	}
	
	public virtual void previousTime()
	{
		previoushours = hours;
		previousminutes = minutes;
		previousseconds = seconds;
	}
	
	public virtual void showTime()
	{
		string hoursText;
		hoursText = hours.ToString();
		string minutesText;
		minutesText = minutes.ToString();
		string secondsText;
		secondsText = seconds.ToString();
		Debug.Log(hoursText + ":" + minutesText + ":" + secondsText);
	}
}
