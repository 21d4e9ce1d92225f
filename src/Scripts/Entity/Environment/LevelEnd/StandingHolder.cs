/*
 * Sorts the child standing stages from highest to lowest z and colours them from the palette in
 * that order. On the first trigger entry by an object that has children, it spawns a perfect
 * scratch on that object's CharacterCollectibleHandler and raises PerfectExplodeHandler.OnEnd with
 * Perfection.
 */
using System.Collections;
using System.Linq;
using VELMELIX.Controllers.Playables;
using DG.Tweening;
using GameCore;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Core;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace VELMELIX.Entity.Environment.LevelEnd
{
    public class StandingHolder :MonoBehaviour
    {
        /// <summary>
        /// This array is static, so every StandingHolder shares it and the last one to run Awake
        /// sets its contents.
        /// </summary>
        private static StandingStage[] _standingStages;
        private bool worked = false;
        private void Awake()
        {
            _standingStages = GetComponentsInChildren<StandingStage>()
                .OrderByDescending(s => s.refTransform.position.z).ToArray();

            for (int i = 0; i < _standingStages.Length; i++)
            {
                // The palette wraps around: with 5 stages and 3 colours, the stages get colours 0,
                // 1, 2, 0, 1.
                _standingStages[i].ChangeColor(Dev.MainColors.StandingStageColors[i % Dev.MainColors.StandingStageColors.Length]);
            }
        }

        private void OnTriggerEnter(Collider other)
        {
            // worked makes this fire once per holder. The entering object must carry a
            // CharacterCollectibleHandler for the scratch call to succeed.
            if (other.transform.childCount != 0 && !worked)
            {
                worked = true;
                other.GetComponent<CharacterCollectibleHandler>().InstantiatePerfectScratch();
                PerfectExplodeHandler.OnEnd?.Invoke(EndResult.Perfection, true);
            }
        }

        private IEnumerator Explode(CharacterCollectibleHandler h,float waitTime)
        {
            h.transform.GetComponent<CharacterController>().enabled = false;
            var p  = h.transform.GetComponent<PlayerController>(); 
            var rand = Random.insideUnitCircle * 2f;
            p.jumpHeight = 1;
            p.radius = 2;
            p.rotationSpeed = 15;
            p.GetComponent<Rigidbody>().isKinematic = false;
            p.GetComponent<Rigidbody>().AddForce(new Vector3(rand.x*3,10f,rand.y*3),ForceMode.Impulse);
            p.GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.insideUnitSphere * 100,ForceMode.VelocityChange);
            yield return new WaitForSeconds(4);
            Instantiate(Dev.PoolItems.fireworkGroup, new Vector3(Random.Range(8,30),Random.Range(57,63),Random.Range(-207,-229)),Quaternion.identity);
            yield break;
        }
    }

}
