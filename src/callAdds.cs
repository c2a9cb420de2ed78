/*
 * Shows an interstitial ad at start and then every 10 seconds.
 */
using UnityEngine;

public class callAdds : MonoBehaviour
{

	public admob_CallAdd adds;

	void Start()
	{
	this.InvokeRepeating("add",0,10);
	}
	void add()
	{
	adds.ShowInterstitial();	
	}

	void Update ()
	{	

	}
}
