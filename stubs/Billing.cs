// Stand-in for the store's billing: nothing is charged. It holds the store's prices and answers every
// purchase unpaid; only a test's own code sets paid.
using System.Collections.Generic;
using UnityEngine;

public static class Billing
{
	public static bool paid;
	public static Dictionary<string, decimal> prices = new ();

	public static bool Purchase (string productID)
	{
		bool result = paid && prices.ContainsKey (productID);
		Debug.Log ("Store: " + productID + (result ? " paid" : " not paid"));
		return result;
	}
}
