/*
 * Runs a car showroom in which the cars and price arrays are parallel lists indexed by the static
 * currentCar, and Start, next and Prev each show only the selected car model and its price tag.
 * The selected index is stored under the "currentcar" PlayerPrefs key: Start reads it, and next
 * and Prev write it. The car1 to car9 handlers spend coins and set a per-car flag to 1. Every
 * refresh hides the price tag of any car whose flag is set. Update spins the showroom object and
 * maps currentCar to carPrice.
 */
using UnityEngine;

public class Garage : MonoBehaviour {
	/// <summary>
	/// cars and price must be the same length and in the same order, since both are indexed by
	/// currentCar; the ownership checks also index price 1 through 9.
	/// </summary>
	public GameObject[] cars;
	/// <summary>
	/// Static, so the value is shared by all instances and stays readable after a scene change.
	/// </summary>
	public static int currentCar;
	public GameObject[] price;
	public GameObject _nextButn;
	public GameObject _prevButn;
	/// <summary>
	/// Rewritten each frame by Update; currentCar 0 matches no branch, so the field keeps its
	/// earlier value there.
	/// </summary>
	public int carPrice;
	// Use this for initialization
	void Start () {
		// A missing key returns 0, so the first run starts on car 0; a stored index outside the
		// arrays would throw at the SetActive calls below.
		currentCar = PlayerPrefs.GetInt ("currentcar");
		// Hiding every car and tag first leaves only the selected pair visible once the two lines
		// after the loops turn them on.
		foreach (GameObject a in cars) {
			a.SetActive(false);		
		}
		foreach (GameObject p in price)
		{
			p.SetActive(false);
		}
		cars [currentCar].SetActive (true);
		price [currentCar].SetActive (true);
      // Hides the tag of each owned car; car 0 has no flag, so its tag stays visible whenever it
      // is selected.
      if (PlayerPrefs.GetInt("car1")==1)
		{
			price[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car2")==1)
		{
			price[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car3")==1)
		{
			price[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car4")==1)
		{
			price[4].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car5")==1)
		{
			price[5].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car6")==1)
		{
			price[6].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car7")==1)
		{
			price[7].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car8")==1)
		{
			price[8].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car9")==1)
		{
			price[9].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// At index 0 only the previous button is shown, at 9 or above only the next button, and in
		// between both are hidden.
		if(currentCar<=0)
		{
			_prevButn.SetActive(true);
			_nextButn.SetActive(false);
		}
		else if(currentCar>=9)
		{
			print("JORDAN");
			_prevButn.SetActive(false);
			_nextButn.SetActive(true);
		}
		else {
			_prevButn.SetActive(false);
			_nextButn.SetActive(false);
		}
		// Adds 0.5 degrees of yaw per frame, so the spin rate follows the frame rate.
		transform.eulerAngles += new Vector3(0,0.5f,0 );
		// Prices are 10000 for car 1, then 50000 more per step: car 2 is 50000 and car 9 is
		// 400000, the same amounts car1 to car9 charge.
		if (currentCar==1) 
		{
			carPrice=10000;
		}
		if (currentCar==2) 
		{
			carPrice=50000;
		}
		if (currentCar==3) 
		{
			carPrice=100000;
		}
		if (currentCar==4) 
		{
			carPrice=150000;
		}
		if (currentCar==5) 
		{
			carPrice=200000;
		}
		if (currentCar==6) 
		{
			carPrice=250000;
		}
		if (currentCar==7) 
		{
			carPrice=300000;
		}
		if (currentCar==8) 
		{
			carPrice=350000;
		}
		if (currentCar==9) 
		{
			carPrice=400000;
		}
	}
	/// <summary>
	/// Does nothing at the last index; otherwise it redraws the single visible car and tag, saves
	/// the index, then re-hides tags of owned cars.
	/// </summary>
	public void next(){
		// Stops at the last array element, so currentCar never exceeds cars.Length - 1.
		if (currentCar<cars.Length-1)
		{
			
		currentCar++;
		foreach (GameObject a in cars) {
			a.SetActive(false);		
		}
		foreach (GameObject p in price)
		{
				p.SetActive(false);
		}
		print (currentCar);
		price [currentCar].SetActive (true);
		cars [currentCar].SetActive (true);
			// Saved at once so the choice is available to the scene StartGame loads.
			PlayerPrefs.SetInt ("currentcar", currentCar);

			
			if (PlayerPrefs.GetInt("car1")==1)
		{
			price[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car2")==1)
		{
			price[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car3")==1)
		{
			price[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car4")==1)
		{
			price[4].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car5")==1)
		{
			price[5].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car6")==1)
		{
			price[6].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car7")==1)
		{
			price[7].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car8")==1)
		{
			price[8].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car9")==1)
		{
			price[9].SetActive(false);
		}
		}
	}
	/// <summary>
	/// Mirrors next in the other direction, saving the index before redrawing; the order gives the
	/// same result.
	/// </summary>
	public void Prev(){
		// Stops at 0, so currentCar never goes negative.
		if (currentCar>0)
		{
		currentCar--;
		PlayerPrefs.SetInt ("currentcar", currentCar);
		foreach (GameObject a in cars) {
			a.SetActive(false);		
		}
		foreach (GameObject p in price)
		{
			p.SetActive(false);
		}
		print (currentCar);
		price [currentCar].SetActive (true);
		cars [currentCar].SetActive (true);

			if (PlayerPrefs.GetInt("car1")==1)
		{
			price[1].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car2")==1)
		{
			price[2].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car3")==1)
		{
			price[3].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car4")==1)
		{
			price[4].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car5")==1)
		{
			price[5].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car6")==1)
		{
			price[6].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car7")==1)
		{
			price[7].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car8")==1)
		{
			price[8].SetActive(false);
		}
		if (PlayerPrefs.GetInt("car9")==1)
		{
			price[9].SetActive(false);
		}
   
      }
		
	}
	/// <summary>
	/// Needs at least 10000 coins, sets the "car1" flag, hides the tag and deducts the price. For
	/// example, 25000 coins leaves 15000; with less, nothing changes. car2 to car9 follow the same
	/// steps with their own prices.
	/// </summary>
	public void car1()
	{
		if(PlayerPrefs.GetInt("coins") >=10000)
		{
			PlayerPrefs.SetInt ("car1", 1);
			
			price[1].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-10000);
		}
	}
	public void car2()
	{
		if(PlayerPrefs.GetInt("coins") >=50000)
		{
      PlayerPrefs.SetInt ("car2", 1);
			price[2].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-50000);
		}
	}
	public void car3()
	{
		if(PlayerPrefs.GetInt("coins") >=100000)
		{
      PlayerPrefs.SetInt ("car3", 1);
			price[3].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-100000);
		}
	}
	public void car4()
	{
		if(PlayerPrefs.GetInt("coins") >=150000)
		{
      PlayerPrefs.SetInt ("car4", 1);
			price[4].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-150000);
		}
	}
	public void car5()
	{
		if(PlayerPrefs.GetInt("coins") >=200000)
		{
      PlayerPrefs.SetInt ("car5", 1);
			price[5].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-200000);
		}
	}
	public void car6()
	{
		if(PlayerPrefs.GetInt("coins") >=250000)
		{
      PlayerPrefs.SetInt ("car6", 1);
			price[6].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-250000);
		}
	}
	public void car7()
	{
		if(PlayerPrefs.GetInt("coins") >=300000)
		{
      PlayerPrefs.SetInt ("car7", 1);
			price[7].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-300000);
		}
	}
	public void car8()
	{
		if(PlayerPrefs.GetInt("coins") >=350000)
		{
      PlayerPrefs.SetInt ("car8", 1);
			price[8].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-350000);
		}
	}
	public void car9()
	{
		if(PlayerPrefs.GetInt("coins") >=400000)
		{
      PlayerPrefs.SetInt ("car9", 1);
			price[9].SetActive(false);
			PlayerPrefs.SetInt("coins",PlayerPrefs.GetInt("coins")-400000);
		}
	}
	/// <summary>
	/// Loads the scene named "s_2" by name.
	/// </summary>
	public void StartGame(){
		Application.LoadLevel ("s_2");
	}
}
