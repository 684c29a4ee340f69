using UnityEngine;

namespace EGO
{
    /// <summary>
    /// Ends a screen fade once fadeTime seconds have passed, ready for the next one.
    /// </summary>
    public class CameraManager : MonoBehaviour
    {
        public bool isFadeing;
        public float fadeTime = 1f;
        private float fadeTimer;

        void Update()
        {
            if (!isFadeing)
            {
                return;
            }
            fadeTimer += Time.deltaTime;
            if (fadeTimer >= fadeTime)
            {
                isFadeing = false;
                fadeTimer = 0f;
            }
        }
    }
}
