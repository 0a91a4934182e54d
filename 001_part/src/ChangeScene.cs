/*
 * Keeps the object named by PlayerName alive across scene loads, and loads the scene named
 * LevelName whenever T is pressed.
 */
using System;
using UnityEngine;

[AddComponentMenu("Inventory/Other/ChangeScene")]
[Serializable]
public class ChangeScene : MonoBehaviour
{
	public string LevelName = "Level02";

	public string PlayerName = "Player";

	public virtual void Awake()
	{
		DontDestroyOnLoad(GameObject.Find(PlayerName));
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.T))
		{
			Application.LoadLevel(LevelName);
		}
	}

	public virtual void Main()
	{
	}
}
