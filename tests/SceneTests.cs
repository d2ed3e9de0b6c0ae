/*
 * Checks touch handling and the small scene behaviours on running levels. Touches are fed in as
 * commands with screen coordinates, and frames advance physics and updates. The tests then read
 * back positions, rotations, components and destroyed objects. Each finger index drives its own
 * spring: Spring0 for finger 0 and Spring1 for finger 1.
 */
using UnityEngine;
using Xunit;
using static Host;

/// <summary>Jobs 15 to 25: touch controls and scene behaviours. Items lie 62.35 pixels a unit from the screen's centre.</summary>
public class SceneTests {

	/// <summary>
	/// Coordinates begin with a space so they can be appended to a command. Scalpel lies 249.4
	/// pixels, four units, left of Organ, and OrganSpot is two units left of and four units below
	/// Organ.
	/// </summary>
	const string Scalpel = " 390.6 484.7", Organ = " 640 484.7", OrganSpot = " 515.3 235.3", Table = " 640 173";

	/// <summary>
	/// Unit vector from the object to the target, compared with the object's forward to check which
	/// way it faces.
	/// </summary>
	static Vector3 Facing (string name, Vector3 target) {
		return (target - Obj (name).transform.position).normalized;
	}

	[Fact]
	public void TouchPicksUpDragsTurnsAndReleasesAnItem () {
		Operation ();
		// Touching the scalpel joins it to finger 0's spring and shows the drag plane; 60 moves
		// then let the scalpel settle on the spring at z -0.05.
		Run ("touch 0 Began" + Scalpel, "frames 1");
		Assert.Equal ("Scalpel", Get<ConfigurableJoint> ("Spring0").connectedBody.name);
		Assert.True (Get<MeshRenderer> ("VerticalPlane").enabled);
		for (int i = 0; i < 60; i++) {
			Run ("touch 0 Moved 700 400", "frames 1");
		}
		Assert.Equal (-0.05f, Obj ("Spring0").transform.position.z, 4);
		Near (Obj ("Spring0").transform.position, Obj ("Scalpel").transform.position);
		var line = Get<LineRenderer> ("Line0");
		Assert.True (line.enabled);
		Assert.Equal (Obj ("Cross").transform.position, line.GetPosition (0));
		// The line starts at the cross, and its texture repeats three times per unit of length, so
		// the pattern keeps its size as the line stretches.
		Assert.Equal (3f * (line.GetPosition (1) - line.GetPosition (0)).magnitude, line.material.mainTextureScale.x, 3);
		Near (Facing ("Scalpel", Obj ("Cross").transform.position), Obj ("Scalpel").transform.forward, 0.02f);
		Run ("touch 0 Ended 700 400", "frames 1");
		Assert.False (line.enabled);
		Assert.Null (Get<ConfigurableJoint> ("Spring0").connectedBody);
		Assert.False (Get<MeshRenderer> ("VerticalPlane").enabled);
	}

	[Fact]
	public void MedicalHistoryTurnsTowardTheCamera () {
		Operation ();
		// This point is two units left of Organ at the same height; held for 60 frames, the
		// medical history turns to face the camera.
		Run ("touch 0 Began 515.3 484.7", "frames 1");
		for (int i = 0; i < 60; i++) {
			Run ("touch 0 Stationary 515.3 484.7", "frames 1");
		}
		Near (Facing ("MedicalHistory", Obj ("Main Camera").transform.position), Obj ("MedicalHistory").transform.forward, 0.02f);
	}

	[Fact]
	public void ASecondFingerCannotTakeAHeldItem () {
		Operation ();
		// Finger 1 touches the same scalpel a frame later, but the item stays on finger 0's
		// spring.
		Run ("touch 0 Began" + Scalpel, "frames 1", "touch 1 Began" + Scalpel, "frames 1");
		Assert.Null (Get<ConfigurableJoint> ("Spring1").connectedBody);
		Assert.Equal ("Scalpel", Get<ConfigurableJoint> ("Spring0").connectedBody.name);
	}

