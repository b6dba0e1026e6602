// Stand-in for the game's ad manager (banner, interstitial and house-ad networks). The ad networks are not
// rebuilt: each call logs what would show. Not the original code; written from the game's calls.
using UnityEngine;

public class AdManager
{
	public enum BANNER_POS { CENTER, LEFT, RIGHT }
	public enum INTERSTITIAL_TYPE { TITLE, RESULT }

	static AdManager instance;
	public static AdManager Instance { get { if (instance == null) instance = new AdManager(); return instance; } }

	public static void SetGameScreenWidth(float width)
	{
		Debug.Log("Ad: game screen width " + width);
	}

	public static void SetGameScreenHeight(float height)
	{
		Debug.Log("Ad: game screen height " + height);
	}

	public void ShowiMobileBanner(bool show = true, BANNER_POS pos = BANNER_POS.CENTER)
	{
		Debug.Log(show ? "Ad: banner " + pos + " shown" : "Ad: banner hidden");
	}

	public void ShowiMobileSpotIn(INTERSTITIAL_TYPE type)
	{
		Debug.Log("Ad: interstitial " + type);
	}

	// The house-ad (Fello) icons.
	public void FelloActive(bool active)
	{
		Debug.Log("Ad: fello " + (active ? "shown" : "hidden"));
	}

	// The Android back-key exit prompt: the game's own exit dialog.
	public void ShowBead()
	{
		Debug.Log("Ad: exit prompt");
		AppQuitDialog dialog = AppQuitDialog.Instance;
		if (dialog != null) dialog.Show(true);
	}
}
