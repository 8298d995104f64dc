/*
 * A three-entry Option selector whose steps tell the leaderboard singleton to change its request
 * type to the new index.
 */
using UnityEngine;
using System.Collections.Generic;

public class FilterOptions : Option  
{
    private LeaderboardScreenUpdater leaderboard;

    public override void Start()
    {
        leaderboard = LeaderboardScreenUpdater.Instance();

        stringList = new List<string>();
        stringList.Add("Your Rank");
        stringList.Add("Friends");
        stringList.Add("Top 8");
        // optionListLength holds the last valid index (2 here), not the count.
        optionListLength = stringList.Count - 1;

        base.Start();
    }

    public override void Previous()
    {
        if (index > 0)
        {	index--;
            UpdateOptionTextAndArrows();
            // The leaderboard is told only when the index really moves; at either end only the
            // selection refocus below runs.
            leaderboard.DecrementLeaderboardRequestType(index);
        }
        StartCoroutine(WaitToSetSelectedGameObject());
    }

    public override void Next()
    {
        if (index < optionListLength)
        {
            index++;
            UpdateOptionTextAndArrows();
            leaderboard.IncrementLeaderboardRequestType(index);          
        }
        StartCoroutine(WaitToSetSelectedGameObject());
    }

    public override void Save()
    {
    }

}
