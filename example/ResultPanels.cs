// The host's result panels on the race Canvas prefab (single race, grand prix standings and end
// results, online result, the finish banner), and the View/AdFailedAlert prefab, with the children
// CarPointsScriptNew and the panel animations look up.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Host;

/// <summary>Builders of the race result panels.</summary>
public static class ResultPanels
{
	public static void register()
	{
		Resources.register("View/AdFailedAlert", () => alert("AdFailedAlert", "No video is available right now."));
	}

	/// <summary>An alert that AdFailedAlertScript closes on Cancel or Background.</summary>
	public static GameObject alert(string name, string message)
	{
		GameObject alert = node(name);
		alert.AddComponent<AdFailedAlertScript>();
		trigger(alert.transform, "Background");
		text(alert.transform, "Text", message);
		trigger(alert.transform, "Cancel", "Pressed").GetChild(0).gameObject.SetActive(false);
		return alert;
	}

	public static void add(Transform canvas)
	{
		button(canvas, "SkillButton", null);
		foreach (string steer in new[] { "RightButton", "LeftButton" })
			canvas.Find(steer).gameObject.AddComponent<Button>();
		finishText(canvas);
		singleRace(canvas);
		grandPrix(canvas);
		online(canvas);
	}

	/// <summary>The finish banner: it zooms in, its six letters show one by one, and a flag rises.</summary>
	static void finishText(Transform canvas)
	{
		Transform finish = canvas.Find("FinishText");
		finish.gameObject.AddComponent<FinishScript>();
		foreach (char letter in "FINISH")
			text(finish, "Letter", letter.ToString()).gameObject.SetActive(false);
		finish.gameObject.AddComponent<FinishStarterScript>();
		finish.gameObject.AddComponent<FlagAnimationScript>().flag1 = node("Flag", finish).AddComponent<RawImage>();
		finish.gameObject.SetActive(false);
	}

	static void singleRace(Transform canvas)
	{
		Transform finishRace = trigger(canvas, "FinishRace");
		finishRace.gameObject.AddComponent<FinalRaceAnimationScript>();
		Transform points = node("PointsComponent", finishRace).transform;
		text(points, "RankingTimeText");
		node("ShareComponent", points);
		node("ShareButton", points);
		foreach (string number in new[] { "NumberGlobalUnidade", "NumberGlobalDezena", "NumberGlobalCentena", "NumberGlobalMilhar", "TimeM1", "TimeM2", "TimeS1", "TimeS2", "TimeC1", "TimeC2", "TimeC3" })
			digits(points, number);
		text(optional(finishRace, "BoxComponent"), "CashText");
		foreach (bool win in new[] { false, true }) {
			Transform narrative = optional(finishRace, win ? "NarrativeFinishWin" : "NarrativeFinishLose");
			Transform balloon = node("Balloon", narrative).transform;
			node("RawImage", balloon).AddComponent<RawImage>();
			text(balloon, "Text", win ? "You won!" : "Don't give up, try again!");
			foreach (string choice in win ? new[] { "NextRace", "Restart", "Home", "Map" } : new[] { "Restart", "Home", "Map" })
				trigger(narrative, choice);
		}
		Transform position = node("PositionComponent", finishRace).transform;
		text(position, "PositionText");
		text(position, "PositionOrderText");
		for (int i = 1; i <= 3; i++)
			node("Star" + i, position).SetActive(false);
		text(node("Crow", optional(finishRace, "DifficultComponent")).transform, "Text");
		node("BackgroundFinishRace", finishRace);
		optional(finishRace, "DownBar");
		Transform cash = node("CashComponent", finishRace).transform;
		multiply(cash);
		text(cash, "CashText");
		Transform time = node("TimeComponent", finishRace).transform;
		text(time, "TimeText");
		node("NewRecord", time).SetActive(false);
		finishRace.gameObject.SetActive(false);
	}

