using UnityEngine;

/// <summary>
/// The rivals' skills. activeLiquidBottle holds, by the car's index in the race, whether the
/// liquid bottle is acting on that car.
/// </summary>
public class AICarSkills : MonoBehaviour {

	public bool[] activeLiquidBottle = new bool[4];

	private bool skillTimeActive;

	public bool getSkillTimeActive(){
		return skillTimeActive;
	}
}
