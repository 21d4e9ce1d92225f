/*
 * Labels each standing stage with a multiplier based on its rank among sibling stages, ordered by
 * descending z: the first gets "2 X", the second "3 X", and so on. ChangeColor tints the material
 * of the first child Renderer.
 */
using System.Linq;
using VELMELIX.Utility;
using TMPro;
using UnityEngine;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class StandingStage :MonoBehaviour ,IColorChanger, IStandingStage
    {
        /// <summary>
        /// This runs GetComponentInChildren on every access; it is not cached.
        /// </summary>
        public Renderer renderer => GetComponentInChildren<Renderer>();
        public Transform refTransform => transform;
        
        [SerializeField] private TextMeshProUGUI standingText;

        private void Start()
        {
            // Uses the same z order as StandingHolder, so labels line up with the colours; rank 2
            // gives "4 X".
            var index = transform.parent.GetComponentsInChildren<StandingStage>().OrderByDescending(s=>s.refTransform.position.z).ToList().IndexOf(this);
            if (index == 2 && Dev.Stage.GetLevel[Dev.Ui.level%Dev.Stage.Count].stage.Count == 1)
            {
                standingText.text =$"{index + 2} X";
                return;
            }
            standingText.text = $"{index + 2} X";

        }

        public void ChangeColor(Color c)
        {
            renderer.material.color = c;
        }
    }
}
