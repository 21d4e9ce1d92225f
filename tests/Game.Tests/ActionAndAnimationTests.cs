/*
 * Tests how ActionController and ActionSchduler switch a character's actions and how
 * AnimationController plays named animations. Character builds one object with a MovementBase, an
 * ActionController and an ActionSchduler. The last test fills AnimationController's private
 * holders by reflection.
 */
using System;
using System.Reflection;
using UnityEngine;
using VELMELIX.Actions.Movement;
using VELMELIX.Controllers.Playables;
using VELMELIX.Core;
using Xunit;

namespace Game.Tests
{
    public class ActionAndAnimationTests : EngineTest
    {
        /// <summary>
        /// MovementBase is returned as the third item, which the first test names walk.
        /// </summary>
        private static (ActionController, ActionSchduler, MovementBase) Character()
        {
            var go = new GameObject("character");
            var movement = go.AddComponent<MovementBase>();
            return (go.AddComponent<ActionController>(), go.AddComponent<ActionSchduler>(), movement);
        }

        [Fact]
        public void StartingAnActionCancelsTheCurrentOneAndTheSameAgainDoesNothing()
        {
            var (controller, scheduler, walk) = Character();
            var run = controller.gameObject.AddComponent<CharacterControllerMovementBase>();
            EngineHost.Step();
            walk.enabled = false;
            // With run also present, ActionType.Movement must resolve to walk, and starting it
            // re-enables walk.
            controller.StartAction(ActionType.Movement);
            Assert.Same(walk, scheduler.CurrentAction);
            Assert.True(walk.enabled);
            scheduler.StartAction(run);
            Assert.False(walk.enabled);
            // Starting run a second time must leave it enabled and current, so a repeat does not
            // cancel itself.
            scheduler.StartAction(run);
            Assert.True(run.enabled);
            Assert.Same(run, scheduler.CurrentAction);
        }

        [Fact]
        public void AnUnknownActionTypeLogsTheWarningAndGivesNull()
        {
            var scheduler = Make<ActionSchduler>();
            Assert.Null(scheduler.GetActionByType(ActionType.Movement));
            // The expected text joins the enum name and "action type" with no space between them.
            Assert.Contains(EngineHost.Log, line => line.Contains("There is no Movementaction type"));
        }

        [Fact]
        public void AnAnimationSetsItsTriggerAndShowsItsObjectsInsteadOfThePreviousOnes()
        {
            // AnimationInfoHolder is private, so it is found by name, and Array.CreateInstance
            // makes an array of that type.
            var type = typeof(AnimationController).GetNestedType("AnimationInfoHolder", BindingFlags.NonPublic);
            var holders = Array.CreateInstance(type, 2);
            var objects = new GameObject[4];
            // Holder 0 uses run, shows objects[0] and plays objects[2]. Holder 1 uses fall, shows
            // objects[1] and plays objects[3].
            for (var i = 0; i < 2; i++)
            {
                objects[i] = new GameObject("shown" + i);
                objects[i].SetActive(false);
                objects[i + 2] = new GameObject("played" + i, typeof(ParticleSystem));
                var holder = Activator.CreateInstance(type);
                EngineHost.SetField(holder, "parameter", i == 0 ? "run" : "fall");
                EngineHost.SetField(holder, "toActivate", new[] { objects[i] });
                EngineHost.SetField(holder, "toPlay", new[] { objects[i + 2] });
                holders.SetValue(holder, i);
            }
            var animations = Make<AnimationController>("character", ("animationInfoHolders", holders));
            var animator = new GameObject("gfx").AddComponent<Animator>();
            animations.SetAnimator(animator);
            EngineHost.Step();

            // Playing fall after run must leave fall as the last trigger and hide and stop run's
            // objects.
            animations.Play("run");
            animations.Play("fall");

            Assert.Equal("fall", animator.lastTrigger);
            Assert.True(objects[1].activeSelf);
            Assert.True(objects[3].GetComponent<ParticleSystem>().isPlaying);
            Assert.False(objects[0].activeSelf);
            Assert.False(objects[2].GetComponent<ParticleSystem>().isPlaying);
        }
    }
}
