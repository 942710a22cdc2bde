/*
 * Slides a row of bus models along x in 20-unit steps while the left or right button is held,
 * tracking the shown bus as i, which is 1-based and bounded by the child count. Update prices the
 * shown bus, toggles the buy/lock buttons and sets shop_script.active_bus every frame. Purchases
 * are saved in ObscuredPrefs as a count under "P" plus one "Player_Buses" entry per purchase, and
 * are reloaded in Start. Cash is spent from playerCash_script.Totalcash.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class movement : MonoBehaviour {

	private float x;
	private float prevBusX;
	/// <summary>
	/// prevBusX and nextBusX are the x targets one step right and one step left, starting at 0 and
	/// -20. They only line up with the row's slots when x starts at 0.
	/// </summary>
	private float nextBusX=-20f;
	private bool btn_down;
	private bool btn_downleft;
	private bool rightactive;
	private bool leftactive;
	public int i=1;
	private bool bought_car;
	private bool nocashEnabled;
	public int totalchilds;
	private int cost;
	private int temp;
	public GameObject Buy_btn;
	public GameObject Lock_btn; 
	public GameObject select_btn;
	public GameObject nocash_txt;
	public System.Collections.Generic.List<int> Bought;
	private int boughtCount;
	private float time;

	private Soundmanager sm;
	// Use this for initialization

	void Awake()
	{

		boughtCount = ObscuredPrefs.GetInt("P");
		nocash_txt.SetActive(false);
		sm = GameObject.FindGameObjectWithTag ("soundManager").GetComponent<Soundmanager> ();

		}
	void Start () 
	{
		x=this.transform.position.x;
		totalchilds = this.transform.childCount;

		// Saved purchase keys are numbered from 1 up to the stored count; a count of 0 loads
		// nothing.
		for (int i = 1; i <= boughtCount; i++) 
		{
			Bought.Add (ObscuredPrefs.GetInt ("Player_Buses" + i));
		}
	

		}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("menu");
		}

		// Bus 1 has no price. For an i not listed here, cost keeps its previous value.
		if(i==2)
		{
			cost=2500;
		}
		else if(i==3)
		{
			cost=7500;
		}
		else if(i==4)
		{
			cost=15000;
		}
		else if(i==5)
		{
			cost=30000;
		}
        else if (i==6)
        {
            cost = 50000;
        }

		if (nocashEnabled) 
		{
			time += Time.deltaTime;
			if (time >= 1.5f)
			{
				nocash_txt.SetActive(false);
				nocashEnabled = false;
				time = 0;
			}
		}

		// This is written every frame for the shown bus, whether or not it has been bought.
		shop_script.active_bus = i-1;

		// bought_car ends up true exactly when Bought contains i. The loop repeats that one check,
		// so an empty list leaves the previous value in place.
		if (Bought != null) 
		{
			for (int n = 0; n < Bought.Count; n++) 
			{
				if(Bought.Contains(i))
				{
					bought_car = true;
				}
				else
				{
					bought_car = false;
				}
			}
		}
		if (i > 1 && bought_car == false) 
		{
			Buy_btn.SetActive (true);
			Lock_btn.SetActive (true);
		} 
		else 
		{
			Buy_btn.SetActive(false);
			Lock_btn.SetActive(false);
		}
		// While right is held, x moves left at 30 units/s until it passes nextBusX, and then i
		// advances if more children remain. For example, from bus 1 at x 0, passing -20 gives i=2,
		// and the next block then moves nextBusX to -40.
		if(btn_down == true && rightactive==false)
		{
			if(x >= nextBusX)
			{
				
				leftactive = true;
				x-=Time.deltaTime*30f;
			}
			else 
			{
				btn_down = false;
				leftactive = false;
				if(i<totalchilds)
				{
					i++;
				
					if(i>2)
					{
					prevBusX-=20f;
				}
		   }
			}
		}
		

		// Once x reaches the left target, that target shifts one more step, as long as further
		// buses exist.
		if (x<=nextBusX && btn_down == false && i < totalchilds)
		{
			nextBusX-=20f;
			
			
		}
		// Mirror of the right-hand slide: x moves right until it reaches prevBusX, then i steps
		// back and nextBusX follows.
		if(btn_downleft == true && leftactive==false)
		{
			if(x < prevBusX)
			{
			rightactive = true;
			x+=Time.deltaTime*30f;
			
			}
			else 
			{
				btn_downleft = false;
				rightactive = false;
				if(i>1)
				{
				i--;
					
					if (i<totalchilds-1)
					{
				nextBusX+=20f;
					}	
				}
				
			}
		}
		if (x >= prevBusX && btn_downleft == false && i>1)
		{
			prevBusX+=20f;
		}
		
		
		
		this.transform.position=new Vector3(x,this.transform.position.y,this.transform.position.z);
	}

	/// <summary>
	/// true starts the slide and false halts it. Every call plays the selection sound, on press and
	/// on release.
	/// </summary>
	public void right_btn (bool down)
	{
		btn_down = down;
		sm.BusSelectionSound ();
	}
	public void left_btn (bool down)
	{
		btn_downleft = down;
		sm.BusSelectionSound ();
	}

	/// <summary>
	/// The buy button is hidden for bus 1 and for owned buses, so only those can be selected here.
	/// </summary>
	public void select_car()
	{
		if (Buy_btn.gameObject.activeInHierarchy == false) 
		{
			shop_script.active_bus = i-1;
		}
	}

	/// <summary>
	/// The purchase is appended as entry number boughtCount, and cash is saved as an encrypted
	/// string under the encrypted "Cash" key that playerCash_script reads. If the player can't
	/// afford it, nocash_txt shows for 1.5 s through Update's timer.
	/// </summary>
	public void Buy_Btn()
	{
			Debug.Log ("Buses:"+cost);
			
		   if (playerCash_script.Totalcash >= cost) 
		      {
			     playerCash_script.Totalcash -= cost;
			     Buy_btn.gameObject.SetActive (false);
			     bought_car = true;
			     Bought.Add (i);
			     boughtCount++;
			     ObscuredPrefs.SetInt ("P", boughtCount);
			     ObscuredPrefs.SetInt ("Player_Buses" + boughtCount, i);
			     string cashKey = TripleDESEncryptor.Encrypt ("Cash", true);
			     ObscuredPrefs.SetString (cashKey, TripleDESEncryptor.Encrypt (playerCash_script.Totalcash.ToString (), true));
		      } 
		   else 
		      {

                Debug.Log ("You Don't have enough money to buy this BUS");
                nocash_txt.SetActive (true);
                nocashEnabled = true;
					
			
			}
		     

		
	}

}
