/*
 * Bridges Unity to the Java payment class named in SDK_JAVA_CLASS through static calls. Init must
 * fill myDic first. StartPay then runs a coroutine that waits for ChongZhiController.GetURLBack to
 * produce an order id. Pay maps the game's recharge index to a product name from myDic before
 * calling the Java "Pay" method. Consume and inventory helpers forward to other Java methods by
 * name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DraviTraPaySDK : MonoBehaviour {

	private const string SDK_JAVA_CLASS="cn.gamesdk.unity3d.InAppSdk";
    public static DraviTraPaySDK instance;
	
	private static string[] payIremInfo=new string[]{"130Diamond","342Diamond","715Diamond","1500Diamond","3900Diamond","8125Diamond","65Diamond","195Diamond","975Diamond","1625Diamond","2275Diamond","2600Diamond","Weekly_Card","130Diamonds","325Diamonds","650Diamonds","1300Diamonds","3250Diamonds","6500Diamonds"};
	/// <summary>
	/// Product ids in the order DraviTraGooglePayCallbackController scans them; the position found
	/// there is passed to RechargePool.GetChongZhiInfo.
	/// </summary>
	public static string[] googlePayID=new string[]{"fleet.mg.130","fleet.mg.342","fleet.mg.715","fleet.mg.1500","fleet.mg.3900","fleet.mg.8125","fleet.mg.65","fleet.mg.195","fleet.mg.975","fleet.mg.1625","fleet.mg.2275","fleet.mg.2600","fleet.mg.300","fleet.mg.130s","fleet.mg.325s","fleet.mg.650s","fleet.mg.1300s","fleet.mg.3250s","fleet.mg.3250s"};
	/// <summary>
	/// Maps recharge index to product name; filled by addPoridToDic and read by Pay.
	/// </summary>
	public static Dictionary<int,string> myDic =new Dictionary<int, string>();
	/// <summary>
	/// Holds the product name of the latest Pay call whose index was found.
	/// </summary>
	public static string strindex=string.Empty;


   
	/// <summary>
	/// Opens the Java class for each call and disposes it when the using block ends; args are
	/// passed to the static method apiName as given.
	/// </summary>
	private static void callSdkApi(string apiName,params object[] args)
	{
		
	
		log ("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass androidClasss = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
			androidClasss.CallStatic (apiName, args);
        }
	}
    //获取Instance
    public static DraviTraPaySDK GetInstance()
    {
        // Unity's overloaded null check also treats a destroyed component as null, so in that case
        // a new host GameObject is made.
        if (instance == null)
        {
            instance = new GameObject("DraviTraPaySDK").AddComponent<DraviTraPaySDK>();
        }
        return instance;
    }
	//处理已经购买但是没有消耗的商品

	public static  void toConsumeAsync()
	{
		log ("Unity3D toConsumeAsync calling...");
		using (AndroidJavaClass androidClasss = new AndroidJavaClass (SDK_JAVA_CLASS)) {
			// Forwards to the Java method "togetConsumeAsync" with no arguments.
			callSdkApi("togetConsumeAsync");
			Debug.Log(" DraviTra ------>>>>>> toConsumeAsync");
		}
	}
	public static void toFindQueryInventoryAsync()
	{
	
		log ("Unity3D toFindQueryInventoryAsync calling...");
		using (AndroidJavaClass androidClasss = new AndroidJavaClass (SDK_JAVA_CLASS)) {
			callSdkApi("FindQueryInventoryAsync");
			Debug.Log(" DraviTra ------>>>>>> toFindQueryInventoryAsync");
		}
	}
	//处理已经购买但是没有消耗的商品
	public static void toCurConsume(string productID)
	{
		log ("Unity3D toCurConsume calling...");
		using (AndroidJavaClass androidClasss = new AndroidJavaClass(SDK_JAVA_CLASS))
		{
			// Passes productID as the single argument of the Java "Consume" method.
			callSdkApi("Consume",productID);
			Debug.Log(" DraviTra ------>>>>>> Consume");
		}
	}

	public static void Init()
	{
		addPoridToDic ();
		Debug.Log ("DraviTra to Init Begion ");
	}

	/// <summary>
	/// Dictionary.Add throws ArgumentException for a key already present, so this can run only once
	/// per process; a second Init fails on key 0. Keys are not consecutive: 0-5, 10-21 and 100.
	/// </summary>
	public static void addPoridToDic()
	{
		myDic.Add (0, "130Diamond");
		myDic.Add (1, "342Diamond");
		myDic.Add (2, "715Diamond");
		myDic.Add (3, "1500Diamond");
		myDic.Add (4, "3900Diamond");
		myDic.Add (5, "8125Diamond");
		myDic.Add (10, "65Diamond");
		myDic.Add(12,"195Diamond");
		myDic.Add (15, "975Diamond");
		myDic.Add (17, "1625Diamond");
		myDic.Add (18, "2275Diamond");
        myDic.Add (19, "2600Diamond");
        myDic.Add (100, "Weekly_Card");
        myDic.Add (11, "130Diamonds");
        myDic.Add (13, "325Diamonds");
        myDic.Add (14, "650Diamonds");
        myDic.Add (16, "1300Diamonds");
        myDic.Add (20, "3250Diamonds");
        myDic.Add (21, "6500Diamonds");

		Debug.Log ("Dic  add  is succesed");

	}
	// 新版购买
	public static void Pay(int index,string orderId)
	{
		// An index missing from myDic, e.g. 6, is only logged and nothing reaches the SDK;
		// strindex then keeps its earlier value.
		if (myDic.ContainsKey (index)) {
			strindex = myDic [index];
			Debug.Log ("DraviTra Dic  List  info >" + strindex);
			callSdkApi("Pay",strindex,orderId);
			Debug.Log("DraviTra  to  GooglePay Begion  >>>>"+chongZhiController.DraviTraOrderid);
		} else {
			Debug.Log ("DraviTra Dic List  dont have this id");
		}

	}
	/// <summary>
	/// 下单后发起GooglePay支付
	/// </summary>
	public static void StartPay(int index,string  goodsId){
		// The byte cast keeps only the low eight bits of index, so 100 stays 100 while 256 would
		// become 0.
		GameManager.GetInstance ().StartCoroutine (StartPurchased((byte)index,goodsId));
	}

	/// <summary>
	/// Waits for GetURLBack to finish, then reads DraviTraOrderid. A null or empty order id stops
	/// the purchase here.
	/// </summary>
	public static IEnumerator StartPurchased(byte index,string goodsId){
		// Runs GetURLBack to completion before DraviTraOrderid is read below.
		yield return GameManager.GetInstance ().StartCoroutine (chongZhiController.GetURLBack (index, goodsId));
		Debug.Log ("DraviTra to  GooglePay really go "+chongZhiController.DraviTraOrderid);
		if (!string.IsNullOrEmpty (chongZhiController.DraviTraOrderid)) {
			Debug.Log ("DraviTra  to  GooglePay Begion  <<<<<"+chongZhiController.DraviTraOrderid+index);
			Pay (index, chongZhiController.DraviTraOrderid);
		}
	}
    #region 属性
    public static ChongZhiController chongZhiController
    {
        get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
    }
    #endregion

    #region 内部方法
    private static void log(string str)
    {
        Debug.Log(str);
    }

    #endregion

}
