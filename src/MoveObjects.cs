/*
 * While the game is not paused and a player exists, sets this object's local x each frame to minus
 * the run distance, rounded (123.6 gives -124), and keeps y and z unchanged.
 */
using UnityEngine;

public class MoveObjects : MonoBehaviour
{
    private Transform myTransform = null;

    private MGameMain gameMain = null;
    private GameData gameData = null;

    public float moveFactor = 1;

    void Start()
    {
        myTransform = transform;
        gameMain = MGameMain.GetInstance();
        gameData = GameData.GetInstance();
    }

    void Update()
    {
        if (gameMain.IsGamePause) return;

        if (gameMain.Player != null)
        {
            Vector3 tmp = myTransform.localPosition;
            myTransform.localPosition = new Vector3(Mathf.Round(-gameData.RunedDistance), tmp.y, tmp.z);
        }
    }
}