	static void grandPrix(Transform canvas)
	{
		Transform grandPrix = node("FinishRaceGP", canvas).transform;
		Transform race = standings(grandPrix, "RaceQualification");
		race.gameObject.AddComponent<RaceQualificationScript>();
		trigger(race, "Click");
		race.gameObject.SetActive(false);

		Transform gp = standings(grandPrix, "GPQualification");
		foreach (string choice in new[] { "NextRace", "Retry", "Home" })
			pressable(gp, choice);
		trigger(gp, "Click");
		Transform exit = node("ExitBox", gp).transform;
		foreach (string choice in new[] { "Yes", "No", "Cancel" })
			pressable(exit, choice);
		trigger(exit, "Background");
		exit.gameObject.SetActive(false);
		gp.gameObject.AddComponent<GPQualificationScript>();
		gp.gameObject.SetActive(false);

		Transform end = node("EndResults", grandPrix).transform;
		Transform redLine = node("RedLine", end).transform;
		for (int i = 1; i <= 3; i++)
			node("Dim", node("Star" + i, redLine).transform);
		text(end, "PositionText");
		text(end, "PositionOrderText");
		text(end, "PlaceText", "PLACE");
		text(end, "Title");
		Transform cash = node("Cash", end).transform;
		node("Image", cash).AddComponent<RawImage>();
		text(cash, "Money");
		trigger(end, "Click");
		multiply(end);
		end.gameObject.AddComponent<EndResultsScript>();
		end.gameObject.SetActive(false);
		grandPrix.gameObject.SetActive(false);
	}

	/// <summary>A standings panel: its red line, place texts, title and four rows of name, points and icon.</summary>
	static Transform standings(Transform parent, string name)
	{
		Transform panel = node(name, parent).transform;
		node("RedLine", panel);
		text(panel, "PositionText");
		text(panel, "PositionOrderText");
		text(panel, "PlaceText", "PLACE");
		text(panel, "Title", name == "RaceQualification" ? "RACE RESULT" : "");
		for (int i = 1; i <= 4; i++) {
			Transform row = node("Position" + i, panel).transform;
			row.gameObject.AddComponent<RawImage>();
			text(row, "Name");
			text(row, "Points");
			node("Icon", row);
		}
		return panel;
	}

	static void online(Transform canvas)
	{
		Transform online = node("FinishRaceMultiplayer", canvas).transform;
		Transform component = standings(online, "RaceMultiplayerComponent");
		component.gameObject.AddComponent<RaceQualificationMultiplayerScript>();
		text(node("Cash", component).transform, "Money");
		multiply(component);
		trigger(component, "Click");
		online.gameObject.SetActive(false);
	}

	/// <summary>The multiply button: a tap opens the rewarded video ad; child 0 is its pressed look.</summary>
	static void multiply(Transform parent)
	{
		pressable(parent, "MultiplyMoney");
	}

	/// <summary>A button whose RawImage gives way to its pressed look, child 0, while held.</summary>
	static void pressable(Transform parent, string name)
	{
		Transform button = trigger(parent, name, "Pressed");
		button.gameObject.AddComponent<RawImage>();
		button.GetChild(0).gameObject.SetActive(false);
	}

	/// <summary>A number shown as images: children 0 to 9, one lit.</summary>
	static void digits(Transform parent, string name)
	{
		Transform number = node(name, parent).transform;
		for (int d = 0; d < 10; d++)
			node(d.ToString(), number).SetActive(false);
	}

	/// <summary>A part of the panel that starts hidden.</summary>
	static Transform optional(Transform parent, string name)
	{
		GameObject part = node(name, parent);
		part.SetActive(false);
		return part.transform;
	}

	/// <summary>Every UI element is drawn through a CanvasRenderer, whose alpha the animations set.</summary>
	public static void renderers(Transform ui)
	{
		if (ui.GetComponent<CanvasRenderer>() == null)
			ui.gameObject.AddComponent<CanvasRenderer>();
		foreach (Transform child in ui)
			renderers(child);
	}
}
