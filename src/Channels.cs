/*
 * Static channel numbers: the bump channel list, a map that sends tracks 0 to 2 to the channels
 * with the same numbers, and the EFFECT constant.
 */
using System.Collections.Generic;

public static class Channels
{
    public static List<int> bumpChannels;
    public static Dictionary<int, int> tracksToChannelsDictionary;

    public const int EFFECT = 4;

    static Channels()
    {
        bumpChannels = new List<int>() { 3 };

		tracksToChannelsDictionary = new Dictionary<int, int>();
		tracksToChannelsDictionary.Add(0, 0);
		tracksToChannelsDictionary.Add(1, 1);
		tracksToChannelsDictionary.Add(2, 2);
    }
}
