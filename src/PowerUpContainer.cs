using UnityEngine;

/// <summary>
/// The panel of power-up countdowns: shown while anything uses it (StartUsing / StopUsing are
/// counted).
/// </summary>
public class PowerUpContainer : MonoBehaviour
{
	public static PowerUpContainer instance;

	public GameObject panel;

	private int _users;

	void Awake()
	{
		instance = this;
		NGUITools.SetActive(panel, false);
	}

	public void StartUsing()
	{
		_users++;
		NGUITools.SetActive(panel, true);
	}

	public void StopUsing()
	{
		_users--;
		NGUITools.SetActive(panel, _users > 0);
	}
}
