/*
 * Gathers data for every AIBehaviourHandler under this object, then changes AI speed and mesh
 * colour in response to the player's stage changes and to obstacles. Awake builds _aiHackDatas
 * before OnEnable subscribes, so the stage-change handler always has data to read. The Hack
 * coroutine takes one AI through an obstacle. On a wheelable obstacle it jumps first; otherwise it
 * waits until the AI lands. It then alternates heat steps and stage-length waits until diff steps
 * are done, the AI leaves the ground, or this component stops existing. It also ends early when
 * the obstacle type matches none of the previous, current or next stage types.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using VELMELIX.Actions.Movement;
using VELMELIX.Entity.Collectibles.Collectors;
using VELMELIX.Entity.Passables;
using VELMELIX.Utility;
using UnityEngine;
using Random = UnityEngine.Random;

namespace VELMELIX.Controllers.Playables
{
    public class AIHackHandler : MonoBehaviour
    {
        private AIHackData[] _aiHackDatas;

        private void Awake()
        {
            var aiHackDatas = new List<AIHackData>();
            // GetComponentsInChildren also returns a handler on this object itself. Each handler's
            // object must also carry the movement, collectible and passable components.
            foreach (var handler in GetComponentsInChildren<AIBehaviourHandler>())
            {
                var mbase = handler.GetComponent<MovementBase>();
                var collectibleHandler = handler.GetComponent<ICharacterCollectibleHandler>();
                var passableHandler = handler.GetComponent<ICharacterPassableHandler>();
                // The child must be named exactly "mesh". Its material colour becomes the base
                // colour stored in the data.
                var selectedMesh = passableHandler.transform.Find("mesh");

                var characterData = new AIHackData(collectibleHandler, handler, passableHandler, mbase, selectedMesh.GetComponent<Renderer>().material.color);
                // The finder's Type later decides whether player stage changes affect this AI.
                var rubberBand = passableHandler.GetComponent<VELMELIX.Utility.TargetFinder>();
                characterData.Finder = rubberBand;
                aiHackDatas.Add(characterData);
            }

            _aiHackDatas = aiHackDatas.ToArray();
        }

        private void OnEnable()
        {
            // The event is static, so it is removed in OnDisable to stop a disabled or destroyed
            // handler from being called.
            PlayerPassableHandler.OnPlayerStageChange += PlayerPassableHandlerOnOnPlayerStageChange;
        }

        private void OnDisable()
        {
            PlayerPassableHandler.OnPlayerStageChange -= PlayerPassableHandlerOnOnPlayerStageChange;
        }

        private void PlayerPassableHandlerOnOnPlayerStageChange(int stageIndex)
        {
            foreach (var ai in _aiHackDatas)
            {
                // Only rubber-banding AIs are darkened and slowed. Other AIs keep their speed and
                // colour.
                if (ai.Finder.Type != FinderType.RubberBanding) continue;
                var heat = ai.CharacterPassableHandler.GetComponentInChildren<IAIHeat>();
                // When the player's new stage is wheelable, the AI is left unchanged. stageIndex
                // indexes STAGE_LIST directly.
                if (LevelController.STAGE_LIST[stageIndex] == PlayerStageType.Wheelable) continue;
                foreach (var mat in ai.CharacterPassableHandler.transform.Find("mesh").GetComponents<MaterialController>())
                {
                    // Colour times a float scales alpha too. For example, (1, 0.6, 0.2, 1) tweens
                    // to (0.5, 0.3, 0.1, 0.5) over 0.3 s.
                    mat.mat.DOColor(ai.color * 0.5f, 0.3f);
                }
                // Speed falls by 8–12% of the heat Diff. For example, a Diff of 5 removes between
                // 0.4 and 0.6, and each later stage change subtracts again.
                ai.MovementBase.Speed -= heat.Diff * Random.Range(0.08f, 0.12f);
            }
        }

        private IEnumerator Hack(AIHackData active, int diff, IPassableInfoHolder holder)
        {
            // A wheelable obstacle starts with a jump, and that jump uses up one of the diff
            // steps.
            if (PlayerStageType.Wheelable == LevelController.STAGE_LIST.FindSpecific(t => t == holder.Type))
            {
                active.CharacterPassableHandler.GetComponent<PlayerPassableHandler>().JumpHandle();
                diff--;
            }
            else if (active.CharacterPassableHandler.GetComponent<PlayerPassableHandler>().IsOnAir)
            {
                yield return new WaitUntil(() => !active.CharacterPassableHandler.GetComponent<PlayerPassableHandler>().IsOnAir);
            }

            int stageIndex = LevelController.STAGE_LIST.FindSpecificIndex(t => t == holder.Type);
            int hackCount = 0;
            float duration = 0;
            var heat = active.CharacterPassableHandler.transform.Find("mesh").GetComponentInChildren<IAIHeat>();
            // This is the colour on entry. Each heat step is computed from this base instead of
            // adding to the previous step.
            Color activeColor = heat.CurrentColor;
            void IncreaseHeat(float d)
            {
                hackCount++;
                // duration changes by d minus a random 0.2 to 1.0. For example, d 0 with a draw of
                // 0.3 adds −0.6, and d 1.5 with a draw of 0.1 adds 1.3.
                duration += d - Random.Range(0.1f, 0.5f) * 2;

                foreach (var mat in active.CharacterPassableHandler.transform.Find("mesh").GetComponents<MaterialController>())
                {
                    // The new colour is written back to heat.CurrentColor and tweened onto every
                    // material over d seconds. For example, with diff 3 and duration 2 the base
                    // gains 2.5 × FutureColor.
                    Color c = (heat.CurrentColor = activeColor + heat.FutureColor * (diff - 1 / duration));
                    mat.mat.DOColor(c, d);
                }

                // Expanding the fraction, the gain is (0.3 + interactable speed × (stage count −
                // 1)) × RequiredHeight × stage gap ÷ the target passable's Height. The stage gap
                // is the obstacle's stage index minus the AI's current stage. A random 0.002–0.02
                // is then subtracted.
                active.MovementBase.Speed += (0.3f + (active.Interactable.Speed * (LevelController.STAGE_LIST.Length - 1))) / (active.Finder._target.Passable.Height / (holder.StageData.RequiredHeight * (stageIndex - active.CharacterPassableHandler.CurrentStageData.Stage))) - Random.Range(0.001f, 0.01f) * 2;
            }
            // Each pass applies an immediate heat step, waits, and then applies a timed step, and
            // both steps count toward diff. So diff 4 finishes after two passes unless wheelable
            // jumps lower diff.
            while (
                hackCount < diff &&
                !active.CharacterPassableHandler.IsOnAir &&
                this.Exists() //Scene could change
            )
            {
                IncreaseHeat(0);

                // The wait length is taken from STAGE_DURATIONS, indexed by the AI's current stage
                // number.
                yield return new WaitForSeconds(LevelController.STAGE_DURATIONS[active.CharacterPassableHandler.CurrentStageData.Stage]);

                //We append this, so player is able to 1-tap jump over obstacle.
                if (hackCount < diff)
                {
                    bool skipHeat = false;

                    if (PlayerStageType.Wheelable == LevelController.STAGE_LIST.FindSpecific(t => t == holder.Type))
                    {
                        // Another wheelable jump uses up a step instead of a heat increase.
                        active.CharacterPassableHandler.GetComponent<PlayerPassableHandler>().JumpHandle();
                        diff--;
                        skipHeat = true;
                    }
                    else if (active.CharacterPassableHandler.GetComponent<PlayerPassableHandler>().IsOnAir && hackCount != diff)
                    {
                        // The AI must land before the next heat step.
                        yield return new WaitUntil(() => !active.CharacterPassableHandler.GetComponent<PlayerPassableHandler>().IsOnAir);
                    }

                    if (!skipHeat)
                    {
                        PlayerStageType obstacle = LevelController.STAGE_LIST.FindSpecific(t => t == holder.Type);
                        StageData nextStageData = active.CharacterPassableHandler.CurrentStageData.GetNextStageData();
                        StageData prevStage = null;
                        // This finds the stage whose next stage is the current one. It stays null
                        // when no stage leads to the current one.
                        foreach (var sd in active.CharacterPassableHandler.Stages)
                        {
                            if (sd.GetNextStageData() == active.CharacterPassableHandler.CurrentStageData)
                            {
                                prevStage = sd;
                                break;
                            }
                        }

                        if (
                            obstacle != nextStageData.Type &&
                            (prevStage == null || obstacle != prevStage.Type) &&
                            active.CharacterPassableHandler.CurrentStageData.Type != obstacle
                           )
                        {
                            // This exit skips the final landing wait.
                            yield break;
                        }
                    }
                }

                IncreaseHeat(LevelController.STAGE_DURATIONS[active.CharacterPassableHandler.CurrentStageData.Stage]);
            }

            // The normal exit waits for the AI to be on the ground before the coroutine ends.
            yield return new WaitUntil(() => !active.CharacterPassableHandler.IsOnAir);

            yield break;
        }
    }
}
