/*
 * Checks character, trap, platform and checkpoint behaviour by building each level's objects in
 * code inside a UnityScope and stepping frames with Host. Each test opens a UnityScope and then a
 * Closing, so the nested using statements dispose Closing first and destroy the objects while the
 * scope is still open. Trigger contacts are sent with SendMessage instead of being left to
 * physics, so each outcome follows from exactly the messages the test sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using _GetOverIt.Content._Programmers.Scripts.Character;
using Assets._GetOverIt.Content._Programmers.Scripts.Character;
using D001Tests;
using GetOverIt.Character;
using UnityEngine;
using Xunit;
using CharacterController = Assets._GetOverIt.Content._Programmers.Scripts.Character.CharacterController;
using Object = UnityEngine.Object;

/// <summary>
/// A level is a Unity scene and is not written: each test builds the root objects such a scene
/// holds from the real classes and sends trigger messages where physics would.
/// </summary>
[Collection("Unity")]
public class LevelTests
{
    /// <summary>
    /// Instantiates the CharacterGame prefab from Resources at the given position with no rotation;
    /// the camera and joystick positions in the tests are measured from this spawn point.
    /// </summary>
    static CharacterController SpawnCharacter(Vector3 position)
    {
        var go = (GameObject)Object.Instantiate(Resources.Load<GameObject>("CharacterGame"), position, Quaternion.identity);
        return go.GetComponent<CharacterController>();
    }

    /// <summary>
    /// Destroys the scene's objects through Unity's callbacks, so components leave the shared
    /// system lists and the character registry before the next test.
    /// </summary>
    sealed class Closing : IDisposable
    {
        public void Dispose()
        {
            UnityScope.DestroyAll();
        }
    }

    /// <summary>
    /// Places checkpoint number id at x = 10 × id, so ids 1, 2 and 3 sit at x = 10, 20 and 30; game
    /// may be null when a test drives CheckpointSystem directly.
    /// </summary>
    internal static Checkpoint MakeCheckpoint(GameControl game, int id)
    {
        var checkpoint = UnityScope.Make<Checkpoint>("Checkpoint" + id, new Vector3(10f * id, 0f, 0f));
        checkpoint.gc = game;
        checkpoint.idCheckpoint = id;
        // Each child is named after the private field it fills, so m_root, m_flag and m_spawnPoint
        // all point at real child objects under the checkpoint.
        foreach (var part in new[] { "m_root", "m_flag", "m_spawnPoint" })
        {
            var child = new GameObject(part);
            child.transform.SetParent(checkpoint.transform, false);
            UnityScope.SetField(checkpoint, part, child);
        }
        // Lifting the spawn point one unit gives checkpoint 3 the position (30, 1, 0) that the
        // checkpoint test expects.
        checkpoint.m_spawnPoint.transform.localPosition = Vector3.up;
        return checkpoint;
    }

    [Fact]
    public void Job30_JoystickMovesTheHammerTargetAndHead()
    {
        using (new UnityScope())
        using (new Closing())
        {
            var character = SpawnCharacter(new Vector3(5f, 2f, 0f));
            var camera = Object.Instantiate(Resources.Load<Camera>("MainCamera"), new Vector3(5f, 2f, -12f), Quaternion.identity);
            var controls = UnityScope.Make<CharacterControls>("CharacterControls");
            controls.Create(camera, character);
            // One frame lets the spawned components run their start-up before the IK weights are
            // read.
            Host.Frame();
            var ik = character.GetComponentInChildren<CorrectedIKforDistance>();
            Assert.InRange(ik.lookAtHead.solver.bodyWeight, 0f, 1f);
            Assert.InRange(ik.lookAtNeck.solver.bodyWeight, 0f, 1f);

            controls.SetPositionJoystick(new Vector3(0.5f, 0.5f, 0f));
            // From the spawn at (5, 2), a half deflection of (0.5, 0.5) puts the hammer target at
            // (6.3, 3.3), 1.3 units along each axis.
            Assert.True((character.hammer.Target - new Vector3(6.3f, 3.3f, 0f)).magnitude < 1e-3f);

            // The warm-up aims at a fixed screen point and then hands the head to the target.
            Host.Run(1f);
            // Only checks that the target has left the joystick point; its value during the
            // warm-up is not pinned.
            Assert.False(character.hammer.Target == new Vector3(6.3f, 3.3f, 0f));
            controls.SetPositionJoystick(new Vector3(-1f, 0f, 0f));
            Host.Run(0.5f);
            // A full left deflection places the hammer at x = 2.9, so its distance from the body
            // at x = 5 is 5 − 2.9 = 2.1, the curDistance asserted next.
            Assert.True((character.hammer.Position - new Vector3(2.9f, 2f, 0f)).magnitude < 1e-3f);
            Assert.Equal(2.1f, character.hammer.curDistance, 3);
            // Once the head follows the target, the head solver's body weight is 0 and the neck
            // solver's is 1.
            Assert.Equal(0f, ik.lookAtHead.solver.bodyWeight, 3);
            Assert.Equal(1f, ik.lookAtNeck.solver.bodyWeight, 3);
        }
    }

    [Fact]
    public void Job31_ProfileDressesTheCharacterOnceAndCachesSkins()
    {
        using (new UnityScope())
        using (new Closing())
        {
            var character = SpawnCharacter(Vector3.zero);
            Host.Frame();
            // Single both finds each slot's item and requires that exactly one active item exists
            // per skin type.
            character.SetProfile(new CharacterProfile("character_gold", "knife_gold", "box_gold"));
            var body = character.ActiveSkinItems.Single(x => x.SkinType == SkinType.Body).Item.gameObject;
            Assert.Equal(new[] { "character_gold", "knife_gold", "box_gold" },
                new[] { SkinType.Body, SkinType.Weapon, SkinType.Box }.Select(t => character.ActiveSkinItems.Single(x => x.SkinType == t).Item.name));
            Assert.True(body.activeSelf);
            Assert.Same(character.transform, body.transform.parent);

            // Same names in another case change nothing; a new body hides the old one, and going
            // back reuses the cached copy.
            character.SetProfile(new CharacterProfile("CHARACTER_GOLD", "knife_gold", "box_gold"));
            Assert.Same(body, character.ActiveSkinItems.Single(x => x.SkinType == SkinType.Body).Item.gameObject);
            character.SetProfile(new CharacterProfile("character_pirate", "knife_gold", "box_gold"));
            Assert.False(body.activeSelf);
            character.SetProfile(new CharacterProfile("character_gold", "knife_gold", "box_gold"));
            Assert.True(body.activeSelf);
            // Exactly two character_ bodies remain, gold and pirate, so switching back reused the
            // hidden gold copy instead of creating a third.
            Assert.Equal(2, character.transform.GetComponentsInChildren<SkinBehaviour>(true).Count(s => s.name.StartsWith("character_")));
        }
    }

    [Fact]
    public void Job33_ArrowTrapFiresOneArrowPerActivationAtTheTarget()
    {
        using (new UnityScope())
        using (new Closing())
        {
            var trap = UnityScope.Make<TrapArrow>("TrapArrow", new Vector3(0f, 0f, 0f));
            trap.arrowMesh = UnityScope.Make<TrapArrowFly>("Arrow", new Vector3(0f, 1f, 0f));
            trap.target = UnityScope.Make<Transform>("Target", new Vector3(10f, 1f, 0f));
            trap.player = new GameObject("Player");
            // One frame lets the trap start up; the arrow template is expected to be hidden by
            // then.
            Host.Frame();
            Assert.False(trap.arrowMesh.gameObject.activeSelf);

            trap.active = true;
            // Two frames after activation pass before the fired copy is looked for; the trap
            // clears active itself, so one activation yields exactly one arrow.
            Host.Frame();
            Host.Frame();
            var arrows = Object.FindObjectsOfType<TrapArrowFly>();
            var arrow = Assert.Single(arrows);
            Assert.False(trap.active);
            // A positive x with y still at 1 shows the arrow flying toward the target at (10, 1)
            // at the template's height.
            Assert.True(arrow.transform.position.x > 0f && arrow.transform.position.y == 1f);

            // Within three seconds the fired arrow is gone, leaving no TrapArrowFly in the scene.
            Host.Run(3f);
            Assert.Empty(Object.FindObjectsOfType<TrapArrowFly>());
        }
    }

    [Fact]
    public void Job34_PlatformCarriesTheCharacterWhileEitherPartIsOnIt()
    {
        using (new UnityScope())
        using (new Closing())
        {
            var character = SpawnCharacter(Vector3.zero);
            var platform = UnityScope.Make<PhysPlatformFollow>("Platform");
            Host.Frame();
            // After one frame the platform has found the spawned character without being given it.
            Assert.Same(character.gameObject, platform.character);

            var body = character.GetComponent<Collider>();
            var hammer = character.hammer.GetComponent<Collider>();
            platform.gameObject.SendMessage("OnTriggerEnter", body);
            platform.gameObject.SendMessage("OnTriggerEnter", hammer);
            // Leaving with the body while the hammer is still inside keeps the character parented;
            // only the exit of the last part detaches it.
            platform.gameObject.SendMessage("OnTriggerExit", body);
            Assert.Same(platform.transform, character.transform.parent);
            platform.gameObject.SendMessage("OnTriggerExit", hammer);
            Assert.Null(character.transform.parent);
        }
    }
    [Fact]
    public void CheckpointSystem_DeactivatesUpToAndIncludingTheIdAndRejectsUnknownIds()
    {
        using (new UnityScope())
        using (new Closing())
        {
            var system = UnityScope.Make<CheckpointSystem>("Checkpoints");
            var points = new[] { 1, 2, 3 }.Select(id => MakeCheckpoint(null, id)).ToArray();
            var errors = new List<string>();
            // Collects only error-level messages, so the assertion below sees exactly the one
            // error for the unknown id.
            Application.LogCallback onLog = (message, trace, type) => { if (type == LogType.Error) errors.Add(message); };
            Application.logMessageReceived += onLog;
            try
            {
                // Deactivating before id 2 hides the roots of checkpoints 1 and 2 and leaves 3
                // active, so the bound includes the id itself.
                system.DeactivateBefore(2);
                Assert.Equal(new[] { false, false, true }, points.Select(p => p.m_root.activeSelf));
                Assert.Equal(new Vector3(30f, 1f, 0f), system.GetCheckpointPositionByID(3));
                // An unknown id returns null instead of throwing, and logs one error.
                Assert.Null(system.GetCheckpointPositionByID(9));
                Assert.Equal(new[] { "Checkpoint with id=9 not exists" }, errors);
            }
            finally
            {
                // Unhooking in finally keeps the handler from collecting errors in later tests
                // even when an assertion fails.
                Application.logMessageReceived -= onLog;
            }
        }
    }
}
