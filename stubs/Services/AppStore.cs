// Stand-in for the app store and game services: the store's catalogue, purchases and restores.
// The store answers unpaid; only a test's own call sets answerPaid (nothing in the game or host does).
using System.Collections.Generic;
using UnityEngine;

public static class AppStore {
	public static bool answerPaid;

	// Product id to price.
	public static readonly Dictionary<string, string> catalogue = new Dictionary<string, string> {
		{ "theme.laserdance", "0.99" },
		{ "theme.synthrock", "0.99" },
		{ "theme.minimal", "0.99" },
		{ "seasonpass", "1.99" },
	};

	// Every purchase and restore asked, in order ("purchase ID paid|unpaid", "restore N").
	public static readonly List<string> requests = new List<string>();

	public static string GetPrice(string productId) {
		string price;
		return catalogue.TryGetValue(productId, out price) ? price : null;
	}

	public static bool Purchase(string productId) {
		bool paid = answerPaid && catalogue.ContainsKey(productId);
		string line = string.Format("purchase {0} {1}", productId, paid ? "paid" : "unpaid");
		requests.Add(line);
		Debug.Log("Store: " + line);
		return paid;
	}

	// The products the account owns: all of the catalogue when answering paid, none otherwise.
	public static List<string> Restore() {
		List<string> owned = answerPaid ? new List<string>(catalogue.Keys) : new List<string>();
		string line = string.Format("restore {0}", owned.Count);
		requests.Add(line);
		Debug.Log("Store: " + line);
		return owned;
	}
}
