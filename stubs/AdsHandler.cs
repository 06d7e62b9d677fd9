// A plain stand-in for the game's ad service, which is not rebuilt here: it only says that an ad
// was asked for.
using System;

public class AdsHandler
{
    public static readonly AdsHandler Instance = new AdsHandler();

    public void LoadAd()
    {
        Console.WriteLine("Ad asked for");
    }
}
