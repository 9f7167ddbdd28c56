using System;
using UnityEngine;
using UnityEngine.UI;

namespace Notification
{
    public enum TYPE { PAUSE, ERROR, SUCCESS }

    /// <summary>
    /// The popup with a title and a message, and the progress bar, kept on the persistent root.
    /// </summary>
    public class Notify : MonoBehaviour
    {
        static Notify instance;

        public GameObject popUp;
        public Text title;
        public Text message;
        public GameObject progressBar;

        private TYPE type;

        void Awake()
        {
            instance = instance == null ? this : instance;
        }

        public static void OpenPopUp(string title, string message, TYPE type)
        {
            instance.title.text = title;
            instance.message.text = message;
            instance.type = type;
            instance.popUp.SetActive(true);
        }

        /// <summary>
        /// Closing a pause popup is the only way back from Pause.
        /// </summary>
        public void ClosePopUp()
        {
            popUp.SetActive(false);

            if (type == TYPE.PAUSE)
                GameManager.instance.Resume();
        }

        public static void ShowProgressBar(Action<bool> Callback)
        {
            instance.progressBar.SetActive(true);

            if (Callback != null)
                Callback(true);
        }

        public static void HideProgressBar()
        {
            instance.progressBar.SetActive(false);
        }
    }
}
