/*
 * An attribute with no data or arguments that can be placed on serialized fields as a marker.
 */
using UnityEngine;

public class AudioIDConfig : PropertyAttribute
{
    public AudioIDConfig()
    {
      
    }
}
