using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	/// <summary>
	/// Bridges Dialogue System Lua variables to static flags other scripts can read, and turns
	/// mouse look off during conversations.
	/// </summary>
	public class DialogueProgress : MonoBehaviour {

		GameObject player;							//Player object
		Behaviour simpleMouseLook;					//Mouse look script

		//Gate for logic requirements
		public static bool checkInv = false;
		public static bool calcPoints = false;
		public static bool searchForEvidence = false;



		// Use this for initialization
		void Awake () 
		{		
			//Find the player GameObject
			player = GameObject.Find("FirstPersonController");

			// If the component is missing, simpleMouseLook stays null and Update leaves mouse look
			// alone.
			if(player.GetComponent("SimpleSmoothMouseLook") != null)
			{
				//Initialize simpleMouseLook to reference the SimpleSmoothMouseLook script
				simpleMouseLook = player.GetComponent("SimpleSmoothMouseLook") as Behaviour;
			}	
		}
	
		// Update is called once per frame
		void Update () 
		{
			//Update searchForEvidence when sherlock finds evidence
			if(Lua.IsTrue("Variable['searchForEvidence']"))
			{
				// Mirrors the Lua variable every frame, so it is never latched and follows the
				// variable exactly.
				searchForEvidence = true;
			}

			else
			{
				searchForEvidence = false;
			}

			//Check if the player's inventory is correct
			if(Lua.IsTrue("Variable['checkInv']"))
			{
				//Set the checkInv flag to true so we can check for player's inventory
				checkInv = true;

				//Reset variable to avoid constant checking
				DialogueLua.SetVariable("checkInv", false);
			}

			//Check correct answer
			if(Lua.IsTrue("Variable['calculatePoints']"))
			{
				// Latched: clearing the Lua variable makes one dialogue trigger raise the flag
				// once, and only other code can lower it.
				calcPoints = true;
				DialogueLua.SetVariable("calculatePoints", false);
			} 

			//Disable mouse look if the conversation is active
			if (DialogueManager.IsConversationActive && simpleMouseLook != null) 
			{
				simpleMouseLook.enabled = false;
			} 

			else if (simpleMouseLook != null)
			{
				simpleMouseLook.enabled = true;		
			}
		
		}



		/// <summary>
		/// Records the inventory result back into Lua so dialogue conditions can branch on
		/// correctInv.
		/// </summary>
		public void CorrectInventory()
		{
			Debug.Log("Correct Inventory function reached");
			DialogueLua.SetVariable("correctInv", true);
		}

		public void IncorrectInventory()
		{
			Debug.Log("Incorrect Inventory function reached");
			DialogueLua.SetVariable("correctInv", false);
		}

	}
}
