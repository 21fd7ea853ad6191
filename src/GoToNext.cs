using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToNext : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<tk2dTextMesh>().text = SceneManager.GetActiveScene().name;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown("space"))
		{
			// Follows build order, not levelOrders.
			SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
		}
	}
}
