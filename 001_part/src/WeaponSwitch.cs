/*
 * Treats each child of this object as a weapon slot and keeps a selected index driven by the
 * scroll wheel and keys 1 to 3. Every frame only the child at that index is active and the rest
 * are hidden. A Fists child is made from the Fists prefab when there is room for it, and removed
 * once the children exceed maxWeapons by more than one. OnGUI draws every child's name in a row,
 * with the selected one drawn brighter.
 */
using System;
using UnityEngine;

[AddComponentMenu("Inventory/Other/Weapon Switch")]
[Serializable]
public class WeaponSwitch : MonoBehaviour
{
	private int currentWeapon;

	public int maxWeapons = 2;

	public Transform Fists;

	public bool fistsOnObject = true;

	public GUISkin theSkin;

	public bool switchBetweenAnimations;

	public Animator theAnimator;

	public virtual void Awake()
	{
		if (theSkin == null)
		{
			theSkin = (GUISkin)Resources.Load("OtherSkin", typeof(GUISkin));
		}
	}

	public virtual void Update()
	{
		// fistsOnObject starts true, so fists are only added back after the removal branch below
		// has cleared it; e.g. maxWeapons 2 with 2 children adds Fists.
		if (transform.childCount - 1 < maxWeapons && !fistsOnObject)
		{
			Transform newFists = (Transform)Instantiate(Fists, transform.position, transform.rotation);
			newFists.parent = transform;
			newFists.gameObject.name = "Fists";
			fistsOnObject = true;
		}
		// Once there are more than maxWeapons + 1 children, fists still on the object are dropped;
		// e.g. maxWeapons 2 with 4 children removes the child named Fists.
		if (transform.childCount - 1 > maxWeapons && fistsOnObject)
		{
			Destroy(transform.FindChild("Fists").gameObject);
			fistsOnObject = false;
		}
		// Scrolling up past maxWeapons wraps to 0, and scrolling down below 0 wraps to maxWeapons.
		if (Input.GetAxis("Mouse ScrollWheel") > 0f)
		{
			if (currentWeapon + 1 <= maxWeapons)
			{
				currentWeapon++;
			}
			else
			{
				currentWeapon = 0;
			}
		}
		else if (Input.GetAxis("Mouse ScrollWheel") < 0f)
		{
			if (currentWeapon - 1 >= 0)
			{
				currentWeapon--;
			}
			else
			{
				currentWeapon = maxWeapons;
			}
		}
		// Keeps the index within 0..maxWeapons even if maxWeapons changed between frames.
		if (currentWeapon > maxWeapons)
		{
			currentWeapon = 0;
		}
		if (currentWeapon <= -1)
		{
			currentWeapon = maxWeapons;
		}
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			currentWeapon = 0;
		}
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			if (maxWeapons >= 1)
			{
				currentWeapon = 1;
			}
		}
		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			if (maxWeapons >= 2)
			{
				currentWeapon = 2;
			}
		}
		// Lowers the index to the last existing child, e.g. index 2 with two children becomes 1;
		// with no children it ends at -1 and nothing is activated.
		while (currentWeapon > transform.childCount - 1)
		{
			currentWeapon--;
		}
		SelectWeapon(currentWeapon);
	}

	/// <summary>
	/// With switchBetweenAnimations set, WeaponIsOn is false for a child named Fists and true for
	/// any other.
	/// </summary>
	public virtual void SelectWeapon(int index)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			if (i == index)
			{
				if (switchBetweenAnimations)
				{
					if (transform.GetChild(i).name == "Fists")
					{
						theAnimator.SetBool("WeaponIsOn", false);
					}
					else
					{
						theAnimator.SetBool("WeaponIsOn", true);
					}
				}
				transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	public virtual void OnGUI()
	{
		if (theSkin != null)
		{
			GUI.skin = theSkin;
		}
		GUILayout.BeginArea(new Rect(10f, 10f, 400f, 50f));
		GUILayout.BeginHorizontal();
		GUI.color = new Color(1f, 1f, 1f, 0.7f);
		GUILayout.Box("Weapons:");
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (currentWeapon == i)
			{
				GUI.color = new Color(1f, 1f, 1f, 0.7f);
			}
			else
			{
				GUI.color = new Color(1f, 1f, 1f, 0.4f);
			}
			GUILayout.Box(child.name);
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}

	public virtual void Main()
	{
	}
}
