/*
 * Loader contract that starts from a JSON string and reports progress and completion for polling.
 */
using UnityEngine;

public interface ILoaderOnScene
{
  void StartLoad(string dataJson);
  float GetProgress();
  bool IsDone();
}
