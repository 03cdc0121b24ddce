/*
 * Moves a 2D point (x, y) toward a target by one step per call, using force with friction,
 * proportional easing or a spring, and keeps the velocity in private fields between calls. Each
 * mode snaps to the target, zeroes the velocity and calls trigger.OnTransitionEnd when close
 * enough, and does so again on later calls while still there. Follow and Spring add to the
 * velocity that Easing overwrites, so modes should not be mixed mid-transition.
 */
using UnityEngine;

public class XTransition
{
    public float x;
    public float y;
    public float z;
    public float w;
    float _vx;
    float _vy;
    float _vz;
    float _vw;

    public XITransitionsEventTrigger trigger;
    /// <summary>
    /// Snap threshold; Follow and Spring test each axis of the distance against it, while Easing
    /// tests the sum of the step's absolute components.
    /// </summary>
    public float min_piexl = 1;
    public XTransition()
    {
    }

    /// <summary>
    /// Resets all parameters.
    /// </summary>
    public void Reset()
    {
        _vx = 0;
        _vy = 0;
        _vz = 0;
        _vw = 0;
        x = 0;
        y = 0;
        z = 0;
        w = 0;
    }

    /// <summary>
    /// En the case of Follow
    /// </summary>
    /// <param name="froce">Froce.</param>
    /// <param name="friction">Friction.</param>
    /// <param name="tagx">Tagx.</param>
    /// <param name="tagy">Tagy.</param>
    public void Follow(float froce, float friction, float tagx, float tagy)
    {
        float dx = tagx - x;
        float dy = tagy - y;

        // Force is added toward the target whatever the distance, then friction scales the whole
        // velocity; e.g. froce 2 and friction 0.8 from rest give a first step of 1.6.
        float rad = Mathf.Atan2(dy, dx);
        _vx += Mathf.Cos(rad) * froce;
        _vy += Mathf.Sin(rad) * froce;

        _vx *= friction;
        _vy *= friction;

        if (Mathf.Abs(dx) < min_piexl && Mathf.Abs(dy) < min_piexl) 
        {
            x = tagx;
            y = tagy;
            _vx = _vy = 0;

            if(trigger!=null)
            {
                trigger.OnTransitionEnd();
            }
        } 
        else 
        {
            x += _vx;
            y += _vy;
        }
    }

    /// <summary>
    /// Easing the specified easing, tagx and tagy.
    /// </summary>
    /// <param name="easing">Easing.</param>
    /// <param name="tagx">Tagx.</param>
    /// <param name="tagy">Tagy.</param>
    public void Easing(float easing, float tagx, float tagy)
    {
        // Each step covers the easing fraction of the remaining distance; e.g. easing 0.2 from 0
        // toward 10 moves to 2, then 3.6.
        _vx = (tagx - x) * easing;
        _vy = (tagy - y) * easing;

        if (Mathf.Abs(_vx) + Mathf.Abs(_vy) < min_piexl) 
        {
            x = tagx;
            y = tagy;
            _vx = _vy = 0;

            if(trigger!=null)
            {
                trigger.OnTransitionEnd();
            }
        } 
        else 
        {
            x += _vx;
            y += _vy;
        }
    }

    /// <summary>
    /// Sprin the specified spring, springlen, friction, tagx and tagy.
    /// </summary>
    /// <param name="spring">Spring.</param>
    /// <param name="springlen">Springlen.</param>
    /// <param name="friction">Friction.</param>
    /// <param name="tagx">Tagx.</param>
    /// <param name="tagy">Tagy.</param>
    public void Spring(float spring, float springlen, float friction, float tagx, float tagy)
    {
        float dx = tagx - x;
        float dy = tagy - y;

        // The rest point lies springlen beyond the target along the line toward it, so a positive
        // springlen pulls past the target, while the snap still measures distance to the target
        // itself.
        float dr = Mathf.Atan2(dy, dx);
        float to_x = tagx + Mathf.Cos(dr) * springlen;
        float to_y = tagy + Mathf.Sin(dr) * springlen;

        _vx += (to_x - x) * spring;
        _vy += (to_y - y) * spring;

        _vx *= friction;
        _vy *= friction;

        if (Mathf.Abs(dx) < min_piexl && Mathf.Abs(dy) < min_piexl) 
        {
            x = tagx;
            y = tagy;
            _vx = _vy = 0;

            if(trigger!=null)
            {
                trigger.OnTransitionEnd();
            }
        } 
        else 
        {
            x += _vx;
            y += _vy;
        }
    }
}
