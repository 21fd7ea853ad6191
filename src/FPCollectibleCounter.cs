/*
 * Keeps a running coin total and shows it in a tk2d text mesh. Each countCoins call adds the coin
 * value held by the FPProgressManager singleton, not the local coinValue field.
 */
using UnityEngine;

public class FPCollectibleCounter : MonoBehaviour {

	public GameObject collectibleUI;
	int accumulativeCollectibles;

	public Transform txtCollectedCoins;

	int coinValue=10;	
	Vector3 startPosition = new Vector3 (0, 0, 0);

	
	// Use this for initialization
	void Start () 
	{
				txtCollectedCoins.GetComponent<tk2dTextMesh>().text = "0";
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void countCoins()
	{
		accumulativeCollectibles+= SingletonMonoBehaviour<FPProgressManager>.singleton.coinValue;

		if (txtCollectedCoins != null)
			txtCollectedCoins.GetComponent<tk2dTextMesh>().text = accumulativeCollectibles.ToString();
	}
}
