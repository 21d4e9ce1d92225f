/*
 * Turns a character's name label toward the camera every frame and sets the label's nickname and
 * colour. Each non-player label takes a random name from a static pool shared by all instances.
 * The name is removed from the pool, so names do not repeat until the pool is empty. The colour is
 * applied after a 0.1 s tween delay. The player gets a fixed blue, others get their material
 * controller's colour, and the label keeps its own colour when the parent has no
 * PlayerMaterialController.
 */
using DG.Tweening;
using VELMELIX.Entity;
using VELMELIX.Utility;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace VELMELIX.UI
{
    public class PlayerCanvasHandler : MonoBehaviour
    {
        [SerializeField] private Transform canvas;
        /// <summary>
        /// The static constructor fills this pool once. Nothing in this class refills it, so names
        /// already used stay used across later scene loads.
        /// </summary>
        private static List<string> nicks;
        private TextMeshProUGUI playerNick;
        public string Nick => playerNick.text;
        private static int index;
        public bool isPlayer;
        private Transform camera;

        private void Update()
        {
            if (camera)
                transform.LookAt(camera);
        }

        private void Awake()
        {
            playerNick = GetComponentInChildren<TextMeshProUGUI>();
        }

        private void Start()
        {
            if (!isPlayer) SetPlayerName(playerNick.text);
            // Update checks this with Unity's object test, so rotation stops once the camera
            // object is destroyed.
            camera = StageAssigner.CameraHolder.transform;
            PlayerMaterialController playerMaterialController = transform.parent.GetComponent<PlayerMaterialController>();
            Sequence seq = DOTween.Sequence()
                .SetDelay(0.1f)
                .AppendCallback(() =>
                {
                    Color color = playerNick.color;
                    if (playerMaterialController)
                    {
                        if (isPlayer) color = new Color(0.4f, 0.4f, 1);
                        else color = playerMaterialController.MaterialColor;
                    }
                    playerNick.color = color;
                });
        }

        public void SetPlayerName(string s)
        {
            // Once all 15 names are taken, the label shows the passed string. For non-players,
            // that string is the label's existing scene text.
            if (nicks.Count == 0)
            {
                playerNick.text = s;
                return;
            }

            // The int overload of Random.Range excludes the upper bound, so every remaining index
            // can be chosen.
            int randomIndex = Random.Range(0, nicks.Count);
            playerNick.text = nicks[randomIndex];
            nicks.RemoveAt(randomIndex);
        }

        static PlayerCanvasHandler()
        {
            nicks = new List<string>()
            {
                "Bill Gates",
                "Elon Musk",
                "Jeff Bezos",
                "Cüneyt Arkın",
                "Keanu Reeves",
                "Warren Buffett",
                "Nokta Hiç Bir Zaman Kedi Olamaz",
                "Will Smith",
                "Quentin",
                "Cillop",
                "Kamil",
                "Post",
                "Max Payne",
                "Carl Johnson",
                "Jim Casey"
            };
        }
    }
}
