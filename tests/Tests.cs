/*
 * Drives the scripts through the stub engine and checks what they leave behind: active children,
 * animator flags, Lua variables, the loaded level and printed GUI text. Each test builds a scene,
 * sets input through Frame and sends Awake, Update or OnGUI by message, so only the object it
 * names runs that frame. The constructor resets the static scene, level name, conversation flag
 * and the three DialogueProgress flags, since xUnit makes a new Tests instance for each test while
 * these statics outlive it. Gui points Console output at a fresh writer and returns what GUI.Box
 * printed.
 */
using System;
using System.IO;
using System.Linq;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using Xunit;

// Drives the scripts as the engine does: one test a job, each from an empty scene.
public class Tests
{
	public Tests()
	{
		GameObject.scene.Clear();
		Application.loadedLevelName = "";
		DialogueManager.IsConversationActive = false;
		DialogueProgress.checkInv = DialogueProgress.calcPoints = DialogueProgress.searchForEvidence = false;
	}

	/// <summary>
	/// Replaces the key set and wheel value, then sends Update to the given component's object
	/// only, so the keys count as pressed for exactly that frame.
	/// </summary>
	static void Frame(Component component, float wheel = 0f, params KeyCode[] keys)
	{
		Input.mouseScrollWheel = wheel;
		Input.keysDown = keys.ToHashSet();
		component.gameObject.SendMessage("Update");
	}

	/// <summary>
	/// Weapons are parented before WeaponSwitch is added, so their order here is slot order:
	/// Player("Fists", "Pistol") makes Fists slot 0.
	/// </summary>
	static WeaponSwitch Player(params string[] weapons)
	{
		GameObject player = new GameObject("Player");
		foreach (string weapon in weapons)
		{
			new GameObject(weapon).transform.parent = player.transform;
		}
		return player.AddComponent<WeaponSwitch>();
	}

	static string Active(WeaponSwitch weaponSwitch)
	{
		// Scans the whole scene list, so names come in creation order, joined by commas.
		return string.Join(",", GameObject.scene.Where(g => g.activeSelf && g.transform.parent == weaponSwitch.transform).Select(g => g.name));
	}

	static string Gui(Component component)
	{
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		component.gameObject.SendMessage("OnGUI");
		return output.ToString();
	}

	/// <summary>
	/// FirstPersonController exists before Awake runs, and DisplayPoints is added after it, so only
	/// DialogueProgress receives that Awake.
	/// </summary>
	static DisplayPoints Dialogue()
	{
		new GameObject("FirstPersonController").AddComponent<SimpleSmoothMouseLook>();
		GameObject dialogue = new GameObject("Dialogue");
		dialogue.AddComponent<DialogueProgress>();
		dialogue.SendMessage("Awake");
		return dialogue.AddComponent<DisplayPoints>();
	}

	[Fact]
	public void ChangeSceneLoadsLevel02OnTAndKeepsThePlayer()
	{
		GameObject player = new GameObject("Player");
		ChangeScene changeScene = player.AddComponent<ChangeScene>();
		// Level01 is a root object without the keep flag, so loading destroys it; the scene ending
		// as just the player shows the player was kept.
		new GameObject("Level01");
		player.SendMessage("Awake");
		Frame(changeScene);
		Assert.Equal("", Application.loadedLevelName);
		Frame(changeScene, 0f, KeyCode.T);
		Assert.Equal("Level02", Application.loadedLevelName);
		Assert.Equal(new[] { player }, GameObject.scene);
	}

	[Fact]
	public void WheelWrapsAndAlphaKeysSelectOnlyAllowedSlots()
	{
		WeaponSwitch weaponSwitch = Player("Fists", "Pistol", "Rifle");
		// From Fists, up gives Pistol, two more ups go Rifle then wrap to Fists, and down wraps
		// back to Rifle.
		Frame(weaponSwitch, 1f);
		Assert.Equal("Pistol", Active(weaponSwitch));
		Frame(weaponSwitch, 1f);
		Frame(weaponSwitch, 1f);
		Assert.Equal("Fists", Active(weaponSwitch));
		Frame(weaponSwitch, -1f);
		Assert.Equal("Rifle", Active(weaponSwitch));
		Frame(weaponSwitch, 0f, KeyCode.Alpha2);
		Assert.Equal("Pistol", Active(weaponSwitch));
		Frame(weaponSwitch, 0f, KeyCode.Alpha1);
		Assert.Equal("Fists", Active(weaponSwitch));
		UnityEngine.Object.Destroy(weaponSwitch.transform.FindChild("Rifle").gameObject);
		// With two children left and one allowed slot, Alpha3 changes nothing.
		weaponSwitch.maxWeapons = 1;
		Frame(weaponSwitch, 0f, KeyCode.Alpha3);
		Assert.Equal("Fists", Active(weaponSwitch));
	}

