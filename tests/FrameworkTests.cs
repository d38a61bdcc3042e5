/*
 * Attaches the framework's components to fresh GameObjects and drives them with Run, which steps
 * the engine in fixed 0.02 s frames, then checks positions, rotations, velocities, activity and
 * destruction. EngineTest's constructor resets the world and PlayerPrefs before each fact. Static
 * fields the components expose, such as CFX_Demo_RotateCamera.rotating, are restored by the fact
 * that changes them. The fact's own statics, such as OnlyOne.starts and steps, are zeroed before
 * use.
 */
using System.Collections;
using Scripts.Syririo.Utils;
using SelbeRio.Characters;
using SelbeRio.Common;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The framework's components on objects made with AddComponent, stepped frame by frame.</summary>
    public class FrameworkTests : EngineTest
    {
        private static void Run(float seconds)
        {
            // The frame count is the rounded quotient, so 0.4 s gives 20 frames, 2.4 s gives 120
            // and 0.25 s gives 12 (12.5 rounded to even).
            for (int i = 0; i < Mathf.RoundToInt(seconds / 0.02f); i++)
            {
                Engine.Step(0.02f);
            }
        }

        /// <summary>
        /// Puts a Camera with EDUCam ten units behind the origin, looking at the plane z = 0 where
        /// the 2D objects sit.
        /// </summary>
        private static Camera MakeCamera()
        {
            GameObject camera = new GameObject("Main Camera");
            camera.transform.position = new Vector3(0f, 0f, -10f);
            camera.AddComponent<Camera>();
            camera.AddComponent<EDUCam>();
            return camera.GetComponent<Camera>();
        }

        [Fact]
        public void EffectsEndWithTheirParticleSystem()
        {
            GameObject destroyed = new GameObject("destroyed");
            // Only the auto-destruct component is added, yet the fact then reads a ParticleSystem,
            // so adding it is expected to bring one along.
            destroyed.AddComponent<CFX_AutoDestructShuriken>();
            Run(1f);
            // Unity's overloaded == makes a destroyed object equal null, so these checks tell live
            // from destroyed.
            Assert.True(destroyed != null);
            destroyed.GetComponent<ParticleSystem>().Stop(true);
            Run(2f);
            Assert.True(destroyed == null);

            GameObject reused = new GameObject("reused");
            // With OnlyDeactivate the finished effect must be switched off, not destroyed, so it
            // can be played again.
            reused.AddComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
            reused.GetComponent<ParticleSystem>().Stop(true);
            Run(2f);
            Assert.False(reused.activeSelf);
            // The system is played and the object reactivated before stopping again, to show that
            // a second finish also only deactivates.
            reused.GetComponent<ParticleSystem>().Play();
            reused.SetActive(true);
            reused.GetComponent<ParticleSystem>().Stop(true);
            Run(2f);
            Assert.True(reused != null);
            Assert.False(reused.activeSelf);

            GameObject looped = new GameObject("looped");
            CFX_Demo_Translate translate = looped.AddComponent<CFX_Demo_Translate>();
            looped.AddComponent<CFX_AutoStopLoopedEffect>();
            // 2.4 s is 120 frames and the translate is still on; 0.2 s more (130 frames) turns it
            // off, so the stop falls between 2.4 s and 2.6 s.
            Run(2.4f);
            Assert.True(translate.enabled);
            Run(0.2f);
            Assert.False(translate.enabled);
            Run(1f);
            // A further second lets the remaining particles die once emission has stopped.
            Assert.False(looped.GetComponent<ParticleSystem>().IsAlive(true));
        }

        [Fact]
        public void EffectsMoveAndTurn()
        {
            CFX_AutoRotate rotate = new GameObject("rotate").AddComponent<CFX_AutoRotate>();
            rotate.rotation = new Vector3(0f, 90f, 0f);
            Run(1f);
            // 90 degrees per second about y for 1 s gives 90, compared to one decimal place.
            Assert.Equal(90f, rotate.transform.eulerAngles.y, 1);

            CFX_Demo_Translate translate = new GameObject("translate").AddComponent<CFX_Demo_Translate>();
            CFX_Demo_RandomDirectionTranslate falling = new GameObject("falling").AddComponent<CFX_Demo_RandomDirectionTranslate>();
            CFX_Demo_RandomDirectionTranslate straight = new GameObject("straight").AddComponent<CFX_Demo_RandomDirectionTranslate>();
            falling.gravity = true;
            falling.speed = straight.speed = 1f;
            Run(1f);
            // With default settings the translate moves 30 units along z in one second.
            Assert.Equal(30f, translate.transform.position.z, 1);
            // With gravity and speed 1 the expected y after one second is -9.81. Without gravity y
            // stays at 0 while z still grows.
            Assert.Equal(-9.81f, falling.transform.position.y, 1);
            Assert.Equal(0f, straight.transform.position.y, 3);
            Assert.True(straight.transform.position.z > 0f);

            CFX_Demo_RandomDir randomDir = new GameObject("random").AddComponent<CFX_Demo_RandomDir>();
            randomDir.min = new Vector3(0f, 30f, 0f);
            randomDir.max = new Vector3(0f, 60f, 0f);
            Engine.Step(0.02f);
            // One frame is enough for a random y angle between min and max; the bounds are widened
            // by 0.1 for float error.
            Assert.InRange(randomDir.transform.eulerAngles.y, 29.9f, 60.1f);

            CFX_Demo_RotateCamera orbit = new GameObject("orbit").AddComponent<CFX_Demo_RotateCamera>();
            orbit.rotationCenter = new GameObject("center").transform;
            orbit.transform.position = new Vector3(0f, 0f, -10f);
            // Orbiting the origin at radius 10 and 90 degrees per second, one second takes the
            // object from (0, 0, -10) to (-10, 0, 0).
            orbit.speed = 90f;
            Run(1f);
            Assert.Equal(-10f, orbit.transform.position.x, 1);
            Assert.Equal(0f, orbit.transform.position.z, 1);
            // While the static flag is false the object stays put. The flag is set back before the
            // assert so a failure cannot leave it off for other facts.
            CFX_Demo_RotateCamera.rotating = false;
            Run(1f);
            CFX_Demo_RotateCamera.rotating = true;
            Assert.Equal(-10f, orbit.transform.position.x, 1);
        }

        [Fact]
        public void FlappyCharFlapsAfterInitUnlessTheClickHitsAnException()
        {
            Camera camera = MakeCamera();
            FlappyChar flappy = new GameObject("flappy").AddComponent<FlappyChar>();
            Rigidbody2D body = flappy.GetComponent<Rigidbody2D>();
            flappy.forceToAdd = 1000f;
            // Clicks on colliders carrying a component of this name are meant to be ignored for
            // flapping.
            flappy.hitExceptionScriptNames = new[] { "ScreenShotHelper" };
            GameObject closeButton = new GameObject("close");
            closeButton.transform.position = new Vector3(5f, 3f, 0f);
            closeButton.AddComponent<BoxCollider2D>();
            closeButton.AddComponent<ScreenShotHelper>();

            // Before Init a click leaves the body kinematic and gives no upward velocity.
            Input.mouseButtonDown = true;
            Engine.Step(0.02f);
            Assert.True(body.isKinematic);
            Assert.True(body.velocity.y <= 0f);

            // After Init a click with forceToAdd 1000 is expected to give a vertical velocity
            // between 19 and 20 and a horizontal velocity equal to speed.
            flappy.Init();
            Input.mouseButtonDown = true;
            Engine.Step(0.02f);
            Assert.False(body.isKinematic);
            Assert.InRange(body.velocity.y, 19f, 20f);
            Assert.Equal(flappy.speed, body.velocity.x);

            body.velocity = Vector2.zero;
            // The click is placed on the screen point of the close button's collider, so the flap
            // is skipped and gravity leaves y negative.
            Input.mousePosition = camera.WorldToScreenPoint(closeButton.transform.position);
            Input.mouseButtonDown = true;
            Engine.Step(0.02f);
            Assert.True(body.velocity.y < 0f);

            // A rotation of 80 is brought to 45 within one frame.
            body.rotation = 80f;
            Engine.Step(0.02f);
            Assert.Equal(45f, body.rotation, 1);
        }

        [Fact]
        public void RocketCharMovesWithinBoundsJumpsAndReportsHits()
        {
            GameObject go = new GameObject("rocket");
            Rigidbody2D body = go.AddComponent<Rigidbody2D>();
            body.isKinematic = true;
            go.AddComponent<BoxCollider2D>();
            RocketChar rocket = go.AddComponent<RocketChar>();
            // Movement is confined to x in [-1, 1]; at 10 units per second, 20 frames would reach
            // 4 units without the bounds.
            rocket.minX = -1f;
            rocket.maxX = 1f;
            rocket.horizontalSpeed = 10f;
            Input.SetKey(KeyCode.RightArrow, true);
            Run(0.4f);
            Input.SetKey(KeyCode.RightArrow, false);
            Assert.InRange(go.transform.position.x, 0.79f, 1f);
            // A moves the rocket left like the left arrow, ending near the lower bound.
            Input.SetKey(KeyCode.A, true);
            Run(0.4f);
            Assert.InRange(go.transform.position.x, -1f, -0.79f);
            // With canMove off, holding A for five frames must not change x.
            rocket.canMove = false;
            float stopped = go.transform.position.x;
            Run(0.1f);
            Input.SetKey(KeyCode.A, false);
            Assert.Equal(stopped, go.transform.position.x);

            // The body is made dynamic only for the jump checks and made kinematic again
            // afterwards, so the later collision step is not disturbed by gravity.
            body.isKinematic = false;
            body.velocity = new Vector2(0f, 2f);
            // An upward speed of 2 is raised to 10, while 20 is left unchanged.
            rocket.addJump();
            Assert.Equal(10f, body.velocity.y, 2);
            body.velocity = new Vector2(0f, 20f);
            rocket.addJump();
            Assert.Equal(20f, body.velocity.y, 2);
            body.isKinematic = true;

            Collider2D hit = null, triggered = null;
            rocket.RocketCharHit += (r, collider, collision) => hit = collider;
            rocket.RocketCharTriggered += (r, collider) => triggered = collider;
            // Wall and zone sit exactly on the rocket, so a single step makes them overlap and
            // fires the hit and trigger events with their colliders.
            GameObject wall = new GameObject("wall");
            wall.transform.position = go.transform.position;
            BoxCollider2D wallCollider = wall.AddComponent<BoxCollider2D>();
            GameObject zone = new GameObject("zone");
            zone.transform.position = go.transform.position;
            BoxCollider2D zoneCollider = zone.AddComponent<BoxCollider2D>();
            zoneCollider.isTrigger = true;
            Engine.Step(0.02f);
            Assert.Same(wallCollider, hit);
            Assert.Same(zoneCollider, triggered);
        }

        [Fact]
        public void EduCamLetterboxesToSixteenByNine()
        {
            Camera camera = MakeCamera();
            // 1920x1200 is taller than 16:9: 1920 × 9 / 16 = 1080 rows out of 1200 gives height
            // 0.9 and a bottom bar of 0.05.
            EDUCam.Instance.updateAspect(1920, 1200);
            Assert.Equal((0f, 0.05f, 1f, 0.9f), (camera.rect.x, Round(camera.rect.y), camera.rect.width, Round(camera.rect.height)));
            // 2560x1080 is wider: 1080 × 16 / 9 = 1920 columns out of 2560 gives width 0.75,
            // centred at x 0.125.
            EDUCam.Instance.updateAspect(2560, 1080);
            Assert.Equal((0.125f, 0f, 0.75f, 1f), (Round(camera.rect.x), camera.rect.y, Round(camera.rect.width), camera.rect.height));
            Input.mousePosition = new Vector3(12f, 34f, 0f);
            // With no vertical bar at this aspect the mouse y must pass through unchanged.
            Assert.Equal(34f, EDUCam.Instance.mousePosition.y);
        }

        /// <summary>
        /// Rounding to four decimals lets the rect tuples compare equal despite float error.
        /// </summary>
        private static float Round(float value) { return (float)System.Math.Round(value, 4); }

        /// <summary>
        /// Counts SafeStart calls to show which instances of a duplicate-safe component actually
        /// start.
        /// </summary>
        private class OnlyOne : DuplicateSafeComponent<OnlyOne>
        {
            public static int starts;

            protected override void SafeStart() { starts++; }
        }

        [Fact]
        public void DuplicateSafeComponentStartsOnlyTheFirstInstance()
        {
            OnlyOne.starts = 0;
            OnlyOne first = new GameObject("first").AddComponent<OnlyOne>();
            OnlyOne second = new GameObject("second").AddComponent<OnlyOne>();
            // The count is checked without stepping, so SafeStart must already have run inside
            // AddComponent.
            Assert.Equal(1, OnlyOne.starts);
            Assert.True(first.enabled);
            Assert.False(second.enabled);
            Object.DestroyImmediate(first.gameObject);
            // Once the first instance is destroyed, a new one is treated as the first again and
            // starts.
            new GameObject("third").AddComponent<OnlyOne>();
            Assert.Equal(2, OnlyOne.starts);
        }

        private static int steps;

        /// <summary>
        /// Bumps the static counter and then waits half a second, three times, so the steps spread
        /// over about a second.
        /// </summary>
        private static IEnumerator ThreeSteps()
        {
            for (int i = 0; i < 3; i++)
            {
                steps++;
                yield return new WaitForSeconds(0.5f);
            }
        }

        [Fact]
        public void StandaloneCoroutinesOutliveTheirCaller()
        {
            steps = 0;
            GameObject caller = new GameObject("caller");
            // The coroutine is not tied to caller, so destroying caller must not stop it.
            StandaloneCoroutineHelper.StartCoroutine(ThreeSteps(), "delayed");
            Object.DestroyImmediate(caller);
            // Twelve frames run the first step and stay inside its half-second wait.
            Run(0.25f);
            Assert.Equal(1, steps);
            Engine.RunUntilIdle();
            Assert.Equal(3, steps);
            // In the default mode the helper object is removed once the coroutine ends.
            Assert.Empty(Object.FindObjectsOfType<StandaloneCoroutineHelper>());

            // DestroyMode.NONE keeps the helper after the run, and steps keeps counting from 3 up
            // to 6.
            StandaloneCoroutineHelper.StartCoroutine(ThreeSteps(), "kept", StandaloneCoroutineHelper.DestroyMode.NONE);
            Engine.RunUntilIdle();
            Assert.Equal(6, steps);
            Assert.Single(Object.FindObjectsOfType<StandaloneCoroutineHelper>());
        }

        [Fact]
        public void SmallPieces()
        {
            // Reading Instance must create the single ScoreKeeper on demand.
            ScoreKeeper.Instance.Score = 5;
            Assert.Single(Object.FindObjectsOfType<ScoreKeeper>());
            ScoreKeeper.Instance.ResetScore();
            Assert.Equal(0, ScoreKeeper.Instance.Score);

            int completions = 0;
            // Success adds 1 and failure adds 100, so a total of 1 means exactly one successful
            // completion.
            new GameObject("ugs").AddComponent<UGSInit>().UGSInitComplete += ok => completions += ok ? 1 : 100;
            Run(0.1f);
            Assert.Equal(1, completions);

            GameObject go = new GameObject("parent");
            // A second GetOrAddComponent must return the renderer the first call added.
            Assert.Same(go.GetOrAddComponent<SpriteRenderer>(), go.GetOrAddComponent<SpriteRenderer>());
            GameObject child = new GameObject("child");
            child.transform.SetParent(go.transform);
            // The child is inactive and the parent's color has no red, showing that the color also
            // reaches inactive children.
            child.SetActive(false);
            SpriteRenderer childRenderer = child.AddComponent<SpriteRenderer>();
            go.GetComponent<SpriteRenderer>().SetColorWithChildren(new Color(0f, 1f, 0f));
            Assert.Equal(1f, childRenderer.color.g);
            Assert.Equal(0f, go.GetComponent<SpriteRenderer>().color.r);
        }
    }
}
