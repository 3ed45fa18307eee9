/*
 * Runs a grand-prix city picker. Start clears the stored championship values, finds the two race
 * cards, the city entries and the buttons by fixed names under a sibling canvas, and fills the
 * second card with Chicago circuits. A first click on a city highlights it, stores its name and
 * first scene, loads its six circuits into the card that is behind, and starts the swap animation.
 * A second click on the same city moves on through ControllScenes.goDifficult. Update runs the
 * two-phase card swap, using card1's sibling index to tell which card is drawn on top. Every other
 * method relies on the references Start looks up, so Start must run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SceneGrandPrixSceneControll : MonoBehaviour {
	
	float speed;
	Transform card1;
	Transform card2;
	/// <summary>
	/// While true, Update animates the cards; Update does nothing once it is false.
	/// </summary>
	bool card;
	/// <summary>
	/// True during the first phase, when the cards move apart; false during the second phase, when
	/// they settle back.
	/// </summary>
	bool cardStep1;
	bool cardStep2;
	/// <summary>
	/// Speeds in local units per second, scaled by Time.deltaTime. At 60 fps one frame moves a card
	/// about 1000/60 ≈ 16.7 units in x and 80/60 ≈ 1.3 units in y.
	/// </summary>
	float multX;
	float multY;
	/// <summary>
	/// 1 while Chicago circuits are loaded and 2 while New York circuits are loaded.
	/// </summary>
	int idCity;
	Text cityName;
	Text card1Race1;
	Text card1Race2;
	Text card1Race3;
	Text card1Race4;
	Text card1Race5;
	Text card1Race6;
	RawImage card1RaceImage1;
	RawImage card1RaceImage2;
	RawImage card1RaceImage3;
	RawImage card1RaceImage4;
	RawImage card1RaceImage5;
	RawImage card1RaceImage6;
	Text card2Race1;
	Text card2Race2;
	Text card2Race3;
	Text card2Race4;
	Text card2Race5;
	Text card2Race6;
	RawImage card2RaceImage1;
	RawImage card2RaceImage2;
	RawImage card2RaceImage3;
	RawImage card2RaceImage4;
	RawImage card2RaceImage5;
	RawImage card2RaceImage6;
	/// <summary>
	/// City entries inside the scroll view's content; setStars lights the stars of chicago and
	/// newYork.
	/// </summary>
	Transform chicago;
	Transform newYork;
	Transform miami;
	Transform atlanta;
	Transform batonRouge;
	/// <summary>
	/// Public, so Unity serializes them. Texture N is shown on ImageN of whichever card receives
	/// the city's circuits.
	/// </summary>
	public Texture chicagoImage1;
	public Texture chicagoImage2;
	public Texture chicagoImage3;
	public Texture chicagoImage4;
	public Texture chicagoImage5;
	public Texture chicagoImage6;
	public Texture newYorkImage1;
	public Texture newYorkImage2;
	public Texture newYorkImage3;
	public Texture newYorkImage4;
	public Texture newYorkImage5;
	public Texture newYorkImage6;
	Transform content;
	Transform back;
	Transform select;
	/// <summary>
	/// Record the city clicked last, so that a second click on the same city goes on to the
	/// difficulty step instead of animating again.
	/// </summary>
	bool selectedChicago;
	bool selectedNewYork;

	/// <summary>
	/// Resets the grand-prix state for four entries, numbered "1" to "4": points, artist and car
	/// ids go to 0, coins go to 0, and "Game Mode" is set to 2. This runs on every enable (a later
	/// one through OnEnable), so opening the screen always starts a fresh championship.
	/// </summary>
	void Start () {
		idCity = 1;
		PPC.SetInt ("Game Mode", 2);
		PPC.SetGPPoints ("1", 0);
		PPC.SetGPPoints ("2", 0);
		PPC.SetGPPoints ("3", 0);
		PPC.SetGPPoints ("4", 0);
		PPC.SetArtistID ("1", 0);
		PPC.SetArtistID ("2", 0);
		PPC.SetArtistID ("3", 0);
		PPC.SetArtistID ("4", 0);
		PPC.SetCarID ("1", 0);
		PPC.SetCarID ("2", 0);
		PPC.SetCarID ("3", 0);
		PPC.SetCarID ("4", 0);
		PPC.SetInt ("Coins", 0);
		speed = 2200f;
		multX = 1000;
		multY = 80;
		// Because cardStep1 stays false here, the first frames run only Update's settling phase,
		// which ends by snapping both cards to their rest positions.
		card = true;

		// Transform.Find returns null when a name is missing, so the next chained call throws
		// NullReferenceException. The canvas must be a sibling of this object, named exactly as
		// written.
		card1 = transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Card1");
		card2 = transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Card2");
		cityName = transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Title2").GetComponent<Text> ();

		content = transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Scroll View").Find ("Viewport").Find ("Content");

		chicago = content.Find ("Chicago");
		newYork = content.Find ("NewYork");
		miami = content.Find ("Miami");
		atlanta = content.Find ("Atlanta");
		batonRouge = content.Find ("BatonRouge");

		card1RaceImage1 = card1.Find ("Image1").GetComponent<RawImage> ();
		card1RaceImage2 = card1.Find ("Image2").GetComponent<RawImage> ();
		card1RaceImage3 = card1.Find ("Image3").GetComponent<RawImage> ();
		card1RaceImage4 = card1.Find ("Image4").GetComponent<RawImage> ();
		card1RaceImage5 = card1.Find ("Image5").GetComponent<RawImage> ();
		card1RaceImage6 = card1.Find ("Image6").GetComponent<RawImage> ();

		card2RaceImage1 = card2.Find ("Image1").GetComponent<RawImage> ();
		card2RaceImage2 = card2.Find ("Image2").GetComponent<RawImage> ();
		card2RaceImage3 = card2.Find ("Image3").GetComponent<RawImage> ();
		card2RaceImage4 = card2.Find ("Image4").GetComponent<RawImage> ();
		card2RaceImage5 = card2.Find ("Image5").GetComponent<RawImage> ();
		card2RaceImage6 = card2.Find ("Image6").GetComponent<RawImage> ();

		// Each race label sits two levels below its image, as the first child of the image's first
		// child.
		card1Race1 = card1.Find ("Image1").GetChild(0).GetChild(0).GetComponent<Text>();
		card1Race2 = card1.Find ("Image2").GetChild(0).GetChild(0).GetComponent<Text>();
		card1Race3 = card1.Find ("Image3").GetChild(0).GetChild(0).GetComponent<Text>();
		card1Race4 = card1.Find ("Image4").GetChild(0).GetChild(0).GetComponent<Text>();
		card1Race5 = card1.Find ("Image5").GetChild(0).GetChild(0).GetComponent<Text>();
		card1Race6 = card1.Find ("Image6").GetChild(0).GetChild(0).GetComponent<Text>();
		card2Race1 = card2.Find ("Image1").GetChild(0).GetChild(0).GetComponent<Text>();
		card2Race2 = card2.Find ("Image2").GetChild(0).GetChild(0).GetComponent<Text>();
		card2Race3 = card2.Find ("Image3").GetChild(0).GetChild(0).GetComponent<Text>();
		card2Race4 = card2.Find ("Image4").GetChild(0).GetChild(0).GetComponent<Text>();
		card2Race5 = card2.Find ("Image5").GetChild(0).GetChild(0).GetComponent<Text>();
		card2Race6 = card2.Find ("Image6").GetChild(0).GetChild(0).GetComponent<Text>();

		back = transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Back");

		// Pointer down and pointer up show and hide Back's first child, which serves as a
		// pressed-state overlay.
		EventTrigger.Entry backDown = new EventTrigger.Entry ();
		backDown.eventID = EventTriggerType.PointerDown;        
		backDown.callback.AddListener((eventData) => { backClickDown(); });
		back.GetComponent<EventTrigger> ().triggers.Add(backDown);

		EventTrigger.Entry backUp = new EventTrigger.Entry ();
		backUp.eventID = EventTriggerType.PointerUp;        
		backUp.callback.AddListener((eventData) => { backClickUp(); });
		back.GetComponent<EventTrigger> ().triggers.Add(backUp);

		select = transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Select");

		EventTrigger.Entry selectDown = new EventTrigger.Entry ();
		selectDown.eventID = EventTriggerType.PointerDown;        
		selectDown.callback.AddListener((eventData) => { selectClickDown(); });
		select.GetComponent<EventTrigger> ().triggers.Add(selectDown);

		EventTrigger.Entry selectUp = new EventTrigger.Entry ();
		selectUp.eventID = EventTriggerType.PointerUp;        
		selectUp.callback.AddListener((eventData) => { selectClickUp(); });
		select.GetComponent<EventTrigger> ().triggers.Add(selectUp);

		// With no city marked yet, Chicago counts as selected, because card2 is filled with
		// Chicago just below. A first Chicago click therefore goes straight to the difficulty
		// step.
		if (!selectedChicago && !selectedNewYork) {
			selectedChicago = true;
		}

		setStars ();
		
		// card2 gets Chicago's circuits to match idCity 1; card1 keeps whatever the hierarchy
		// gives it until a city is picked.
		card2Race1.text = "79th St Essex";
		card2Race2.text = "South Green";
		card2Race3.text = "South Green Rev";
		card2Race4.text = "79th St Essex Rev";
		card2Race5.text = "Normal St";
		card2Race6.text = "Normal St Rev";

		card2RaceImage1.texture = chicagoImage1;
		card2RaceImage2.texture = chicagoImage2;
		card2RaceImage3.texture = chicagoImage3;
		card2RaceImage4.texture = chicagoImage4;
		card2RaceImage5.texture = chicagoImage5;
		card2RaceImage6.texture = chicagoImage6;

		EventTrigger.Entry backClick = new EventTrigger.Entry ();
		backClick.eventID = EventTriggerType.PointerClick;        
		backClick.callback.AddListener((eventData) => { transform.parent.parent.GetComponent<ControllScenes>().back(); });
		// GetChild(8) picks Component's ninth child by position, so reordering Component's
		// children changes which element calls ControllScenes.back on the grandparent.
		transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").GetChild(8).GetComponent<EventTrigger> ().triggers.Add(backClick);
	}

	void OnEnable () {
		// The first enable is followed by the engine's own Start, so only a later enable calls it;
		// the first opening adds each click handler once.
		if (card1 != null)
			Start ();
	}

	/// <summary>
	/// Each branch assumes the two cards hold sibling indices 2 and 3; the card at index 3 is drawn
	/// over the other. In phase one the top card moves left and up while the other moves right and
	/// down. Once the top card passes x = -100, their indices swap. Starting from x = -17.9 at 1000
	/// units/s, this takes about 0.08 s.
	/// </summary>
	void Update () {
		if (card) {
			if (cardStep1) {
				if (card1.GetSiblingIndex () == 3) {
					card1.localPosition = new Vector3 (card1.localPosition.x - multX * Time.deltaTime, card1.localPosition.y + multY * Time.deltaTime, 0f);
					card2.localPosition = new Vector3 (card2.localPosition.x + multX * Time.deltaTime, card2.localPosition.y - multY * Time.deltaTime, 0f);
					if (card1.localPosition.x < -100) {
						cardStep1 = false;
						// Swapping the indices puts card2 on top; after this, the else branch of
						// phase two handles card1 as the card behind.
						card1.SetSiblingIndex (2);
						card2.SetSiblingIndex (3);
					}
				} else {
					card2.localPosition = new Vector3 (card2.localPosition.x - multX * Time.deltaTime, card2.localPosition.y + multY * Time.deltaTime, 0f);
					card1.localPosition = new Vector3 (card1.localPosition.x + multX * Time.deltaTime, card1.localPosition.y - multY * Time.deltaTime, 0f);
					if (card2.localPosition.x < -100) {
						cardStep1 = false;
						card2.SetSiblingIndex (2);
						card1.SetSiblingIndex (3);
					}
				}
			} else {
				// In phase two the card now behind (index 2) moves right and down and the top card
				// moves left and up, with vertical speed multY * 2 / 5 = 160 / 5 = 32 units/s. The
				// phase ends when the card behind passes x = 0.
				if (card1.GetSiblingIndex () == 2) {
					card2.localPosition = new Vector3 (card2.localPosition.x - multX * Time.deltaTime, card2.localPosition.y + multY * 2 / 5 * Time.deltaTime, 0f);
					card1.localPosition = new Vector3 (card1.localPosition.x + multX * Time.deltaTime, card1.localPosition.y - multY * 2 / 5 * Time.deltaTime, 0f);
					if (card1.localPosition.x > 0) {
						card = false;
						// Snapping to fixed positions removes the per-frame drift left by
						// deltaTime. The top card rests at (-17.9, -268) and the card behind at
						// (0, -277.4).
						card2.localPosition = new Vector3 (-17.9f, -268f, 0f);
						card1.localPosition = new Vector3 (0, -277.4f, 0f);
					}
				} else {
					card1.localPosition = new Vector3 (card1.localPosition.x - multX * Time.deltaTime, card1.localPosition.y + multY * 2 / 5 * Time.deltaTime, 0f);
					card2.localPosition = new Vector3 (card2.localPosition.x + multX * Time.deltaTime, card2.localPosition.y - multY * 2 / 5 * Time.deltaTime, 0f);
					if (card2.localPosition.x > 0) {
						card = false;
						card1.localPosition = new Vector3 (-17.9f, -268f, 0f);
						card2.localPosition = new Vector3 (0, -277.4f, 0f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reads each city's stored star count. Values 1 to 3 turn on the first child of that many
	/// stars and turn off the rest. Any other value, such as 0, matches no case and leaves the
	/// stars unchanged.
	/// </summary>
	void setStars(){
		switch(PPC.GetInt("ChicagoStar")){
		case 1:
			chicago.Find ("Stars").Find ("Star1").GetChild (0).gameObject.SetActive(true);
			chicago.Find ("Stars").Find ("Star2").GetChild (0).gameObject.SetActive(false);
			chicago.Find ("Stars").Find ("Star3").GetChild (0).gameObject.SetActive(false);
			break;
		case 2:
			chicago.Find ("Stars").Find ("Star1").GetChild (0).gameObject.SetActive(true);
			chicago.Find ("Stars").Find ("Star2").GetChild (0).gameObject.SetActive(true);
			chicago.Find ("Stars").Find ("Star3").GetChild (0).gameObject.SetActive(false);
			break;
		case 3:
			chicago.Find ("Stars").Find ("Star1").GetChild (0).gameObject.SetActive(true);
			chicago.Find ("Stars").Find ("Star2").GetChild (0).gameObject.SetActive(true);
			chicago.Find ("Stars").Find ("Star3").GetChild (0).gameObject.SetActive(true);
			break;
		}
		switch(PPC.GetInt("NewYorkStar")){
		case 1:
			newYork.Find ("Stars").Find ("Star1").GetChild (0).gameObject.SetActive(true);
			newYork.Find ("Stars").Find ("Star2").GetChild (0).gameObject.SetActive(false);
			newYork.Find ("Stars").Find ("Star3").GetChild (0).gameObject.SetActive(false);
			break;
		case 2:
			newYork.Find ("Stars").Find ("Star1").GetChild (0).gameObject.SetActive(true);
			newYork.Find ("Stars").Find ("Star2").GetChild (0).gameObject.SetActive(true);
			newYork.Find ("Stars").Find ("Star3").GetChild (0).gameObject.SetActive(false);
			break;
		case 3:
			newYork.Find ("Stars").Find ("Star1").GetChild (0).gameObject.SetActive(true);
			newYork.Find ("Stars").Find ("Star2").GetChild (0).gameObject.SetActive(true);
			newYork.Find ("Stars").Find ("Star3").GetChild (0).gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Writes Chicago's circuits into the card that is currently behind, so phase one of Update
	/// brings the new content forward. Setting card and cardStep1 restarts the animation from its
	/// first phase.
	/// </summary>
	void selectChicago(){
		idCity = 1;
		cityName.text = "Chicago Circuits";

		if (card1.GetSiblingIndex () == 3) {
			card2Race1.text = "79th St Essex";
			card2Race2.text = "South Green";
			card2Race3.text = "South Green Rev";
			card2Race4.text = "79th St Essex Rev";
			card2Race5.text = "Normal St";
			card2Race6.text = "Normal St Rev";

			card2RaceImage1.texture = chicagoImage1;
			card2RaceImage2.texture = chicagoImage2;
			card2RaceImage3.texture = chicagoImage3;
			card2RaceImage4.texture = chicagoImage4;
			card2RaceImage5.texture = chicagoImage5;
			card2RaceImage6.texture = chicagoImage6;
		} else {
			card1Race1.text = "79th St Essex";
			card1Race2.text = "South Green";
			card1Race3.text = "South Green Rev";
			card1Race4.text = "79th St Essex Rev";
			card1Race5.text = "Normal St";
			card1Race6.text = "Normal St Rev";

			card1RaceImage1.texture = chicagoImage1;
			card1RaceImage2.texture = chicagoImage2;
			card1RaceImage3.texture = chicagoImage3;
			card1RaceImage4.texture = chicagoImage4;
			card1RaceImage5.texture = chicagoImage5;
			card1RaceImage6.texture = chicagoImage6;
		}
		card = true;
		cardStep1 = true;
	}

	/// <summary>
	/// Same as selectChicago, with New York's six circuit names and textures, and idCity 2.
	/// </summary>
	void selectNewYork(){
		idCity = 2;
		cityName.text = "New York Circuits";

		if (card1.GetSiblingIndex () == 3) {
			card2Race1.text = "Building";
			card2Race2.text = "Central Park";
			card2Race3.text = "Bridge";
			card2Race4.text = "Building Rev";
			card2Race5.text = "Bridge Rev";
			card2Race6.text = "Central Park Rev";

			card2RaceImage1.texture = newYorkImage1;
			card2RaceImage2.texture = newYorkImage2;
			card2RaceImage3.texture = newYorkImage3;
			card2RaceImage4.texture = newYorkImage4;
			card2RaceImage5.texture = newYorkImage5;
			card2RaceImage6.texture = newYorkImage6;
		} else {
			card1Race1.text = "Building";
			card1Race2.text = "Central Park";
			card1Race3.text = "Bridge";
			card1Race4.text = "Building Rev";
			card1Race5.text = "Bridge Rev";
			card1Race6.text = "Central Park Rev";
			
			card1RaceImage1.texture = newYorkImage1;
			card1RaceImage2.texture = newYorkImage2;
			card1RaceImage3.texture = newYorkImage3;
			card1RaceImage4.texture = newYorkImage4;
			card1RaceImage5.texture = newYorkImage5;
			card1RaceImage6.texture = newYorkImage6;
		}
		card = true;
		cardStep1 = true;
	}

	/// <summary>
	/// Disables card1's Button and enables card2's. markChicago runs before the branch, so the city
	/// and scene strings are stored even when the click leads straight to the difficulty step.
	/// Whichever branch runs, Chicago ends up marked as selected and New York unmarked.
	/// </summary>
	public void clickChicago(){
		card1.GetComponent<Button> ().enabled = false;
		card2.GetComponent<Button> ().enabled = true;
		markChicago (true);
		markNewYork (false);
		if (selectedChicago) {
			selectedChicago = false;
			PPC.SetInt ("Coins", 0);

			// GameObject.Find looks up an active object by name; it returns null when no active
			// object is called "Controll".
			GameObject.Find ("Controll").GetComponent<ControllScenes> ().goDifficult ();
		} else {
			selectChicago ();
		}
		selectedChicago = true;
		selectedNewYork = false;
	}

	/// <summary>
	/// Mirror of clickChicago: card1's Button is enabled, card2's is disabled, and New York becomes
	/// the marked city.
	/// </summary>
	public void clickNewYork(){
		card1.GetComponent<Button> ().enabled = true;
		card2.GetComponent<Button> ().enabled = false;
		markChicago (false);
		markNewYork (true);
		if (selectedNewYork) {
			selectedNewYork = false;
			PPC.SetInt ("Coins", 0);

			GameObject.Find ("Controll").GetComponent<ControllScenes> ().goDifficult ();
		} else {
			selectNewYork ();
		}
		selectedChicago = false;
		selectedNewYork = true;
	}

	/// <summary>
	/// Goes to the difficulty step without resetting Coins and without touching the stored city or
	/// selection flags.
	/// </summary>
	public void clickChicagoCard(){
		GameObject.Find ("Controll").GetComponent<ControllScenes> ().goDifficult ();
	}

	public void clickNewYorkCard(){
		GameObject.Find ("Controll").GetComponent<ControllScenes> ().goDifficult ();
	}

	/// <summary>
	/// Selecting stores the city name and the first race scene name, and sets the entry's highlight
	/// alpha to 1. Deselecting keeps the same color with alpha 0, so only the highlight's
	/// visibility changes.
	/// </summary>
	void markChicago(bool select){
		if (select) {
			PPC.SetString ("Selected City", "Chicago");
			PPC.SetString ("Scene Selection", "Scene79EssexNew");
			content.Find ("Chicago").GetComponent<RawImage> ().color = new Color(0.21f, 0.53f, 0.1568f, 1);
		} else {
			content.Find ("Chicago").GetComponent<RawImage> ().color = new Color(0.21f, 0.53f, 0.1568f, 0);
		}
	}

	void markNewYork(bool select){
		if (select) {
			PPC.SetString ("Selected City", "NewYork");
			PPC.SetString ("Scene Selection", "SceneNYBuilding");
			content.Find ("NewYork").GetComponent<RawImage> ().color = new Color(0.21f, 0.53f, 0.1568f, 1);
		} else {
			content.Find ("NewYork").GetComponent<RawImage> ().color = new Color(0.21f, 0.53f, 0.1568f, 0);
		}
	}

	/// <summary>
	/// The overlay stays visible until backClickUp hides it on pointer up.
	/// </summary>
	void backClickDown(){
		transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Back").GetChild (0).gameObject.SetActive (true);
	}

	void backClickUp(){
		transform.parent.Find ("CanvasGrandPrixScene").Find ("Component").Find ("Back").GetChild (0).gameObject.SetActive (false);
	}

	void selectClickDown(){
	}

	void selectClickUp(){
	}

	public void playAnimationShake(){
	}
}
