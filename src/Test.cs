using UnityEngine;

public class test : MonoBehaviour {

	int totalCoins = 10;

	// Use this for initialization
	void Start () 
	{}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown("z"))
				SaveCoins(10);	
		if(Input.GetKeyDown("x"))
				SaveCoins(-10);

	}

	/// <summary>
	/// Negative amounts subtract. The total is only logged.
	/// </summary>
	public void SaveCoins(int coins)
	{
		totalCoins += coins;
		Debug.Log(totalCoins);
	}

}
