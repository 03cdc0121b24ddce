/*
 * File access contract that checks existence by name and loads raw bytes.
 */
using UnityEngine;

public interface XIDataLoad
{
    bool hasFile(string file);
    byte[] load(string file);
}
