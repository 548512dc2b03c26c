/*
 * Forwards an OnLocalize message with the same Localization object to every GameObject in the
 * list; objects that have no handler are skipped silently.
 */
using UnityEngine;

public class LocalizeOtherStuff : MonoBehaviour 
{
	public GameObject[] stuffToLocalize;
	
	private int i;
	
	void OnLocalize(Localization loc)
	{
		Localize(loc);
	}
	
	public void Localize(Localization loc)
	{
		for(i = 0; i < stuffToLocalize.Length; i++)
		{
			stuffToLocalize[i].SendMessage("OnLocalize", loc, SendMessageOptions.DontRequireReceiver);
		}
	}
}
