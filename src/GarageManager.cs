/*
 * Runs a car-selection garage. Only one model from cars is shown at a time, and the player steps
 * through them with NextCar and PreviousCar. A locked car brings up a price panel, and BuyCar,
 * BuyYes and BuyNo drive the purchase. Unlock flags and prices live in carData, which is loaded on
 * enable and saved on disable. The static unlockedCarIndex and playerCoin hold the last unlocked
 * selection and the coin balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageManager : MonoBehaviour {

	public static GarageManager instance = null;

	public GameObject [] cars;
	public GameObject lockedCarsPanel;
	public GameObject buyCarPanel;
	public GameObject parkingModeLock;
	public GameObject drivingSkillModeLock;
	public Text carPriceText;
	public Text playerCoinText;
	public Text playerCointText2;
	public AudioClip buttonClick;
	public CarData carData;

	public int carIndex;
	/// <summary>
	/// Last unlocked car the player browsed to; Start shows this car, so it must be a valid index
	/// into cars.
	/// </summary>
	public static int unlockedCarIndex;
	public static int playerCoin;
	AudioSource audioSource;

	void Awake(){
		audioSource = GetComponent <AudioSource>();
		// The first GarageManager becomes instance; any later copy destroys its own object.
		if (instance == null) {
			instance = this;
		}
		else if (instance != this) {
			Destroy (gameObject);
		}
	}

	void OnEnable(){
		carData.Load ();

	}
	void OnDisable(){
		carData.Save ();

	}

	void Start () {
		foreach (GameObject car in cars) {
			car.SetActive (false);
		}
		// Before any car is ever selected, the static default is 0, so the first car in the array
		// is shown.
		cars [unlockedCarIndex].SetActive (true);
		carIndex = unlockedCarIndex;

		UpdateCoinText ();
		UpdateLock (carIndex);

		// The parking mode lock is removed once lockTrafficSign reaches 10, and the driving skill
		// lock once lockParking does.
		if (MainMenu.lockTrafficSign >= 10) {
			Destroy (parkingModeLock);
		}

		if (MainMenu.lockParking >= 10) {
			Destroy (drivingSkillModeLock);
		}
	}

	public void BuyCar(){
		buyCarPanel.SetActive (true);
	}

	public void BuyYes () {
		buyCarPanel.SetActive (false);
		// With 1500 coins and a price of 1200, the car unlocks and 300 coins remain; with fewer
		// coins only the panel closes.
		if (playerCoin >= carData.carDataSlots [carIndex].carPrice) {
			carData.carDataSlots [carIndex].isCarUnlocked = true;
			playerCoin -= carData.carDataSlots [carIndex].carPrice;
			UpdateCoinText ();
			UpdateLock (carIndex);
		} else {
			print ("not enough money");
		}
	}

	public void BuyNo () {
		buyCarPanel.SetActive (false);
	}


	void UpdateLock (int currentCar) {
		if (carData.carDataSlots [currentCar].isCarUnlocked == false) {
			lockedCarsPanel.SetActive (true);
			// The literal space groups digits, so a price of 12000 shows as "12 000".
			carPriceText.text = carData.carDataSlots [currentCar].carPrice.ToString ("## ###");
		} else {
			lockedCarsPanel.SetActive (false);
			// Landing on an unlocked car records it, so the garage opens on this car next time.
			unlockedCarIndex = currentCar;
		}
	}

	public void UpdateCoinText () {
		playerCoinText.text = playerCoin.ToString ();
		playerCointText2.text = playerCoin.ToString (); 

	}

	public void NextCar () {
		cars [carIndex].SetActive (false);
		// The position is reset so the car reappears at the garage spot when it is cycled back to.
		cars [carIndex].transform.position = new Vector3 (0f, 0.2f, 0f);
		carIndex ++;
		// With 5 cars, stepping on from index 4 wraps to 0.
		if (carIndex >= cars.Length) {
			carIndex = 0;
		}
		cars [carIndex].SetActive (true);
		PlayButtonSound ();
		UpdateLock (carIndex);
	}

	public void PreviousCar () {
		cars [carIndex].SetActive (false);
		cars [carIndex].transform.position = new Vector3 (0f, 0.2f, 0f);
		carIndex --;
		// Stepping back from index 0 wraps to the last car.
		if (carIndex < 0) {
			carIndex = cars.Length - 1;
		}
		cars [carIndex].SetActive (true);
		PlayButtonSound ();
		UpdateLock (carIndex);
	}

	void PlayButtonSound () {
		// With no clip assigned, nothing plays; audioSource comes from Awake and must be on this
		// object.
		if (buttonClick != null) {
			audioSource.PlayOneShot(buttonClick, 0.5f);	
		}
	}
}
