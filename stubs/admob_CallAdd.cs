// Plain stand-in for the ad wrapper (an ad service): it shows no ad, it only prints that an
// interstitial was asked for.
using UnityEngine;

public class admob_CallAdd : MonoBehaviour
{
	public void ShowInterstitial() => print("Ad stand-in: interstitial asked for, none shown");
}
