/*
 * Drives a car-selection screen: it slides a camera sideways between cars on a row, shows each
 * car's price, rental count and stat bars, and lets the player buy, rent or pick a car. Start
 * finds the UI under the parent's canvas, wires the buttons and press highlights, drops
 * unavailable cars with checkEligibleCars, then restores cash and the chosen car from PPC. After
 * that, leftAction and rightAction (from buttons or swipes) change carId and start a slide that
 * Update animates. Each move or purchase refreshes the labels, the seal through setRentValue, the
 * lock state through checkBloked and the arrow buttons. Cash, ownership and rental counts are read
 * and written through PPC.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms.GameCenter;

public class SelectCarControll : MonoBehaviour {

	/// <summary>
	/// Camera slide speed in world units per second; a 20-unit step takes 20 / 80 = 0.25 s.
	/// </summary>
	float controllSensitivity = 80;
	float leftStart
	{
		get;
		set;
	}
	float leftEnd
	{
		get;
		set;
	}
	bool leftCommand
	{
		get;
		set;
	}
	float rightStart
	{
		get;
		set;
	}
	float rightEnd
	{
		get;
		set;
	}
	bool rightCommand
	{
		get;
		set;
	}
	/// <summary>
	/// carBlock, carValues, carRentValues, carTexture, the stat lists, carShaders and carEffects
	/// are parallel lists indexed by carId - 1, and checkEligibleCars removes the same index from
	/// each of them.
	/// </summary>
	public List<bool> carBlock = new List<bool>();
	public List<int> carValues = new List<int>();
	public List<int> carRentValues = new List<int>();
	private int carsCount;
	public List<Texture> carTexture = new List<Texture>();
	Transform[] cars
	{
		get;
		set;
	}
	/// <summary>
	/// One-based index of the shown car, from 1 to carsCount, so each list lookup subtracts one.
	/// </summary>
	int carId
	{
		get;
		set;
	}
	Camera camera;
	Transform buy, rent;
	Button rightBtn, leftBtn, selectBtn;
	Text carValue, carRentValue, cashText;
	Transform seal;
	bool status
	{
		get;
		set;
	}
	float timeStatus
	{
		get;
		set;
	}
	public Transform sidesSound, negativeSound, selectSound;
	/// <summary>
	/// Stays at full length and is not filtered, unlike the parallel lists.
	/// </summary>
	public bool[] carsAvailable;
	int cash
	{
		get;
		set;
	}

	public List<float> speed = new List<float>();
	public List<float> acceleration = new List<float>();
	public List<float> steer = new List<float>();
	public List<float> mass = new List<float>();
	Transform speedColor, accelerationColor, steerColor, massColor;
	private List<Transform> carEffects = new List<Transform>();
	public List<Material> carShaders = new List<Material>();
	public Shader BlackLight;

	// Use this for initialization
	void Start () {
		// Every car material starts with the BlackLight shader; checkBloked then restores the lit
		// shader and texture for the current car if it is owned, rented or not blocked.
		for(int i = 0; i < carShaders.Count; i++) {
			carShaders[i].shader = BlackLight;
		}
		Transform obj 	= transform.parent.Find("CanvasSelectCar").Find("Component");

		camera 			= transform.parent.Find("CameraSelectCar").GetComponent<Camera>();

		buy 			= obj.Find("Buy");
		rent 			= obj.Find("Rent");
		seal 			= obj.Find("Seal");

		rightBtn 		= obj.Find("Right").GetComponent<Button>();
		rightBtn.onClick.AddListener(()=>{
			rightAction();
		});
		leftBtn 		= obj.Find("Left").GetComponent<Button>();
		leftBtn.onClick.AddListener(()=>{
			leftAction();
		});
		selectBtn 		= obj.Find("Select").GetComponent<Button>();
		selectBtn.onClick.AddListener(()=>{
			selectCar();
		});

		carValue 		= obj.Find("Buy").Find("Lock").Find("CarValueText").GetComponent<Text>();
		carRentValue 	= obj.Find("Rent").Find("Lock").Find("CarValueText").GetComponent<Text>();
		cashText 		= obj.Find("CashText").GetComponent<Text>();

		speedColor 		= obj.Find("Speed").Find("SpeedColor");
		accelerationColor = obj.Find("Acceleration").Find("AccelerationColor");
		steerColor 		= obj.Find("Steer").Find("SteerColor");
		massColor 		= obj.Find("Mass").Find("MassColor");

		alert 			=obj.Find("Alert");

		// carEffects must be filled before checkEligibleCars runs, because that method removes
		// entries from it by index.
		for(int i = 0; i < transform.Find("LightAndAudience").childCount; i++) {
			carEffects.Add(transform.Find("LightAndAudience").GetChild(i));
		}

		checkEligibleCars();

		EventTrigger.Entry entry 	= new EventTrigger.Entry();
		entry.eventID 				= EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => {
			transform.parent.parent.GetComponent<ControllScenes>().back(); });
		// Children 3 and 13 of the Component object are found by position, so reordering that
		// hierarchy changes which objects get these handlers.
		obj.GetChild(3).GetComponent<EventTrigger>().triggers.Add(entry);

		entry                       = new EventTrigger.Entry();
		entry.eventID               = EventTriggerType.PointerClick;
		entry.callback.AddListener((eventData) => {
			transform.parent.parent.GetComponent<ControllScenes>().selectCar();
		});
		obj.GetChild(13).GetComponent<EventTrigger>().triggers.Add(entry);

		back 							= obj.Find("Back");

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerDown;
		entry.callback.AddListener((eventData) => { 
			backClickDown();
		});
		back.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerUp;
		entry.callback.AddListener((eventData) => { 
			backClickUp(); 
		});
		back.GetComponent<EventTrigger>().triggers.Add(entry);

		select 							= obj.Find("Select");
		imageSelect 					= obj.Find("ImageSelect");
		imageBlock 						= obj.Find("ImageBlock");

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerDown;
		entry.callback.AddListener((eventData) => { 
			selectClickDown();});
		select.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerUp;
		entry.callback.AddListener((eventData) => {
			selectClickUp(); });
		select.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerDown;
		entry.callback.AddListener((eventData) => { 
			blockClickDown();
		});
		buy.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerUp;
		entry.callback.AddListener((eventData) => { 
			blockClickUp(); 
		});
		buy.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerDown;
		entry.callback.AddListener((eventData) => { 
			rentClickDown();
		});
		rent.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerUp;
		entry.callback.AddListener((eventData) => { 
			rentClickUp(); 
		});
		rent.GetComponent<EventTrigger>().triggers.Add(entry);

		left 							= obj.Find("Left");

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerDown;
		entry.callback.AddListener((eventData) => { 
			leftClickDown();
		});
		left.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerUp;
		entry.callback.AddListener((eventData) => { 
			leftClickUp(); 
		});
		left.GetComponent<EventTrigger>().triggers.Add(entry);

		right 							= obj.Find("Right");

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerDown;
		entry.callback.AddListener((eventData) => { 
			rightClickDown();
		});
		right.GetComponent<EventTrigger>().triggers.Add(entry);

		entry                           = new EventTrigger.Entry();
		entry.eventID                   = EventTriggerType.PointerUp;
		entry.callback.AddListener((eventData) => { 
			rightClickUp(); 
		});
		right.GetComponent<EventTrigger>().triggers.Add(entry);

		leftCommand		= false;
		status 			= true;
		timeStatus 		= 0;
		cash 			= PPC.GetInt("Cash");
		// A negative stored balance is reset to zero and written back, so later price checks never
		// start below zero.
		if (cash < 0) {
			cash = 0;
			PPC.SetInt ("Cash", cash);
		}
		// N0 adds group separators with no decimals, and replacing "." with "," makes the label
		// read like 1,234,567 even in cultures that group digits with dots.
		cashText.text 	= "$"+string.Format("{0:N0}",cash).Replace(".",",");
		// A stored value of 0 is treated as no choice yet and becomes car 1, keeping carId - 1 a
		// valid index.
		if(PPC.GetInt("Selected Car") == 0) {
			PPC.SetInt("Selected Car", 1);
		}
		carId 			= PPC.GetInt("Selected Car");
	
		carValue.text 		= "BUY $"+ string.Format("{0:N0}",carValues[carId-1]).Replace(".",",");
		carRentValue.text 	= "RENT $"+ string.Format("{0:N0}",carRentValues[carId-1]).Replace(".",",");
		setRentValue();

		checkBloked();
		checkDirectionButton();
		// Cars sit 20 units apart, so car 3 puts the camera at x = 422.41 + 60 = 482.41.
		camera.transform.position = new Vector3(422.41f+20*carId , camera.transform.position.y, camera.transform.position.z);

		Analytics.CustomEvent("Screens", new Dictionary<string, object>
		{
			{ "SceneCar", true }
		});
	}

	/// <summary>
	/// Walks backwards so each RemoveAt leaves the indices still to be visited unchanged.
	/// </summary>
	void checkEligibleCars() {
		for(int i = carsAvailable.Length - 1; i >= 0; i--) {
			if(!carsAvailable[i]) {
				carBlock.RemoveAt(i);
				carValues.RemoveAt(i);
				carRentValues.RemoveAt(i);
				carEffects.RemoveAt(i);
				carTexture.RemoveAt(i);
				speed.RemoveAt(i);
				acceleration.RemoveAt(i);
				steer.RemoveAt(i);
				mass.RemoveAt(i);
				carShaders.RemoveAt(i);
				// Destroys child i under both the third and first children of this object, which
				// keeps their remaining children lined up with the filtered lists.
				Destroy(transform.GetChild(2).GetChild(i).gameObject);
				Destroy(transform.GetChild(0).GetChild(i).gameObject);
			}
		}
		carsCount = carBlock.Count;
	}
	// Update is called once per frame
	void Update () {
		// Only one slide runs at a time; the camera moves each frame until it passes the target,
		// and is then snapped exactly onto it so overshoot does not build up.
		if(leftCommand) {
			leftStart -= Time.deltaTime * controllSensitivity;
			camera.transform.position = new Vector3(leftStart , camera.transform.position.y, camera.transform.position.z);
			if(leftStart <= leftEnd) {
				leftCommand = false;
				camera.transform.position = new Vector3(leftEnd , camera.transform.position.y, camera.transform.position.z);
			}
		}
		else if(rightCommand) {
			rightStart += Time.deltaTime * controllSensitivity;
			camera.transform.position = new Vector3(rightStart , camera.transform.position.y, camera.transform.position.z);
			if(rightStart >= rightEnd) {
				rightCommand = false;
				camera.transform.position = new Vector3(rightEnd , camera.transform.position.y, camera.transform.position.z);
			}
		}

		// Stat bars are filled once, half a second after the screen opens; after that, only moving
		// between cars refreshes them.
		timeStatus+=Time.deltaTime;
		if(timeStatus > 0.5f && status) {
			status = false;
			getCarStats();
		}
		// A left swipe shows the next car and a right swipe the previous one, the same way the
		// arrow buttons do.
		if(SwipeManager.IsSwipingLeft()) {
			rightAction();
		}
		if(SwipeManager.IsSwipingRight()) {
			leftAction();
		}
	}

	/// <summary>
	/// Ignored while a slide is running or when already on the last car, so quick repeated input
	/// can't push carId past the list.
	/// </summary>
	public void rightAction() {

		if(carId >= 1 && !leftCommand && !rightCommand && carId < carsCount) {
			rightCommand = true;
			rightStart = camera.transform.position.x;
			// carsAvailable is read at the unfiltered index carId; when that entry is false the
			// step is 40 units instead of 20.
			if(!carsAvailable[carId]) {
				rightEnd = camera.transform.position.x + 40;
			}
			else {
				rightEnd = camera.transform.position.x + 20;
			}
			// carId changes before the labels and lock state refresh, so all of them describe the
			// car being slid to.
			carId++;
			setRentValue();
			carValue.text 		= "BUY $"+ string.Format("{0:N0}",carValues[carId-1]).Replace(".",",");
			carRentValue.text 	= "RENT $"+ string.Format("{0:N0}",carRentValues[carId-1]).Replace(".",",");
			cashText.text 		= "$"+ string.Format("{0:N0}",cash).Replace (".",",");
			checkBloked();
			checkDirectionButton();
			getCarStats();
			Instantiate(sidesSound, transform.position, transform.rotation);
		}

	}

	public void leftAction() {

		// The mirror of rightAction: it does nothing during a slide or on the first car, and its
		// step is 40 units when carsAvailable[carId - 1] is false.
		if(carId <= carsCount && !leftCommand && !rightCommand && carId > 1) {
			leftCommand = true;
			leftStart = camera.transform.position.x;
			if(!carsAvailable[carId-1]) {
				leftEnd = camera.transform.position.x - 40;
			}
			else {
				leftEnd = camera.transform.position.x - 20;
			}
			carId--;
			setRentValue();
			carValue.text 		= "BUY $"+ string.Format("{0:N0}",carValues[carId-1]).Replace(".",",");
			carRentValue.text = "RENT $"+ string.Format("{0:N0}",carRentValues[carId-1]).Replace(".",",");
			cashText.text 		= "$"+ string.Format("{0:N0}",cash).Replace (".",",");

			checkBloked();
			checkDirectionButton();
			getCarStats();
			Instantiate(sidesSound, transform.position, transform.rotation);
		}

	}

	/// <summary>
	/// Saves carId only when no slide is running, so a half-finished move is never stored as the
	/// choice.
	/// </summary>
	public void selectCar() {

		if(!leftCommand && !rightCommand) {
			PPC.SetInt("Selected Car", carId);
		}

	}

	/// <summary>
	/// Shakes both purchase buttons; in game mode 2 it also opens the alert panel that closeAlert
	/// hides.
	/// </summary>
	public void seleckBlock() {
		rent.GetComponent<PlayShakeScript>().onClick();
		buy.GetComponent<PlayShakeScript>().onClick();
		if(PPC.GetInt("Game Mode") == 2) {
			alert.gameObject.SetActive(true);
		}
	}

	public void closeAlert() {
		alert.gameObject.SetActive(false);
	}

	public void buyButton() { /// BUY/UNLOCK A CAR ///
		// The price check uses the cached cash; on success the stored balance and the cached one
		// are both lowered by the same amount.
		if(cash >= carValues[carId-1]) {
			PPC.SetInt("Cash",cash - carValues[carId-1]);
			cash -= carValues[carId-1];
			// Ownership is marked by storing 1 for this car, which is the value getAvailableCar
			// and setRentValue test.
			PPC.SetCar(carId, 1);
			carValue.text  		= "BUY $"+ string.Format("{0:N0}",carValues[carId-1]).Replace(".",",");
			cashText.text 		= "$"+ string.Format("{0:N0}",cash).Replace(".",",");
			setRentValue();
			checkBloked();
			checkDirectionButton();
			Instantiate(sidesSound, transform.position, transform.rotation);
			// Saves through GPGManagerScript after the purchase; the rent branch does the same.
			GPGManagerScript.Instance.SaveData();
		}
		else {
			Instantiate(negativeSound, transform.position, transform.rotation);
			cashText.transform.GetComponent<PlayShakeScript>().onClick();
		}
	}

	/// <summary>
	/// Each payment adds 3 races to the stored rental count for this car.
	/// </summary>
	public void rentButton() {
		
		if(cash >= carRentValues[carId-1]) {
			PPC.SetInt("Cash",cash - carRentValues[carId-1]);
			cash -= carRentValues[carId-1];
			// In game mode 2, getRentAvaiable needs at least 6, so a car starting at 0 needs two
			// rentals (0 to 3 to 6) before it counts as rented.
			PPC.SetRentedCar(carId, PPC.GetRentedCar(carId) + 3);
			setRentValue();
			cashText.text 		= "$"+ string.Format("{0:N0}",cash).Replace (".",",");
			checkBloked();
			checkDirectionButton();
			Instantiate(sidesSound, transform.position, transform.rotation);
			GPGManagerScript.Instance.SaveData();
		}
		else {
			Instantiate(negativeSound, transform.position, transform.rotation);
			cashText.transform.GetComponent<PlayShakeScript>().onClick();
		}	

	}
	/// <summary>
	/// A rented car is lit and selectable, and it keeps the buy and rent buttons unless it is also
	/// owned. An owned car hides both buttons. Any other car follows its carBlock flag.
	/// </summary>
	private void checkBloked() {
		if(getRentAvaiable()) {
			buy.gameObject.SetActive(true);
			rent.gameObject.SetActive(true);
			carEffects[carId-1].gameObject.SetActive(true);
			carShaders[carId-1].shader = Shader.Find("Mobile/Diffuse");
			carShaders[carId-1].mainTexture = carTexture[carId-1];
			imageSelect.gameObject.SetActive(true);
			imageBlock.gameObject.SetActive(false);
			if(getAvailableCar()) {
				buy.gameObject.SetActive(false);
				rent.gameObject.SetActive(false);
			}
		}
		else if(getAvailableCar()) {
			buy.gameObject.SetActive(false);
			rent.gameObject.SetActive(false);
			carEffects[carId-1].gameObject.SetActive(true);
			carShaders[carId-1].shader = Shader.Find("Mobile/Diffuse");
			carShaders[carId-1].mainTexture = carTexture[carId-1];
			imageSelect.gameObject.SetActive(true);
			imageBlock.gameObject.SetActive(false);
		}
		else {
			setBlock(carBlock[carId-1]);
			imageSelect.gameObject.SetActive(!carBlock[carId-1]);
			imageBlock.gameObject.SetActive(carBlock[carId-1]);
		}
	}

	/// <summary>
	/// true hides the car's effects, shows the buy and rent buttons and swaps in the BlackLight
	/// shader with no texture; false gives the lit shader and the car's texture.
	/// </summary>
	void setBlock(bool carBlock) {
		buy.gameObject.SetActive        (carBlock);
		rent.gameObject.SetActive        (carBlock);
		carEffects[carId-1].gameObject.SetActive(!carBlock);
		if(carBlock) {
			carShaders[carId-1].shader = Shader.Find("BlackLight");
			carShaders[carId-1].mainTexture = null;
		}
		else {
			carShaders[carId-1].shader = Shader.Find("Mobile/Diffuse");
			carShaders[carId-1].mainTexture = carTexture[carId-1];
		}
	}

	/// <summary>
	/// For a car that is not owned, the seal shows the races left, with the singular form at
	/// exactly 1, and hides itself at 0. An owned car shows only the seal's third child.
	/// </summary>
	private void setRentValue() {
		if(PPC.GetCar(carId) != 1) {
			if(PPC.GetRentedCar(carId) > 1) {
				seal.gameObject.SetActive(true);
				seal.GetChild(0).gameObject.SetActive(true);
				seal.GetChild(1).gameObject.SetActive(true);
				seal.GetChild(2).gameObject.SetActive(false);
				seal.GetChild(0).GetComponent<Text>().text = PPC.GetRentedCar(carId)+" RACES LEFT";
			}
			else if(PPC.GetRentedCar(carId) == 1) {
				seal.gameObject.SetActive(true);
				seal.GetChild(0).gameObject.SetActive(true);
				seal.GetChild(1).gameObject.SetActive(true);
				seal.GetChild(2).gameObject.SetActive(false);
				seal.GetChild(0).GetComponent<Text>().text = PPC.GetRentedCar(carId)+" RACE LEFT";
			}
			else {
				seal.gameObject.SetActive(false);
				seal.GetChild(0).gameObject.SetActive(false);
				seal.GetChild(1).gameObject.SetActive(false);
				seal.GetChild(2).gameObject.SetActive(false);
			}
		}
		else {
			seal.gameObject.SetActive(true);
			seal.GetChild(0).gameObject.SetActive(false);
			seal.GetChild(1).gameObject.SetActive(false);
			seal.GetChild(2).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Game mode 2 asks for at least 6 remaining races; other modes accept any positive count.
	/// </summary>
	private bool getRentAvaiable() {
		if(PPC.GetInt("Game Mode") == 2) {
			return PPC.GetRentedCar(carId) >= 6;
		}
		else {
			return PPC.GetRentedCar(carId) > 0;
		}
	}

	public void addCash() {
		PPC.SetInt("Cash", cash + 5000000);
	}

	/// <summary>
	/// Hides the left arrow on the first car and the right arrow on the last, matching the bounds
	/// in leftAction and rightAction.
	/// </summary>
	void checkDirectionButton() {
		leftBtn.gameObject.SetActive(carId != 1);
		rightBtn.gameObject.SetActive(carId != carsCount);
	}


	bool getAvailableCar() {
		return PPC.GetCar(carId) == 1;
	}

	/// <summary>
	/// Speed is lowered by 65 before it goes to its bar; each bar also gets its own fixed second
	/// argument.
	/// </summary>
	void getCarStats() {
		speedColor.GetComponent<CarStatsScript>().setProgressColor(speed[carId-1] - 65, 25);
		accelerationColor.GetComponent<CarStatsScript>().setProgressColor(acceleration[carId-1], 12);
		steerColor.GetComponent<CarStatsScript>().setProgressColor(steer[carId-1], 42);
		massColor.GetComponent<CarStatsScript>().setProgressColor(mass[carId-1], 1300);
	}

	Transform imageSelect, imageBlock, left, right, back, select;
	Transform alert;

	/// <summary>
	/// Each press handler turns on the control's first child while the pointer is down and turns it
	/// off when the pointer is released.
	/// </summary>
	void selectClickDown() {
		select.GetChild(0).gameObject.SetActive(true);
	}
	void selectClickUp() {
		select.GetChild(0).gameObject.SetActive(false);
	}

	void backClickDown() {
		back.GetChild(0).gameObject.SetActive(true);
	}
	void backClickUp() {
		back.GetChild(0).gameObject.SetActive(false);
	}

	void leftClickDown() {
		left.GetChild(0).gameObject.SetActive(true);
	}
	void leftClickUp() {
		left.GetChild(0).gameObject.SetActive(false);
	}

	void rightClickDown() {
		right.GetChild(0).gameObject.SetActive(true);
	}
	void rightClickUp() {
		right.GetChild(0).gameObject.SetActive(false);
	}

	/// <summary>
	/// Buy and rent highlight a grandchild, the second child of their first child, rather than a
	/// direct child.
	/// </summary>
	void blockClickDown() {
		buy.GetChild(0).GetChild(1).gameObject.SetActive(true);
	}
	void blockClickUp() {
		buy.GetChild(0).GetChild(1).gameObject.SetActive(false);
	}

	void rentClickDown() {
		rent.GetChild(0).GetChild(1).gameObject.SetActive(true);
	}
	void rentClickUp() {
		rent.GetChild(0).GetChild(1).gameObject.SetActive(false);
	}
}