	[Fact]
	public void AnimatorFlagIsOffForFistsAndOnForAWeapon()
	{
		WeaponSwitch weaponSwitch = Player("Fists", "Pistol");
		weaponSwitch.switchBetweenAnimations = true;
		weaponSwitch.theAnimator = weaponSwitch.gameObject.AddComponent<Animator>();
		Frame(weaponSwitch, 0f, KeyCode.Alpha2);
		Assert.True(weaponSwitch.theAnimator.GetBool("WeaponIsOn"));
		Frame(weaponSwitch, 0f, KeyCode.Alpha1);
		Assert.False(weaponSwitch.theAnimator.GetBool("WeaponIsOn"));
	}

	[Fact]
	public void FistsAreDroppedPastMaxWeaponsAndComeBackAfterADrop()
	{
		WeaponSwitch weaponSwitch = Player("Fists", "Pistol", "Rifle", "Knife");
		weaponSwitch.Fists = new GameObject("Fists").transform;
		// Four children: the first frame drops the Fists child, leaving three; Axe makes four
		// again, and after dropping to two a frame restores Fists, giving three.
		Frame(weaponSwitch);
		Assert.Null(weaponSwitch.transform.FindChild("Fists"));
		new GameObject("Axe").transform.parent = weaponSwitch.transform;
		Frame(weaponSwitch);
		UnityEngine.Object.Destroy(weaponSwitch.transform.FindChild("Axe").gameObject);
		UnityEngine.Object.Destroy(weaponSwitch.transform.FindChild("Knife").gameObject);
		Frame(weaponSwitch);
		Assert.Equal(3, weaponSwitch.transform.childCount);
		Assert.NotNull(weaponSwitch.transform.FindChild("Fists"));
	}

	[Fact]
	public void HudLoadsOtherSkinAndHighlightsTheSelectedSlot()
	{
		WeaponSwitch weaponSwitch = Player("Fists", "Pistol");
		weaponSwitch.gameObject.SendMessage("Awake");
		Assert.NotNull(weaponSwitch.theSkin);
		Frame(weaponSwitch, 0f, KeyCode.Alpha2);
		// Header and selected slot print at alpha 0.7, the other slot at 0.4; the row is
		// space-joined and Trim drops its trailing break.
		Assert.Equal("[Weapons: a=0.7] [Fists a=0.4] [Pistol a=0.7]", Gui(weaponSwitch).Trim());
		Assert.Same(weaponSwitch.theSkin, GUI.skin);
	}

	[Fact]
	public void DialogueFlagsFollowLuaAndClearTheirVariables()
	{
		DisplayPoints dialogue = Dialogue();
		DialogueLua.SetVariable("searchForEvidence", true);
		DialogueLua.SetVariable("checkInv", true);
		DialogueLua.SetVariable("calculatePoints", true);
		Frame(dialogue);
		Assert.True(DialogueProgress.searchForEvidence && DialogueProgress.checkInv && DialogueProgress.calcPoints);
		// Both variables read false or nil after the frame, so the flags were consumed.
		Assert.False(Lua.IsTrue("Variable['checkInv'] or Variable['calculatePoints']"));
		DialogueLua.SetVariable("searchForEvidence", false);
		Frame(dialogue);
		// searchForEvidence follows the variable both ways, not only on.
		Assert.False(DialogueProgress.searchForEvidence);
	}

	[Fact]
	public void MouseLookIsOffDuringAConversation()
	{
		DisplayPoints dialogue = Dialogue();
		Behaviour mouseLook = (Behaviour)GameObject.Find("FirstPersonController").GetComponent("SimpleSmoothMouseLook");
		DialogueManager.IsConversationActive = true;
		Frame(dialogue);
		Assert.False(mouseLook.enabled);
		DialogueManager.IsConversationActive = false;
		Frame(dialogue);
		Assert.True(mouseLook.enabled);
	}

	[Fact]
	public void InventoryVerdictIsWrittenBackToLua()
	{
		DisplayPoints dialogue = Dialogue();
		dialogue.gameObject.SendMessage("CorrectInventory");
		Assert.True(Lua.IsTrue("Variable['correctInv'] == true"));
		dialogue.gameObject.SendMessage("IncorrectInventory");
		Assert.True(Lua.IsTrue("Variable['correctInv'] == false"));
	}

	[Fact]
	public void ScoreCountsEachAnswerOnce()
	{
		DisplayPoints dialogue = Dialogue();
		DialogueLua.SetVariable("rightAnswer", true);
		// rightAnswer stays true across two Update and OnGUI rounds, yet the score is 110 once; a
		// later wrong answer lowers it by 10 to 100.
		Frame(dialogue);
		Gui(dialogue);
		Frame(dialogue);
		Assert.Contains("[Score: 110 ", Gui(dialogue));
		Assert.Equal(110, dialogue.points);
		DialogueLua.SetVariable("wrongAnswer", true);
		Frame(dialogue);
		Gui(dialogue);
		Assert.Equal(100, dialogue.points);
	}
}
