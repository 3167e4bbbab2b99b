/*
 * Keeps this object alive through scene loads, starting from Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class DontDestroy : MonoBehaviour
{
	public virtual void Awake()
	{
		UnityEngine.Object.DontDestroyOnLoad(this);
	}
}
