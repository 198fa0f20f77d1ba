/*
 * Sets the isPressMenu flag on _dx when pressed down, and on release has mainG run PauseGame.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
    [SerializeField]
    private daxia _dx;
    [SerializeField]
    private GameObject mainG;
    void OnPress(bool isPress)
    {
        if (isPress)
        {
            _dx.isPressMenu = true;
        }
        else
        {
            // SendMessage looks up PauseGame by name on mainG's components at runtime, so renaming
            // that method breaks this call.
            mainG.SendMessage("PauseGame");
        }
    }
}
