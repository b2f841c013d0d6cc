using UnityEngine;

public class AdsGame : MonoBehaviour
{
	private float _timer;
	private int idAds;
	void Start()
	{

	}
	/// <summary>
	/// idAds picks a store page; values other than 0 to 2 do nothing.
	/// </summary>
	public void ClickDownload(int idAds)
	{
	  switch (idAds)
	  {
	      case 0:
	          Application.OpenURL("market://details?id=com.Dorraria.BomberCity");
	          break;
	      case 1:
	          Application.OpenURL("market://details?id=com.pelvolix.soku.main");
	          break;
	      case 2:
	          Application.OpenURL("market://details?id=com.gold.miner.hero.pelvolixit2015.main");
	          break;
	  }
	}
}
