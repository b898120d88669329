/*
 * Bumps every cached BumperBehaviour when a note arrives on one of Channels.bumpChannels. The
 * cache is a snapshot taken by UpdateBumpers, so bumpers created later are skipped until it runs
 * again.
 */
using UnityEngine;
using System.Collections.Generic;

public class RhythmicBumpersController
{
    private List<BumperBehaviour> bumpers = new List<BumperBehaviour>();

	public void Initialize()
	{
	    
        this.bumpers = new List<BumperBehaviour>();
        UpdateBumpers();
	}

	public void ProcessBump(int channel)
	{
        if (Channels.bumpChannels.Contains(channel))
        {
            for (int i = 0; i < bumpers.Count; i++)
            {
                bumpers[i].Bump();
            }
        }
    }

    public void UpdateBumpers()
    {
        bumpers.Clear();
        BumperBehaviour[] foundBumpers = GameObject.FindObjectsOfType<BumperBehaviour>();
        Debug.Log("UpdateBumpres: found " + foundBumpers.Length + " bumpers.");
        foreach (BumperBehaviour b in foundBumpers)
        {
            bumpers.Add(b);
        }

    }
}
