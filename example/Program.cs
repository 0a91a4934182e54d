// The start: plays the engine's part. Builds the scene in code, wakes it, and runs one frame for
// each line of standard input; a line's words are that frame's input (see README.md).
using System;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Player carries the three scripts under test; the Animator is added and assigned so that
		// WeaponSwitch writes its WeaponIsOn flag where the frame report reads it.
		GameObject player = new GameObject("Player");
		player.AddComponent<ChangeScene>();
		WeaponSwitch weaponSwitch = player.AddComponent<WeaponSwitch>();
		weaponSwitch.switchBetweenAnimations = true;
		weaponSwitch.theAnimator = player.AddComponent<Animator>();
		// Stands for the prefab.
		GameObject fists = new GameObject("Fists");
		// Kept inactive so Send never messages it; it is not a child of the player, so the weapon
		// report below never counts it.
		fists.SetActive(false);
		weaponSwitch.Fists = fists.transform;
		// Children keep the order they are added in, so Fists is slot 0 and Pistol slot 1; a word
		// such as +Rifle appends a later slot.
		new GameObject("Fists").transform.parent = player.transform;
		new GameObject("Pistol").transform.parent = player.transform;
		SimpleSmoothMouseLook mouseLook = new GameObject("FirstPersonController").AddComponent<SimpleSmoothMouseLook>();
		GameObject dialogue = new GameObject("Dialogue");
		dialogue.AddComponent<DialogueProgress>();
		dialogue.AddComponent<DisplayPoints>().scoreSkin = new GUISkin();
		Send("Awake");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Keys and wheel last one frame only, as GetKeyDown and the scroll axis do.
			Input.keysDown.Clear();
			Input.mouseScrollWheel = 0f;
			foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] assignment = word.Split('=');
				// Key names win over every other form; a word that reads as a number, such as "2",
				// also parses and becomes that KeyCode value (Alpha2).
				if (Enum.TryParse(word, out KeyCode key))
				{
					Input.keysDown.Add(key);
				}
				else if (word == "up" || word == "down")
				{
					Input.mouseScrollWheel = word == "up" ? 1f : -1f;
				}
				else if (word[0] == '+')
				{
					new GameObject(word.Substring(1)).transform.parent = player.transform;
				}
				else if (word[0] == '-')
				{
					// The name must be a current child of the player, else FindChild gives null
					// and the lookup throws.
					UnityEngine.Object.Destroy(player.transform.FindChild(word.Substring(1)).gameObject);
				}
				else if (word == "talk" || word == "bye")
				{
					DialogueManager.IsConversationActive = word == "talk";
				}
				else if (assignment.Length == 2)
				{
					// A word "name=value" sets that dialogue variable; only the exact text "true"
					// gives true, so "checkInv=yes" stores false.
					DialogueLua.SetVariable(assignment[0], assignment[1] == "true");
				}
				else
				{
					// Any other word, for example CorrectInventory, is sent as a message before
					// the frame's Update.
					Send(word);
				}
			}
			Send("Update");
			Send("OnGUI");
			// The weapon is the first active child in slot order; with none, weapon prints empty.
			Transform weapon = Enumerable.Range(0, player.transform.childCount).Select(player.transform.GetChild).FirstOrDefault(t => t.gameObject.activeSelf);
			// A dialogue variable never set prints as nil.
			Console.WriteLine("level=" + Application.loadedLevelName + " weapon=" + weapon?.name + " WeaponIsOn=" + weaponSwitch.theAnimator.GetBool("WeaponIsOn")
				+ " mouseLook=" + mouseLook.enabled + " checkInv=" + DialogueProgress.checkInv + " calcPoints=" + DialogueProgress.calcPoints
				+ " searchForEvidence=" + DialogueProgress.searchForEvidence + " correctInv=" + (Lua.environment["Variable.correctInv"] ?? "nil"));
		}
	}

	// Sends the message to every active object, walking a copy of the scene.
	static void Send(string message)
	{
		// The copy is needed because handlers such as a level load remove objects from the scene
		// list mid-walk, which would make a live foreach throw.
		foreach (GameObject gameObject in GameObject.scene.Where(g => g.activeSelf).ToArray())
		{
			gameObject.SendMessage(message);
		}
	}
}
