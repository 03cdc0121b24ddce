/*
 * Runs callbacks at set times: actions are kept sorted by time, Update advances a clock and runs
 * every due action in order, and nextActionIndex marks the first one not yet run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VTimeline
{
    private struct TimePoint
    {
        public float time;
        public System.Action runFunc;
        public TimePoint(float time, System.Action runfunc)
        {
            this.time = time;
            this.runFunc = runfunc;
        }
    }
    private List<TimePoint> line;
    private float timer;
    private int nextActionIndex;
    public VTimeline()
    {
        line = new List<TimePoint>();
        timer = 0;
    }
    /// <summary>
    /// Inserts after all entries whose time is not above the new one, so equal times run in
    /// insertion order. If that slot lies before nextActionIndex, the index moves up so run actions
    /// are not repeated and the new one is skipped.
    /// </summary>
    public void AddAction(float time, System.Action runfunc)
    {
        int _startCount = line.Count;
        int _theOrder = 0;
        for(int i=0;i<line.Count;i++)
        {
            if(time < line[i].time)
            {
                break;
            }
            _theOrder++;
        }
        line.Insert(_theOrder, new TimePoint(time, runfunc));
        if(_theOrder < nextActionIndex)
            nextActionIndex++;
    }

    public void Update(float delta)
    {
        timer += delta;
        // Several actions can run in one call: with actions at 1 and 2, Update(2.5) runs both.
        while (nextActionIndex < line.Count)
        {
            if (timer >= line[nextActionIndex].time)
            {
                line[nextActionIndex].runFunc();
                nextActionIndex++;
            }
            else
            {
                break;
            }
        }
    }

    public bool IsFinish()
    {
        return nextActionIndex >= line.Count;
    }
}
