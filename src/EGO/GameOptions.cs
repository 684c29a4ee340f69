using System;
using UnityEngine;

namespace EGO
{
    /// <summary>
    /// Holds the game mode and switches between normal and VR mode unless switching is blocked.
    /// </summary>
    public class GameOptions : MonoBehaviour
    {
        public enum gameState
        {
            normalMode,
            vrMode
        }

        public gameState myState;
        public bool disableChangeMode;
        public static Action changeModeAction;

        public void ChangeMode()
        {
            if (disableChangeMode)
            {
                return;
            }
            myState = myState == gameState.normalMode ? gameState.vrMode : gameState.normalMode;
            changeModeAction?.Invoke();
        }
    }
}
