/*
 * Lets the player fill two skill slots from eight skills, either by paying cash or by watching a
 * video ad. Start attaches click handlers to each skill's buy and ad buttons, plus the back,
 * confirm and remove buttons. OnEnable refreshes the cash label and the slot images from stored
 * values. Those handlers use fields that OnEnable assigns. Both the cash and ad paths are gated by
 * checkAvailableToBuy and end in setSkill. Stored slot values are the skill index plus one, with 0
 * meaning empty.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using System;

public class SelectSkillControll : MonoBehaviour
{
	/// <summary>
	/// Price per skill, indexed by skill id. It needs at least skillsCount entries. A price of 0
	/// leaves that skill's price label as authored.
	/// </summary>
	public int[] skillValues;
	Texture[] skillImages;
	Transform[] buyButtons;
	Transform[] adButtons;
	Text cashText;
	Transform skill1;
	Transform skill2;
	Texture emptyImage;
	/// <summary>
	/// Number of skill rows; the loops look up children named Skill1 through Skill8 and their "
	/// (1)" buy and " (2)" ad variants.
	/// </summary>
	int skillsCount = 8;
	Transform blockImage;
	UnityEngine.Object adFailedAlert;
	// Start is called before the first frame update
	void Start()
	{
		PPC.SetInt("LOADED", 0);

		adFailedAlert = Resources.Load("View/AdFailedAlertSkill");
		buyButtons = new Transform[skillsCount];
		adButtons = new Transform[skillsCount];
		skillImages = new Texture[skillsCount];
		EventTrigger.Entry entry;
		Transform component = transform.parent.Find("CanvasSelectSkill").Find("Component");
		blockImage = component.Find("BlockImage");
		blockImage.gameObject.SetActive(false);
		for (int i = 0; i < skillsCount; i++)
		{
			buyButtons[i] = component.Find("Skill" + (i + 1) + " (1)");
			adButtons[i] = component.Find("Skill" + (i + 1) + " (2)");
			skillImages[i] = component.Find("Skill" + (i + 1)).GetChild(0).GetComponent<RawImage>().texture;

			// skill is a per-iteration copy so each listener keeps its own index instead of the
			// final loop value.
			int skill = i;
			entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerClick;
			entry.callback.AddListener((eventData) => { buySkillClick(skill); });
			component.Find("Skill" + (i + 1) + " (1)").GetComponent<EventTrigger>().triggers.Add(entry);

			entry = new EventTrigger.Entry();
			entry.eventID = EventTriggerType.PointerClick;
			entry.callback.AddListener((eventData) => { adSkillClick(skill); });
			component.Find("Skill" + (i + 1) + " (2)").GetComponent<EventTrigger>().triggers.Add(entry);

			if (skillValues[i] != 0)
			{
				// Formats the price with thousands separators, then turns any dot into a comma.
				// For example, 1500 shows as "$1,500" whether the culture groups digits with a
				// comma or a dot.
				component.Find("Skill" + (i + 1)).GetChild(1).GetComponent<Text>().text = "$" + string.Format("{0:N0}", skillValues[i]).Replace(".", ",");
			}
		}

		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => { transform.parent.parent.GetComponent<ControllScenes>().back(); });
		// These two buttons are found by child position rather than by name, so reordering the
		// hierarchy changes which objects get the back and confirm handlers.
		component.GetChild(33).GetComponent<EventTrigger>().triggers.Add(entry);

		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => { transform.parent.parent.GetComponent<ControllScenes>().selectSkill(); });
		component.GetChild(34).GetComponent<EventTrigger>().triggers.Add(entry);

		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => { removeSkillClick(1); });
		component.Find("RemoveSkill1").GetComponent<EventTrigger>().triggers.Add(entry);

		entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => { removeSkillClick(2); });
		component.Find("RemoveSkill2").GetComponent<EventTrigger>().triggers.Add(entry);
	}

	void OnEnable()
	{
		Transform component = transform.parent.Find("CanvasSelectSkill").Find("Component");
		cashText = component.Find("CashText").GetComponent<Text>();
		cashText.text = "$" + string.Format("{0:N0}", PPC.GetInt("Cash")).Replace(".", ",");

		skill1 = component.Find("PlayerSkill1").GetChild(0).GetChild(0);
		skill2 = component.Find("PlayerSkill2").GetChild(0).GetChild(0);
		// The empty texture is captured only on the first enable, before the slots are overwritten
		// below. Later enables reuse it even if a slot then shows a skill.
		emptyImage = emptyImage == null ? skill1.GetComponent<RawImage>().texture : emptyImage;
		skillImages = new Texture[skillsCount];
		for (int i = 0; i < skillsCount; i++)
		{
			skillImages[i] = component.Find("Skill" + (i + 1)).GetChild(0).GetComponent<RawImage>().texture;
		}

		if (PPC.GetInt("Skill 1") == 0)
		{
			skill1.GetComponent<RawImage>().texture = emptyImage;
		}
		else
		{
			// A stored value of 3 maps to skillImages[2], undoing the plus-one offset written by
			// setSkill.
			skill1.GetComponent<RawImage>().texture = skillImages[PPC.GetInt("Skill 1") - 1];
		}
		if (PPC.GetInt("Skill 2") == 0)
		{
			skill2.GetComponent<RawImage>().texture = emptyImage;
		}
		else
		{
			skill2.GetComponent<RawImage>().texture = skillImages[PPC.GetInt("Skill 2") - 1];
		}
	}

	public void buySkillClick(int skillId)
    {
		// The && short-circuits. With too little cash, the slots are not checked or shaken and
		// only the cash label shakes. With enough cash but both slots full, only the slots shake.
		if (PPC.GetInt("Cash") >= skillValues[skillId] && checkAvailableToBuy())
		{
			PPC.SetInt("Cash", PPC.GetInt("Cash") - skillValues[skillId]);
			setSkill(skillId);
			cashText.text = "$" + string.Format("{0:N0}", PPC.GetInt("Cash")).Replace(".", ",");
			GPGManagerScript.Instance.SaveData();
			GPGManagerScript.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
		}
		else if (PPC.GetInt("Cash") < skillValues[skillId])
		{
			cashText.transform.GetComponent<PlayShakeScript>().onClick();
		}
	}

	public void adSkillClick(int skillId)
    {
		// Availability is checked first, so full slots shake even when offline. With a free slot
		// but no connection, the click does nothing.
		if (checkAvailableToBuy() && Application.internetReachability != NetworkReachability.NotReachable)
		{
			// The block image covers the panel until showAdVideoResult, closeBlockImage or
			// adFailed hides it.
			blockImage.gameObject.SetActive(true);
			new UnityAdsScript().BuyingSkillVideoAd(this,skillId);
			transform.parent.parent.GetComponent <AnalyticsMethodScript>().adVideoNoSkip();
		}
    }

	/// <summary>
	/// Called once the video ad has finished; the skill is granted without charging cash, then
	/// saved.
	/// </summary>
	public void showAdVideoResult(int skillId)
    {
		closeBlockImage();
		setSkill(skillId);
		GPGManagerScript.Instance.SaveData();
		GPGManagerScript.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID");
	}
    public void closeBlockImage()
    {
		blockImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Fills slot 1 if it is empty, otherwise slot 2. If both are taken, nothing changes, which is
	/// why callers check availability first.
	/// </summary>
	void setSkill(int skillId)
    {
		if (PPC.GetInt("Skill 1") == 0)
		{
			skill1.GetComponent<RawImage>().texture = skillImages[skillId];
			// Skill id 0 is stored as 1, so that 0 stays free to mean an empty slot.
			PPC.SetInt("Skill 1", skillId + 1);
		}
		else if (PPC.GetInt("Skill 2") == 0)
		{
			skill2.GetComponent<RawImage>().texture = skillImages[skillId];
			PPC.SetInt("Skill 2", skillId + 1);
		}
	}

	private bool checkAvailableToBuy()
    {
		if (PPC.GetInt("Skill 1") == 0 || PPC.GetInt("Skill 2") == 0)
		{
			return true;
		}
		else
		{
			// Both slots shake to show that one must be removed before another skill can be added.
			skill1.parent.parent.GetComponent<PlayShakeScript>().onClick();
			skill2.parent.parent.GetComponent<PlayShakeScript>().onClick();
		}
		return false;
    }

	private void removeSkillClick(int numberOfSkill)
    {
		// Clears the stored value and shows the empty image; no cash is returned. Numbers other
		// than 1 or 2 are ignored.
		if (numberOfSkill == 1)
		{
			PPC.SetInt("Skill 1", 0);
			skill1.GetComponent<RawImage>().texture = emptyImage;
		}
		else if (numberOfSkill == 2)
		{
			PPC.SetInt("Skill 2", 0);
			skill2.GetComponent<RawImage>().texture = emptyImage;
		}
	}
	

	public void adFailed()
    {
		// The alert is parented to the selection panel and moved to its position. The block image
		// is then hidden so the panel accepts input again.
		GameObject alert = Instantiate(adFailedAlert, transform.parent.Find("CanvasSelectSkill").Find("Component")) as GameObject;
		alert.transform.position = transform.parent.Find("CanvasSelectSkill").Find("Component").position;
		blockImage.gameObject.SetActive(false);
	}
}