	[Fact]
	public void ATapOnTheTableMovesTheCrossUnlessAButtonIsHeld () {
		Operation ();
		var cross = Obj ("Cross").transform.position;
		// While a button is held, a tap on the table leaves the cross where it is. After release,
		// the same tap moves the cross to the table point and the drag plane with it.
		Run ("click Controls AnyButtonDown", "touch 0 Began" + Table, "frames 1", "touch 0 Ended" + Table, "frames 1");
		Assert.Equal (cross, Obj ("Cross").transform.position);
		Run ("click Controls AnyButtonUp", "frames 1", "touch 0 Began" + Table, "frames 1", "touch 0 Ended" + Table, "frames 1");
		Near (new Vector3 (0f, -3.449f, 1.5f), Obj ("Cross").transform.position);
		Assert.Equal (Obj ("Cross").transform.position, Obj ("VerticalPlane").transform.position);
	}

	[Fact]
	public void AnOrganReleasedOnItsSpotIsLocked () {
		Operation ();
		// The organ is dragged onto its spot over three frames and released, which makes it
		// kinematic; a new touch there then grabs nothing.
		Run ("touch 0 Began" + Organ, "frames 1", "touch 0 Moved" + OrganSpot, "frames 3", "touch 0 Ended" + OrganSpot, "frames 1");
		Assert.True (Get<Rigidbody> ("Organ").isKinematic);
		Run ("touch 0 Began" + OrganSpot, "frames 1");
		Assert.Null (Get<ConfigurableJoint> ("Spring0").connectedBody);
	}

	[Fact]
	public void AnItemInTheDoorTriggerOpensBothDoors () {
		Operation ();
		// Placing the scalpel inside the door trigger turns Door1 90 degrees about the vertical
		// within two frames, and Door2 turns the same way.
		Run ("set Scalpel Transform.position -7 -1 0", "frames 2");
		Near (Quaternion.Euler (new Vector3 (0f, 90f, 0f)) * Vector3.forward, Obj ("Door1").transform.forward);
		Near (Obj ("Door1").transform.forward, Obj ("Door2").transform.forward);
	}

	[Fact]
	public void TheInstrumentRisesWhileItTouchesThePatient () {
		Operation ();
		// Left alone, the instrument stays at height 2; placed against the patient, it climbs to
		// 0.05 over 30 frames.
		Run ("frames 30");
		Assert.Equal (2f, Obj ("Instrument").transform.position.y);
		Run ("set Instrument Transform.position 2 -1.45 0", "frames 30");
		Assert.Equal (0.05f, Obj ("Instrument").transform.position.y, 3);
	}

	[Fact]
	public void AMovedBurgerExplodesFiveSecondsLater () {
		Operation ();
		// Moving the burger lights the fuse. At 60 frames a second, 296 frames is about 4.93
		// seconds, with no blast yet. By 306 frames, about 5.1 seconds, it has exploded, and the
		// burger is hidden and no longer collides. About 310 frames later the particles are
		// destroyed.
		Run ("set Burger Transform.position 4 2.5 0", "frames 1");
		Assert.True (Shown ("Fitil"));
		Run ("frames 295");
		Assert.False (Shown ("ExplosionSphere"));
		Run ("frames 10");
		Assert.True (Shown ("ExplosionSphere"));
		Assert.True (Shown ("ExplosionParticles"));
		Assert.False (Get<MeshRenderer> ("Burger").enabled);
		Assert.False (Get<BoxCollider> ("Burger").enabled);
		Run ("frames 310");
		Assert.Null (Obj ("ExplosionParticles"));
	}

	[Fact]
	public void ANonKinematicSkullRemovesTheKinematicHair () {
		Operation ();
		Run ("frames 1");
		Assert.NotNull (Get<Rigidbody> ("Hair1"));
		// Once the skull is no longer kinematic, Hair1's rigidbody is removed while Hair2's stays,
		// and the script on the skull disables itself.
		Run ("set Skull Rigidbody.isKinematic false", "frames 1");
		Assert.Null (Get<Rigidbody> ("Hair1"));
		Assert.NotNull (Get<Rigidbody> ("Hair2"));
		Assert.False (Get<HairIsNotKinematicAnymore> ("Skull").enabled);
	}

