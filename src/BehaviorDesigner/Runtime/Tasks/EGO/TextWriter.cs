/*
 * Behavior tree action that types a text into an on-screen panel one character at a time, then
 * hides the panel and succeeds. OnStart looks up GameOptions and the named panel, text, crosshair
 * and sound objects. OnUpdate then shows a growing prefix of fullText on a timer, holds the full
 * text for a pause, and restores the scene. While typing it sets GameOptions.disableChangeMode
 * every frame and clears it only on completion, and in VR mode it hides the crosshair for the
 * duration.
 */
using EGO;
using UnityEngine;
using UnityEngine.UI;

namespace BehaviorDesigner.Runtime.Tasks.EGO
{
    public class TextWriter : Action
    {
        /// <summary>
        /// Countdown between characters. A character is shown once it drops to 0.5 or less, so a
        /// value of 1 gives about half a second per character.
        /// </summary>
        public float delay;

        public string fullText;
        private string currentText = string.Empty;
        /// <summary>
        /// Hold time after the last character. It counts down to 0.3, so roughly 1.7 seconds pass
        /// before the panel hides.
        /// </summary>
        private float delayWhenDone = 2f;

        private GameObject numberAnimationText;
        private GameObject numberAnimationImage;
        /// <summary>
        /// Length of the shown prefix; it is reset to 0 only on completion.
        /// </summary>
        private int i;
        private float resetDelay;
        private GameOptions _gameO;
        private GameObject crosshair;
        private AudioSource audioSource;
        private bool soundFlag;

        public override void OnStart()
        {
            // Cleared only here, so the sound starts once per run of the task.
            soundFlag = false;
            _gameO = FindObjectOfType<GameOptions>();
            resetDelay = delay;
            numberAnimationText = GameObject.Find("NumberAnimationText");
            numberAnimationImage = GameObject.Find("NumberAnimationImage");
            crosshair = GameObject.Find("Crosshair");
            audioSource = GameObject.Find("NumberAnimationImage").GetComponent<AudioSource>();
        }

        public override TaskStatus OnUpdate()
        {
            // Runs Length + 1 steps: for "Hi" it shows "", then "H", then "Hi".
            if (i < fullText.Length + 1)
            {
                if (delay <= 0.5f)
                {
                    if (_gameO.myState == GameOptions.gameState.vrMode)
                    {
                        crosshair.SetActive(false);
                    }

                    if (!soundFlag)
                    {
                        soundFlag = true;
                        audioSource.Play();
                    }

                    numberAnimationImage.transform.localPosition = Vector3.zero;
                    currentText = fullText.Substring(0, i);
                    numberAnimationText.GetComponent<Text>().text = currentText;
                    numberAnimationImage.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
                    i++;
                    delay = resetDelay;
                }
                else
                {
                    delay -= Time.deltaTime;
                }

                _gameO.disableChangeMode = true;
                return TaskStatus.Running;
            }
            else
            {
                if (delayWhenDone <= 0.3f)
                {
                    if (_gameO.myState == GameOptions.gameState.vrMode)
                    {
                        crosshair.SetActive(true);
                    }

                    numberAnimationImage.transform.localPosition = new Vector3(0f, 1500f, 0f);
                     numberAnimationImage.GetComponent<Image>().color = new Color32(255, 255, 255, 0);
                    currentText = string.Empty;
                    i = 0;
                    _gameO.disableChangeMode = false;
                    delayWhenDone = 2f;
                    audioSource.Stop();
                    return TaskStatus.Success;
                }
                else
                {
                    delayWhenDone -= Time.deltaTime;
                }
            }

            return TaskStatus.Running;
        }

        public override void OnReset()
        {
            delayWhenDone = 2f;
        }
    }
}
