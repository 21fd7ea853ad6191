using UnityEngine;

/// <summary>
/// Shows totalCoins in the attached tk2dTextMesh at Start and on each Coinsload while enabled.
/// </summary>
public class FPGetGlobalCoins : MonoBehaviour {


	// Use this for initialization
	void Start () {

		GetComponent<tk2dTextMesh>().text = FPProgressManager.singleton.totalCoins.ToString();
		
	}
	
	void OnEnable()
	{
		FPProgressManager.Coinsload += CoinsLoaded;
	}
	
	void OnDisable()
	{
		FPProgressManager.Coinsload -= CoinsLoaded;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void CoinsLoaded()
	{
		GetComponent<tk2dTextMesh>().text = FPProgressManager.singleton.totalCoins.ToString();
	}
}
