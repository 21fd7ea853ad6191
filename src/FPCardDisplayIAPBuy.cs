/*
 * Shows a card's purchase status and price label. Update waits until the progress manager is
 * ready, then draws the display once. A premium user is marked as a success before that first
 * draw. UpdateDisplay chooses the status text, then calls UpdatePrice, which writes a fixed label.
 */
using UnityEngine;
using Prime31;

public class FPCardDisplayIAPBuy : FPCardDisplay {

	private enum BuyStatus
	{
		Idle,
		buying,
		success,
		fail,
	}
	
	private BuyStatus buyStatus;
	public tk2dTextMesh statusText;
	public tk2dTextMesh priceText;
	public GameObject buy;

	// Use this for initialization
	private void Start () {
	
	}
	
	public override void Update () {
		if (!isReady && FPProgressManager.singleton.isReady)
		{
			isReady = true;
			
			if (FPProgressManager.singleton.isPremiumUser)
			{
				buyStatus = BuyStatus.success;
			}
			
			UpdateDisplay();
		}
	}
	
	public override void Awake () {
		base.Awake();
		
		

	}
	
	private void OnDestroy()
	{
		
	}
	
	private void UpdateDisplay()
	{
		// Buying is checked first, so a purchase in progress shows the purchasing text even for a
		// premium user.
		if (buyStatus == BuyStatus.buying)
		{
			statusText.text = I2.Loc.ScriptLocalization.TextPurchasing;
		} else if (buyStatus == BuyStatus.success || FPProgressManager.singleton.isPremiumUser)
		{
			statusText.text = I2.Loc.ScriptLocalization.TextPurchaseSuccess;
		} else if (buyStatus == BuyStatus.Idle)
		{
			
			statusText.text = string.Empty;
		} else if (buyStatus == BuyStatus.fail)
		{
			statusText.text = I2.Loc.ScriptLocalization.TextPurchaseFailedTryAgain;
		}


		UpdatePrice(); 
	
	}
	
	private void UpdatePrice()
	{
		Debug.Log("UpdatPrice1");
		if (priceText == null) return;
		Debug.Log("UpdatPrice2");

		Debug.Log("UpdatPrice3");
		string updatedPrice = "BUY";
		priceText.text = updatedPrice;


	}
}
