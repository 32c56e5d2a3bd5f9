/*
 * Declares a class with an empty constructor and a static Pay method that takes a receipt and five
 * product fields as strings.
 */
using UnityEngine;

public class ChartboostMySDK {

	public ChartboostMySDK() {
		
	}

	public static void Pay(string receipt, string productTitle, string productDescription, string productPrice, string productCurrency, string productIdentifier) {
	}
}
