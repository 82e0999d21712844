/*
 * End-to-end scene tests that drive a Play session through text commands such as wait, set, click,
 * fall and gizmos. They then check the resulting objects, positions, label texts and printed log
 * lines. Each test opens its own Play inside a using block so the session is disposed when the
 * test ends. Tests that pass a name load that scene, and the others use the default one. Objects
 * are looked up by slash-separated hierarchy paths.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void TheSimulatorThrowsAndDrawsTheTrajectoriesOfTheChosenPattern()
	{
		using (var play = new Play("simulator")) {
			play.Do("wait 3");
			Assert.NotEmpty(Object.FindSceneObjectsOfType(typeof(Dango)));

			// Selecting pattern 1 on the ThrowSimulator should leave exactly 40 renderers under
			// Simulator, one per drawn trajectory pointer.
			play.Do("set Simulator ThrowSimulator index 1");
			var pointers = play.Find("Simulator").GetComponentsInChildren<Renderer>();
			Assert.Equal(40, pointers.Length);
			var param = SingletonComponent<StageParamManager>.Instance.SelectParam(StageParamManager.Stage.Normal).Select(Rabbit.Spot.left);
			var origin = play.Find("Simulator/Rabbits/left/Hand").transform.position;
			var force = param.CalcForce(origin);
			// i takes the values 0, 9 and 18, so three pointers spread along the first 20 are
			// sampled.
			for (int i = 0; i < 20; i += 9) {
				// Pointer i must sit within 0.001 units of the throw-up position at time i * 0.1
				// seconds, using the force that the left spot's Normal stage parameters give for
				// the hand's position.
				Assert.True((pointers[i].transform.position - MyUtil.Physics.CalcThrowUpPosition(origin, force, i * 0.1f)).magnitude < 0.001f);
				// The green channel fades linearly along the trajectory: i = 0 gives 1, i = 9
				// gives 0.55 and i = 18 gives 0.1, compared to 3 decimal places.
				Assert.Equal(1f - i / 20f, pointers[i].sharedMaterial.color.g, 3);
			}
		}
	}

	[Fact]
	public void TheFpsCounterShowsTheFrameRateEveryHalfSecond()
	{
		using (var play = new Play()) {
			// At 0.4 seconds no half-second interval has passed yet, so the label is still empty;
			// by 0.6 seconds it holds a parseable rate between 28 and 33.
			play.Do("wait 0.4");
			Assert.Equal("", play.Get<UILabel>("Game/HUD/FPS").text);
			play.Do("wait 0.2");
			Assert.InRange(float.Parse(play.Get<UILabel>("Game/HUD/FPS").text), 28f, 33f);
		}
	}

	[Fact]
	public void TheAnchorsStandAtTheScreensSidesAndCorners()
	{
		using (var play = new Play()) {
			Assert.Equal(new Vector3(-3.84f, 7.2f, 0), play.Find("Game/Anchors/TopLeft").transform.position);
			// Right is a child of TopLeft but sits at the mirrored x, 3.84 instead of -3.84.
			Assert.Equal(new Vector3(3.84f, 7.2f, 0), play.Find("Game/Anchors/TopLeft/Right").transform.position);
			Assert.Equal(new Vector3(0, -8f, 0), play.Find("Game/Anchors/Bottom").transform.position);
		}
	}

	[Fact]
	public void TheTrashEaterDestroysFallenDangoAndNothingElse()
	{
		using (var play = new Play()) {
			var dango = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Dango"));
			var spit = Play.Spit(0);
			// Only the spit's collider is fed to the trash eater's trigger, yet after "fall" the
			// separately instantiated dango compares equal to null, Unity's overloaded test for a
			// destroyed object, while the spit survives.
			play.Find("Game/TrashEater").SendMessage("OnTriggerEnter", spit.collider);
			play.Do("fall");
			Assert.True(dango == null);
			Assert.False(spit == null);
		}
	}

	[Fact]
	public void TheZonesDrawTheirGizmosWhenAsked()
	{
		using (var play = new Play()) {
			play.Do("gizmos");
			// Before any showGizmo flag is set, a gizmo pass prints no line containing "Gizmo".
			Assert.False(play.Printed("Gizmo"));
			play.Do("set Game/ThrowZone ThrowToMoonZone showGizmo true", "set Game/Moon MoonZone showGizmo true",
				"set Game/Moon Transform localScale 2,3,4", "gizmos");
			Assert.True(play.Printed("Gizmo: wire cube at (0.0, 4.0, 0.0) size (9.6, 4.0, 2.0) RGBA(0.50, 0.90, 0.95, 0.80)"));
			Assert.True(play.Printed("Gizmo: wire sphere at (0.0, 6.0, 0.0) size 1.00"));
			// Turning on useMesh and showMesh switches both zones from wire shapes to solid ones.
			play.Do("set Game/ThrowZone ThrowToMoonZone useMesh true", "set Game/Moon MoonZone showMesh true", "gizmos");
			Assert.True(play.Printed("Gizmo: cube at"));
			Assert.True(play.Printed("Gizmo: sphere at"));
		}
	}

	[Fact]
	public void TheInventoryExampleEquipsAndSwapsItems()
	{
		using (var play = new Play("inventory")) {
			Assert.True(play.Printed("Equipment Weapon: Sword"));
			Assert.True(play.Printed("Warning: Can't resolve the item ID of 99"));
			Assert.True(play.Printed("Equipment Shield: Shield"));
			// After start-up the EquipItems component is gone from Character while the sword is
			// already attached to the right hand.
			Assert.Null(play.Get<EquipItems>("Character"));
			Assert.NotNull(play.Find("Character/Right Hand/Sword(Clone)"));

			play.Do("click UI/Weapon Slot");
			Assert.Null(play.Find("Character/Right Hand/Sword(Clone)"));
			play.Do("click UI/Bag/Slot 1");
			Assert.True(play.Printed("Slot 1: Sword, held: nothing"));

			// Clearing the log makes the next Printed check match only lines from the random
			// button, not the ones from start-up.
			Engine.Log.Clear();
			play.Do("click UI/Button Random");
			Assert.True(play.Printed("Equipment Weapon: Sword") || play.Printed("Equipment Shield: Shield"));
		}
	}

	[Fact]
	public void AnItemOfAnotherSlotIsHandedBackAndNothingIsAttached()
	{
		using (var play = new Play("inventory")) {
			// A weapon slot retargeted to Shield attaches nothing when clicked; switched back to
			// Weapon, the click reports the shield as held and attaches only the sword.
			play.Do("set UI/Weapon Slot UIEquipmentSlot slot Shield", "click UI/Weapon Slot");
			Assert.Null(play.Find("Character/Left Hand/Shield(Clone)"));
			play.Do("set UI/Weapon Slot UIEquipmentSlot slot Weapon", "click UI/Weapon Slot");
			Assert.True(play.Printed("Weapon Slot: Sword, held: Shield"));
			Assert.NotNull(play.Find("Character/Right Hand/Sword(Clone)"));
			Assert.Null(play.Find("Character/Right Hand/Shield(Clone)"));
		}
	}
}
