using UnityEngine;

namespace PixelCrushers.DialogueSystem
{
	/// <summary>
	/// Turns rightAnswer and wrongAnswer dialogue variables into a ten-point change on the
	/// on-screen score.
	/// </summary>
	public class DisplayPoints : MonoBehaviour {

		//Custom score box skin
		public GUISkin scoreSkin;

		//Flags
		bool rightAnswer = false;
		bool wrongAnswer = false;
		bool addPts = false;

		//Score
		public int points = 100;

		//Score display box
		Rect pointsBox = new Rect(10f, 10f, 150f, 75f);

		void Update()
		{
			//This variable tells us if we need to add points
			if(Lua.IsTrue("Variable['rightAnswer']"))
			{
				// Clearing the Lua variable means one answer is counted once, not every frame.
				rightAnswer = true;
				DialogueLua.SetVariable("rightAnswer", false);
			}

			//This variable tells us if we need to subtract points
			if(Lua.IsTrue("Variable['wrongAnswer']"))
			{
				wrongAnswer = true;
				DialogueLua.SetVariable("wrongAnswer", false);
			}
		}

		/// <summary>
		/// The box is drawn before the change, so the new total shows on the next OnGUI call.
		/// Example: 100 becomes 110 after one right answer.
		/// </summary>
		void OnGUI()
		{
			//If there is no score box skin, see the Debug
			if(scoreSkin != null)
			{
				GUI.skin = scoreSkin;
			}

			else
			{
				Debug.Log("The GUI skin for the score box is not set.");
			}

			//Display the player's points
			GUI.Box(pointsBox, "Score: \n" + points.ToString());

			//Add points if the right answer is chosen
			if(rightAnswer)
			{
				addPoints(10);
				rightAnswer = false;
			}

			//Subtract points if the wrong answer is chosen
			if(wrongAnswer)
			{
				subtractPoints(10);

				//Display new points total
				GUI.Box(pointsBox, "Score: \n" + points.ToString());
				wrongAnswer = false;
			}

			// addPts is never set true in this class, so this branch does not run on its own.
			if(addPts)
			{
				//Display points
				GUI.Box(pointsBox, "Score: \n" + points.ToString());

				rightAnswer = false;
				addPts = false;
			}
		}

		//Adds points to the total points
		public void addPoints(int increase)
		{
			points += increase;
		}

		//Subtracts points from the total
		public void subtractPoints(int decrease)
		{
			points -= decrease;
		}






	}

}
