/*
 * Places and animates an inventory bar for the two GameOptions display modes.
 * SetUpInventoryPosition rebuilds the layout on Start and whenever GameOptions.changeModeAction
 * fires while the component is enabled. In VR it turns the bar's Canvas into a world-space panel
 * attached either to the UI root or to the camera; in normal mode it keeps the bar under the UI
 * root with a toggle button. Update then eases the bar toward a target height each frame, chosen
 * by mode, camera pitch, the fading flag and isInventoryOpen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace EGO
{
    public class TrackGUI : MonoBehaviour
    {
        public GameObject LookDownForInventory;
        public Camera uiCamera;
        public GameObject popUp;
        public GameObject UI;
        public float speed;

        private GameOptions _gameO;
        private CameraManager _cm;
        public bool isInventoryOpen;
        private GameObject buttonOpenCloseInventory;
        private GameObject arrowUp;
        private GameObject arrowDown;

        public bool isVR;
        [HideInInspector] public Transform InventoryBarPosition;

        /// <summary>
        /// Subscribes only while enabled, so a disabled bar is never re-laid out by a mode change.
        /// </summary>
        private void OnEnable()
        {
            GameOptions.changeModeAction += SetUpInventoryPosition;
        }

        private void OnDisable()
        {
            GameOptions.changeModeAction -= SetUpInventoryPosition;
        }

        private void Awake()
        {
            // Cached in Awake so Start and the mode callbacks can read myState and isFadeing.
            _gameO = FindObjectOfType<GameOptions>();
            _cm = FindObjectOfType<CameraManager>();
        }

        void Start()
        {
            arrowUp = GameObject.Find("arrow_up");
            arrowDown = GameObject.Find("arrow_down");
            isInventoryOpen = false;
            buttonOpenCloseInventory = GameObject.Find("OpenCloseInventory");
            // Needs the three Find results above, so it runs after them.
            SetUpInventoryPosition();       // set anchor of inventory UI
            InventoryBarPosition = gameObject.transform;
        }

        public void SetUpInventoryPosition()
        {
            if (_gameO.myState == GameOptions.gameState.vrMode)
            {
                isVR = true;
                isInventoryOpen = false;
                buttonOpenCloseInventory.SetActive(false);
                UI.transform.position = new Vector3(5000, 5000, 0);
                // Euler x between 40 and 90 degrees means the camera is pitched downward, so the
                // panel is anchored to the UI root rather than following the view.
                if (uiCamera.transform.eulerAngles.x > 40 && uiCamera.transform.eulerAngles.x < 90)
                {
                    // Moves the bar's grandparent container; the bar itself sits under a Canvas
                    // one level below it.
                    gameObject.transform.parent.parent.parent = UI.transform;
                }
                else
                {
                    gameObject.transform.parent.parent.parent = uiCamera.transform;
                    gameObject.transform.parent.parent.rotation = uiCamera.transform.rotation;
                }

                gameObject.transform.parent.parent.localPosition = Vector3.zero;
                gameObject.transform.parent.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                gameObject.transform.parent.localRotation = new Quaternion(0, 0, 0, 0);
                gameObject.transform.parent.localPosition = new Vector3(-40f, 0, 850);
                gameObject.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(512f, 600f);

                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -300f, gameObject.transform.localPosition.z);
            }
            else if (_gameO.myState == GameOptions.gameState.normalMode)
            {
                isVR = false;
                LookDownForInventory.SetActive(false);
                buttonOpenCloseInventory.SetActive(true);
                gameObject.transform.parent.parent.parent = UI.transform;
                UI.transform.position = Vector3.zero;
                gameObject.transform.parent.parent.localRotation = new Quaternion(0, 0, 0, 0);
                gameObject.transform.parent.parent.localPosition = Vector3.zero;
            }
        }

        private void trackCamera()
        {
            // RotateTowards caps the turn at 300 degrees per second, for example 5 degrees per
            // frame at 60 frames per second.
            popUp.transform.rotation = Quaternion.RotateTowards(popUp.transform.rotation, uiCamera.transform.rotation, Time.deltaTime * 300);

        }

        /// <summary>
        /// The argument is not read. Each call flips the state, and Update picks the new target
        /// height and arrow sprite.
        /// </summary>
        public void OpenCloseInventory(bool OpenClose)
        {
            isInventoryOpen = !isInventoryOpen;     // change from open to close and vice-versa
        }

        void Update()
        {
            if (_gameO.myState == GameOptions.gameState.vrMode)
            {
                if (!_cm.isFadeing)
                {
                    // && binds tighter than ||, so an open inventory keeps the bar anchored and
                    // raised whatever the pitch.
                    if (uiCamera.transform.eulerAngles.x > 40 && uiCamera.transform.eulerAngles.x < 90 || isInventoryOpen == true)            // so debaixo, mas com uma pequena margem de erro
                    {
                        gameObject.transform.parent.parent.parent = UI.transform;
                        // Lerp with t = speed * deltaTime moves a fixed share of the remaining
                        // distance each frame: speed 5 at 0.02 s covers 10 percent. If t reaches
                        // 1, the bar snaps to the target.
                        gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(0, -350f, 0), speed * Time.deltaTime);
                        LookDownForInventory.SetActive(false);
                    }
                    else
                    {
                        gameObject.transform.parent.parent.parent = uiCamera.transform;
                        gameObject.transform.parent.parent.rotation = uiCamera.transform.rotation;
                        gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(0, -1000f, 0), speed * Time.deltaTime);
                    }
                }
                else
                {
                    // During a fade the bar always follows the camera and drops toward -1000,
                    // ignoring pitch and the open flag.
                    gameObject.transform.parent.parent.parent = uiCamera.transform;
                    gameObject.transform.parent.parent.rotation = uiCamera.transform.rotation;
                    gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(0, -1000f, 0), speed * Time.deltaTime);
                }
            }

            if (_gameO.myState == GameOptions.gameState.normalMode)
            {
                // Open uses the down arrow sprite and a -300 height; closed uses the up arrow and
                // -420.
                if (isInventoryOpen)
                {
                    if (buttonOpenCloseInventory.GetComponent<Image>() != null)
                    {
                        buttonOpenCloseInventory.GetComponent<Image>().sprite = arrowDown.GetComponent<Image>().sprite;
                    }

                    gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(0, -300f, 0), speed * Time.deltaTime);
                }
                else
                {
                    if (buttonOpenCloseInventory.GetComponent<Image>() != null)
                    {
                        buttonOpenCloseInventory.GetComponent<Image>().sprite = arrowUp.GetComponent<Image>().sprite;
                    }
                    gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, new Vector3(0, -420f, 0), speed * Time.deltaTime);
                }
            }
        }
    }
}
