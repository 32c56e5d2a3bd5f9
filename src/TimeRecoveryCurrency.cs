/*
 * A currency that recovers over time. OnCurrencyRecover stores the seconds until the next recovery
 * and, when positive, asks GameManager to start a timer; CurrencyRecoverTimer waits that long and
 * then asks the controller to apply the recovery.
 */
using UnityEngine;
using System.Collections;

public class TimeRecoveryCurrency : Currency {

	private CurrencyController controller;

	private int lastRecoveryTime;
	
	public TimeRecoveryCurrency(CurrencyController pController, Currency.CURRENCY_TYPE pType)
	{
		controller = pController;
		type = pType;
	}

	/// <summary>
	/// 获取距离下个精力回复剩余时间
	/// </summary>
	/// <value>剩余时间</value>
    public int restWaittingTime
	{
		get
		{
            // Returns the stored value unchanged; it does not count down as time passes.
            return lastRecoveryTime;
		}
	}
	
	public IEnumerator CurrencyRecoverTimer()
	{
		yield return new WaitForSeconds(restWaittingTime);
        controller.ApplyRecoverJingLi();
	}

	public bool OnCurrencyRecover(int recoveryTime)
    {
		lastRecoveryTime = recoveryTime;		
		
		// Zero or negative time starts no timer; the method returns true in every case.
		if (lastRecoveryTime > 0) GameManager.GetInstance().StartCurrencyRecoverTimer(lastRecoveryTime);

        return true;
	}
}
