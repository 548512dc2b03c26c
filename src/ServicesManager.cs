using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The store and the game services (login, rating popup, scores, achievements). A purchase or restore
/// the store answers as paid unlocks what was bought, saves, and sends refreshIAPStatus to the caller.
/// </summary>
public class ServicesManager : MonoBehaviour {

	// One product a theme (named as the theme), and the season pass for all of them.
	public enum AvoidIAP {
		laserDance,
		synthRock,
		minimal,
		seasonPass
	}

	public static ServicesManager instance;

	void Awake () {
		instance = this;
	}

	static string themeOf (AvoidIAP product) {
		return product.ToString().ToLower();
	}

	static string productId (AvoidIAP product) {
		if (product == AvoidIAP.seasonPass) {
			return "seasonpass";
		}
		return "theme." + themeOf(product);
	}

	/// <summary>
	/// True for a theme the store sells; the others are free.
	/// </summary>
	public static bool isThemeSold (string theme) {
		AvoidIAP product;
		return productOfTheme(theme, out product);
	}

	static bool productOfTheme (string theme, out AvoidIAP product) {
		foreach (AvoidIAP p in System.Enum.GetValues(typeof(AvoidIAP))) {
			if (p != AvoidIAP.seasonPass && themeOf(p) == theme) {
				product = p;
				return true;
			}
		}
		product = AvoidIAP.seasonPass;
		return false;
	}

	/// <summary>
	/// The store's price of the theme, empty for a theme it does not sell.
	/// </summary>
	public string getPrice (string theme) {
		AvoidIAP product;
		if (productOfTheme(theme, out product)) {
			return AppStore.GetPrice(productId(product));
		}
		return string.Empty;
	}

	public void purchase (string theme, GameObject caller) {
		AvoidIAP product;
		if (productOfTheme(theme, out product)) {
			purchase(product, caller);
		}
	}

	public void purchase (AvoidIAP product, GameObject caller) {
		if (AppStore.Purchase(productId(product))) {
			unlock(product);
			purchaseDone(caller);
		}
	}

	public void restorePurchases (GameObject caller) {
		List<string> owned = AppStore.Restore();
		bool any = false;
		foreach (AvoidIAP p in System.Enum.GetValues(typeof(AvoidIAP))) {
			if (owned.Contains(productId(p))) {
				unlock(p);
				any = true;
			}
		}
		if (any) {
			purchaseDone(caller);
		}
	}

	void unlock (AvoidIAP product) {
		if (product == AvoidIAP.seasonPass) {
			foreach (string theme in levelsDataManager.instance.getThemes()) {
				levelsDataManager.instance.unlockThemeContent(theme);
			}
		} else {
			levelsDataManager.instance.unlockThemeContent(themeOf(product));
		}
	}

	void purchaseDone (GameObject caller) {
		levelsDataManager.instance.SaveToFile();
		caller.SendMessage("refreshIAPStatus", SendMessageOptions.DontRequireReceiver);
	}

	public void login () {
		GameServices.Login();
	}

	/// <summary>
	/// The rating popup shows once, until reset.
	/// </summary>
	public void resetRatingPopup () {
		PlayerPrefs.DeleteKey("ratingPopupShown");
	}

	public void showRatingPopup () {
		if (PlayerPrefs.GetInt("ratingPopupShown") == 0) {
			GameServices.ShowRatingPopup();
			PlayerPrefs.SetInt("ratingPopupShown", 1);
		}
	}

	/// <summary>
	/// One board a theme, difficulty and mode, e.g. "electronic_hard_endless".
	/// </summary>
	public void sendScore (int score, string theme, DifficultyManager.DifficultyLevel difficulty, CrossLevelVariables.gameMode mode) {
		string board = string.Format("{0}_{1}_{2}", theme, difficulty, mode == CrossLevelVariables.gameMode.story ? "story" : "endless");
		GameServices.SubmitScore(board, score);
	}

	public void unlockAchievement (string id) {
		GameServices.UnlockAchievement(id);
	}
}
