/*
 * At Start, fills the attached label with the localized localizeKey text, with "<PRICE>" replaced
 * by the current theme's price. If there is no services manager, or the price is null or empty,
 * the label shows the errorLocalizeKey text instead.
 */
using UnityEngine;

public class AddPriceToString : MonoBehaviour
{
	private UILabel myLabel;
	
	public string localizeKey;
	public string errorLocalizeKey;
	
	private string _price;
	
	private ServicesManager.AvoidIAP IAP;
	
	private void Awake()
	{
		myLabel = GetComponent<UILabel>();
	}
	
	// Use this for initialization
	private void Start ()
	{
		if(ServicesManager.instance != null)
		{
			_price = ServicesManager.instance.getPrice(CrossLevelVariables.instance.theme);
			
			// not the default one
			if(!string.IsNullOrEmpty(_price))
			{
				myLabel.text = Localization.Localize(localizeKey).Replace("<PRICE>", _price);
			}
			else
			{
				myLabel.text = Localization.Localize(errorLocalizeKey);
			}
		}
		else
		{
			myLabel.text = Localization.Localize(errorLocalizeKey);
		}
	}
}
