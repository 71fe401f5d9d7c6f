// A plain stand-in for the Adunion4Unity ad SDK: no ad network, nothing shown, nothing paid. Each
// call prints one line that names it and its argument.
using System;

public class Adunion4Unity
{
	static readonly Adunion4Unity instance = new Adunion4Unity();
	public static Adunion4Unity Instance { get { return instance; } }
	public void showBannerAd(int position) { Console.WriteLine("Adunion4Unity.showBannerAd(" + position + ")"); }
	public void showInterstitialAd(string place) { Console.WriteLine("Adunion4Unity.showInterstitialAd(" + place + ")"); }
	public void linkTo(string place) { Console.WriteLine("Adunion4Unity.linkTo(" + place + ")"); }
}
