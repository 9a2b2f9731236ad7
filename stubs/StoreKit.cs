// Stand-in for the iOS StoreKit plugin: logs store calls; purchases answer Failed (unpaid) unless a test sets answerPurchased.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum InAppPurchaseState { Purchased, Deferred, Failed }

public class ISN_Result {
	public bool IsSucceeded;

	public ISN_Result(bool isSucceeded) {
		IsSucceeded = isSucceeded;
	}
}

public class IOSStoreKitResult {
	public InAppPurchaseState State;
	public string ProductIdentifier;

	public IOSStoreKitResult(string productIdentifier, InAppPurchaseState state) {
		ProductIdentifier = productIdentifier;
		State = state;
	}
}

public class ISN_Singleton<T> where T : new() {
	private static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				_instance = new T();
			}
			return _instance;
		}
	}

	internal static void ResetInstance() {
		_instance = default(T);
	}
}

public class IOSInAppPurchaseManager : ISN_Singleton<IOSInAppPurchaseManager> {
	public static event Action<ISN_Result> OnStoreKitInitComplete;
	public static event Action<IOSStoreKitResult> OnTransactionComplete;
	// Test switch: only a test sets it, to have purchases answer Purchased.
	public static bool answerPurchased;
	public List<string> products = new List<string>();

	public static IOSInAppPurchaseManager Instance {
		get { return instance; }
	}

	public void loadStore() {
		Debug.Log("StoreKit: store loaded with " + products.Count + " products");
		if (OnStoreKitInitComplete != null) { OnStoreKitInitComplete(new ISN_Result(true)); }
	}

	public void buyProduct(string productId) {
		// Answers at once and only Purchased or Failed, never Deferred; the real plugin waits for
		// the App Store's answer.
		InAppPurchaseState state = answerPurchased ? InAppPurchaseState.Purchased : InAppPurchaseState.Failed;
		Debug.Log("StoreKit: purchase of " + productId + " answered " + state);
		if (OnTransactionComplete != null) { OnTransactionComplete(new IOSStoreKitResult(productId, state)); }
	}

	internal static void Reset() {
		OnStoreKitInitComplete = null;
		OnTransactionComplete = null;
		answerPurchased = false;
		ResetInstance();
	}
}
