using UnityEngine;

/// <summary>
/// The player car's skills. The race reads whether a skill is acting on the car (the stuck timer
/// waits meanwhile) and whether the liquid bottle is active (drift effects are skipped).
/// </summary>
public class CarSkills : MonoBehaviour {

	public bool activeLiquidBottle;

	private bool skillTimeActive;

	public bool getSkillTimeActive(){
		return skillTimeActive;
	}
}