	[Fact]
	public void TheChestColliderFollowsItsBone () {
		Operation ();
		// Moving the bone 0.5 along x stretches the collider to a width of 1.25 within one frame.
		Run ("set ChestBone Transform.position 0.5 0 0", "frames 1");
		Assert.Equal (1.25f, Obj ("ChestCollider").transform.localScale.x);
	}

	[Fact]
	public void WindPushesEveryBodyEachPhysicsStep () {
		Operation ();
		// After six frames every rigidbody is in the wind's list and moves toward negative z. The
		// x speed cycles by index: i mod 3 of 0 gives two thirds of z, 1 gives 0 and 2 gives minus
		// two thirds, so bodies drift left, straight or right.
		Run ("frames 6");
		var windable = Get<AmazingWind> ("Wind").windable;
		Assert.Equal (Resources.FindObjectsOfTypeAll<Rigidbody> ().Length, windable.Length);
		for (int i = 0; i < windable.Length; i++) {
			Assert.True (windable [i].velocity.z < 0f);
			Assert.Equal (-2f / 3f * (i % 3 - 1) * windable [i].velocity.z, windable [i].velocity.x, 4);
		}
	}

	[Fact]
	public void SawWorldmapCrossAndBillboardTurn () {
		Operation ();
		var sawRight = Obj ("Saw").transform.right;
		// In 30 frames, half a second, the saw turns 90 degrees about z. The cross faces the
		// camera fully, while the billboard turns only about the vertical and stays level as it
		// faces (0, 3, -10).
		Run ("frames 30");
		Near (Quaternion.Euler (new Vector3 (0f, 0f, 90f)) * sawRight, Obj ("Saw").transform.right);
		Near (Facing ("Cross", Obj ("Main Camera").transform.position), Obj ("Cross").transform.forward);
		Assert.Equal (0f, Obj ("Billboard").transform.forward.y, 4);
		Near (Facing ("Billboard", new Vector3 (0f, 3f, -10f)), Obj ("Billboard").transform.forward);
		Start ("MainMenu");
		// The main menu's world map turns 3 degrees about the vertical in 60 frames.
		Run ("frames 60");
		Near (Quaternion.Euler (new Vector3 (0f, 3f, 0f)) * Vector3.forward, Obj ("Worldmap").transform.forward);
	}

	[Fact]
	public void SmokeGoesWhenItsLifeRunsOut () {
		Operation ();
		// Smoke still exists after 55 frames and is destroyed by 65, so its life ends in between.
		Run ("frames 55");
		Assert.NotNull (Obj ("Smoke"));
		Run ("frames 10");
		Assert.Null (Obj ("Smoke"));
	}

	[Fact]
	public void FpsShowsFramesASecondAndF1TogglesIt () {
		Start ("MainMenu");
		// Over 180 frames the counter reports 60 frames a second, and each F1 press toggles the
		// label off and then on.
		Assert.Contains ("label: FPS : 60.00", Log ("frames 180"));
		Assert.DoesNotContain ("FPS", Log ("key F1", "frames 1"));
		Assert.Contains ("FPS", Log ("key F1", "frames 1"));
	}

	[Fact]
	public void TheGridEasesBackToItsColourWhileOnAndIsTransparentOff () {
		Operation ();
		var material = Get<MeshRenderer> ("Grid").material;
		// Switching the grid off makes it fully transparent. Switching it on eases the red channel
		// back to between 0.05 and 0.5 over 60 frames, and a disabled renderer also turns
		// transparent.
		Run ("click Grid BTN_gridIsOff", "frames 1");
		Assert.Equal (0f, material.color.a);
		Run ("click Grid BTN_gridIsOn", "frames 60");
		Assert.InRange (material.color.r, 0.05f, 0.5f);
		Run ("set Grid MeshRenderer.enabled false", "frames 1");
		Assert.Equal (0f, material.color.a);
	}
}
