/*
 * Acts as a collectible star. On its first trigger contact with a collider tagged "Ball" it spawns
 * two pooled particle effects, hides and disables itself, and reports to the level manager and the
 * HUD coin counter. The triggered flag keeps a second contact from counting it twice. Start must
 * have found both the level manager and the HUD before any contact.
 */
using UnityEngine;
using PathologicalGames;

public class FPStarCollect : MonoBehaviour {

	public Transform collectStarParticlePrefab;
	public Transform collectStarNumberParticlePrefab;
	FPLevelManager levelManager;
	Transform hudManager;
	bool triggered = false;
	
	
	// Use this for initialization
	void Start () {
		// The level manager is looked up on the object tagged "Scripts".
		levelManager = GameObject.FindGameObjectWithTag("Scripts").GetComponent<FPLevelManager>();

		if(hudManager == null) {
			hudManager = GameObject.Find("HUDManager").transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D collision) 
	{
		
		// The flag is set after the calls, so collection is reported once even if more ball
		// contacts arrive.
		if(collision.transform.CompareTag("Ball") && !triggered)
		{
			SelfCollected();
			countCoins();
			triggered = true;
		}
				
	}
	
	void SelfCollected()
	{

		Transform particle = PoolManager.Pools["StarCollectParticles"].Spawn(collectStarParticlePrefab);
		// z is set to -1 so the effect is placed in front of the star's plane.
		particle.position = new Vector3(transform.position.x, transform.position.y, -1);

		Transform particleNum = PoolManager.Pools["StarCollectParticles"].Spawn(collectStarNumberParticlePrefab);
		particleNum.position = new Vector3(transform.position.x, transform.position.y, -1);

		// Zero alpha hides the star without deactivating it, and the disabled collider stops
		// further triggers.
		GetComponent<tk2dSprite>().color = new Color(0,0,0,0);
		GetComponent<Collider2D>().enabled = false;

		levelManager.BallDidHitStar();
		
			
	}
	
	
	void fillUI()
	{
	}
	void countCoins()
	{
		hudManager.GetComponent<FPCollectibleCounter>().countCoins();
	}
}
