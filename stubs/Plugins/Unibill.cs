// Stand-in for the Unibill store plug-in (a billing service, not rebuilt): it starts, names its items, and answers every purchase unpaid.
using System;
using UnityEngine;
using Unibill;

public static class Unibiller
{
	public static bool Initialised { get; private set; }
	public static event Action<PurchaseEvent> onPurchaseCompleteEvent;

	public static void Initialise(object config)
	{
		Initialised = true;
		Debug.Log("[store] started");
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		return new PurchasableItem(id, "$0.99", "USD");
	}

	/// <summary>No payment can be taken here: the request is printed and nothing is bought.</summary>
	public static void initiatePurchase(PurchasableItem item, string developerPayload)
	{
		Debug.Log("[store] purchase asked: " + (item == null ? "(none)" : item.Id + " " + item.localizedPriceString) + " -> not paid");
	}

	public static void restoreTransactions()
	{
		Debug.Log("[store] restore asked: nothing owned");
	}

	/// <summary>For tests only: completes a purchase of the item, as a paid store would. Nothing in the program calls it.</summary>
	public static void CompletePurchaseForTest(string id)
	{
		onPurchaseCompleteEvent?.Invoke(new PurchaseEvent(GetPurchasableItemById(id)));
	}
}

public class PurchasableItem
{
	public string Id { get; private set; }
	public string localizedPriceString { get; private set; }
	public string isoCurrencySymbol { get; private set; }
	public PurchasableItem(string id, string price, string currency) { Id = id; localizedPriceString = price; isoCurrencySymbol = currency; }
}

namespace Unibill
{
	public class PurchaseEvent
	{
		public PurchasableItem PurchasedItem { get; private set; }
		public PurchaseEvent(PurchasableItem item) { PurchasedItem = item; }
	}
}
