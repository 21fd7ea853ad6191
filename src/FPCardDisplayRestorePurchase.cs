/*
 * Drives a restore-purchase card through Google Play billing. Awake subscribes to the inventory
 * query events and OnDestroy removes them. Restore sets Connecting and sends an inventory query
 * for removeAdsSku. Either event handler ends in OnRestoreDone, which records success or failure
 * and redraws. Update waits for the progress manager before its first draw and treats a premium
 * user as already restored.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class FPCardDisplayRestorePurchase : FPCardDisplay {

	private enum RestoreStatus
	{
		Idle,
		Connecting,
		success,
		fail,
		NotBought,
	}
	
	public const string removeAdsSku = "com.callazo.bouncefillandroid.removeads";

	private RestoreStatus restoreStatus;
	public tk2dTextMesh statusText;
	public GameObject restoreBtn;

	// Use this for initialization
	private void Start () {
	
	}
	
	public override void Update () {
		if (!isReady && FPProgressManager.singleton.isReady)
		{
			isReady = true;
			
			if (FPProgressManager.singleton.isPremiumUser)
			{
				restoreStatus = RestoreStatus.success;
			}
			
			UpdateDisplay(false);
		}
	}
	
	public override void Awake () {
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		base.Awake();
	}
	
	private void OnDestroy()
	{
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
	}
	
	void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) {
		// Success needs a returned purchase whose product id equals removeAdsSku; a query that
		// succeeds without one counts as a failure.
		OnRestoreDone(purchases.Exists(purchase => purchase.productId == removeAdsSku));
	}
	
	void queryInventoryFailedEvent(string error) {
		OnRestoreDone(false);
	}
	
	private void OnRestoreDone(bool result)
	{
		if (result)
		{
			restoreStatus = RestoreStatus.success;
		} else
		{
			restoreStatus = RestoreStatus.fail;
		}
		
		UpdateDisplay(true);		
	}

	
	/// <summary>
	/// Shows the connecting text at once, then asks billing for the remove-ads purchase.
	/// </summary>
	public void Restore()
	{

		restoreStatus = RestoreStatus.Connecting;
		
		UpdateDisplay(true);
		GoogleIAB.queryInventory(new string[] { removeAdsSku });
	}
	
	private void UpdateDisplay(bool allowShow = true)
	{
			Debug.Log("D 1");

		// Fail is tested before the premium check, so a failed restore shows the failure text even
		// for a premium user. NotBought matches no branch and leaves the text unchanged.
		if (restoreStatus == RestoreStatus.Connecting)
		{
						Debug.Log("D 2");
			statusText.text = I2.Loc.ScriptLocalization.TextRestoring;
		} else if (restoreStatus == RestoreStatus.fail)
		{
						Debug.Log("D 3");
			statusText.text = I2.Loc.ScriptLocalization.TextRestoreFailed;
		} else if (restoreStatus == RestoreStatus.success || FPProgressManager.singleton.isPremiumUser)
		{
			statusText.text = I2.Loc.ScriptLocalization.TextRestoreOK;
						Debug.Log("D 4" + FPProgressManager.singleton.isPremiumUser + restoreStatus);
		} else if (restoreStatus == RestoreStatus.Idle)
		{
			statusText.text = string.Empty;
						Debug.Log("D 5");
		} 


	}
}
