using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so every test lives in this one class and runs one at a time.
public class JobTests
{
	static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Program.Command(command);
	}

	/// <summary>
	/// Counts whole-line matches only, and only since the last Start or Log.Clear.
	/// </summary>
	static int Count(string line) => Engine.Log.Count(l => l == line);

	/// <summary>The lines that the start's screen command prints now.</summary>
	static string[] Screen()
	{
		// Remembering the log length first keeps only the lines that this screen command adds.
		int from = Engine.Log.Count;
		Do("screen");
		return Engine.Log.Skip(from).ToArray();
	}

	/// <summary>
	/// The offset is rounded to two decimals by the screen command, so the comparisons hold only to
	/// that precision.
	/// </summary>
	static float Scroll() => float.Parse(Screen().Single(l => l.StartsWith("JSc texture offset ")).Split(' ').Last());

	/// <summary>
	/// Each tap lasts 0.2 seconds, the same as the fireRate that the weapon is given.
	/// </summary>
	static void Shoot(int times)
	{
		for (int i = 0; i < times; i++)
			Do("tap trigger");
	}

	[Fact]
	public void CockingAtStartLeavesSpellReady()
	{
		// Start already runs one second, so the cocking sounds are logged before any command.
		// Filtering keeps their order, and the order is what is checked.
		Assert.True(Program.Start("spell"));
		string[] cocking = { "aud1 plays slide back", "recoil animates Start", "aud2 plays slide forward", "recoil animates Stop" };
		Assert.Equal(cocking, Engine.Log.Where(cocking.Contains));
		Do("tap trigger");
		Assert.Equal(1, Count("weapon plays shot"));
	}

	[Fact]
	public void ShotSpendsARoundWithItsEffects()
	{
		Program.Start("magazine");
		Do("tap button", "tap lock");
		// Clearing the log makes Take(7) start at the press.
		Engine.Log.Clear();
		Do("press trigger");
		Assert.Equal(new[] { "trigger plays click", "trigger animates Start", "recoil plays recoil", "recoil animates Start",
			"muzzle emits 1", "weapon plays shot", "laser shown" }, Engine.Log.Take(7));
		Assert.Equal(9, BodyControl.bulletNum);
		Do("wait 1");
		Assert.Equal(new[] { "recoil animates Stop", "shells emits 1", "laser hidden" }, Engine.Log.Skip(7).Where(l => l != "recoil plays recoil"));
		Do("release");
		Assert.Equal("trigger animates Stop", Engine.Log.Last());
	}

	[Fact]
	public void NoShotWithoutRoundsOpenMagazineLockOrPump()
	{
		Program.Start("magazine");
		Do("tap lock", "tap trigger");
		Assert.Equal(0, Count("weapon plays shot"));
		Do("tap button", "tap lock", "tap trigger");
		Assert.Equal(0, Count("weapon plays shot"));
		// "nowhere" is not found, so the press lands at screen (0, 0), world (-4, -2.4), and hits
		// no collider.
		Do("tap lock", "tap trigger", "tap trigger", "tap nowhere");
		Assert.Equal(2, Count("weapon plays shot"));
		// Two rounds are already spent, so only eight of the nine taps fire, which makes ten shots
		// in all.
		Shoot(9);
		Assert.Equal(10, Count("weapon plays shot"));

		// A tap while the recoil is still out fires nothing, and the magazine opened then stays unfired.
		Program.Start("magazine");
		GameObject.Find("weapon").GetComponent<BodyControl>().fireRate = 1;
		Do("tap button", "tap lock", "tap trigger", "tap trigger", "tap button", "wait 1");
		Assert.Equal(1, Count("weapon plays shot"));
	}

	[Fact]
	public void ButtonClosesAndOpensThePlainMagazine()
	{
		Program.Start("magazine");
		Do("tap button");
		Assert.Equal(10, BodyControl.bulletNum);
		Assert.Equal(Color.white, GameObject.Find("button").GetComponent<SpriteRenderer>().color);
		Assert.Equal("magazine plays close", Engine.Log.Last(l => l.StartsWith("magazine plays")));
		Do("tap button");
		Assert.Equal(Color.gray, GameObject.Find("button").GetComponent<SpriteRenderer>().color);
		Assert.False(BodyControl.pump);
	}

	[Fact]
	public void SpellReloadRefillsAndClearsTheDarkening()
	{
		Program.Start("spell");
		Do("tap trigger");
		Assert.Contains("magazine colour 1, 0.9, 0.9, 1", Screen());
		Do("tap button", "wait 1");
		Assert.Equal(10, BodyControl.bulletNum);
		Assert.Contains("magazine colour 1, 1, 1, 1", Screen());
		Do("tap trigger");
		Assert.Equal(2, Count("weapon plays shot"));
	}

	[Fact]
	public void BottleReloadBringsTheColoursBack()
	{
		Program.Start("bottle");
		Do("tap trigger");
		Assert.Contains("JSc colour 1, 1, 1, 0.9", Screen());
		Do("tap button", "wait 1");
		Assert.Equal(10, BodyControl.bulletNum);
		string[] shown = Screen();
		Assert.Contains("JSc colour 1, 1, 1, 1", shown);
		Assert.Contains("canister colour 1, 1, 1, 1", shown);
	}

	[Fact]
	public void LockStartsOnAndToggles()
	{
		Program.Start("magazine");
		Assert.Contains("lock animates Lock", Engine.Log);
		Do("tap lock");
		Assert.Equal("lock animates UnLock", Engine.Log.Last(l => l.StartsWith("lock animates")));
		// One lock sound is logged at the start and one more comes from the tap.
		Assert.Equal(2, Count("lock plays lock"));
	}

	[Fact]
	public void PumpSlideRearmsTheNextShot()
	{
		Program.Start("magazine");
		Do("tap button", "tap lock", "tap trigger", "tap button", "tap button", "tap trigger");
		Assert.Equal(1, Count("weapon plays shot"));
		Do("press slide");
		Assert.False(GameObject.Find("slide").GetComponent<Animator>().enabled);
		// -80 pixels is -0.8 units, but the slide stops at -0.5.
		Do("drag -80");
		Assert.Equal(-0.5f, GameObject.Find("slide").transform.localPosition.x);
		Do("release");
		Assert.True(GameObject.Find("slide").GetComponent<Animator>().enabled);
		// Skip(2) drops the two slide sounds played while cocking at the start.
		Assert.Equal(new[] { "aud1 plays slide back", "aud2 plays slide forward" }, Engine.Log.Where(l => l.StartsWith("aud")).Skip(2));
		Do("tap trigger");
		Assert.Equal(2, Count("weapon plays shot"));
	}

	[Fact]
	public void UVScrollerStopsAtTheLastRoundAndRestartsOnReload()
	{
		Program.Start("spell");
		float start = Scroll();
		Shoot(10);
		float empty = Scroll();
		Assert.True(empty > start);
		Do("wait 1");
		// The scroller is off after the last round, so a second of waiting leaves the offset
		// unchanged.
		Assert.Equal(empty, Scroll());
		Do("tap button", "wait 1");
		Assert.True(Scroll() > empty);
	}

	[Fact]
	public void FlashAndVibrateOnlyWhenSwitchedOn()
	{
		Program.Start("spell", "flash", "vibrate");
		Do("tap trigger");
		// This Start clears the log, so the counts below come from the bazooka run alone.
		Program.Start("bazooka", "flash", "vibrate");
		Do("tap shell", "tap trigger");
		Assert.Equal(1, Count("activity: Flash"));
		Assert.Equal(1, Count("activity: Vibrate"));
		Program.Start("spell");
		Do("tap trigger");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("activity"));
	}

	[Fact]
	public void AdsAfterFourMagazinesAndEverySixthLoad()
	{
		Program.Start("spell");
		for (int reload = 1; reload <= 4; reload++)
		{
			Assert.Equal(0, Count("activity: reklama_Home_NoAdmob"));
			Shoot(10);
			Do("tap button", "wait 1");
		}
		Assert.Equal(1, Count("activity: reklama_Home_NoAdmob"));

		Program.Start("bazooka");
		// Five loads give no ad; the sixth gives one.
		for (int load = 0; load < 5; load++)
			Do("tap shell");
		Assert.Equal(0, Count("activity: reklama_Home_NoAdmob"));
		Do("tap shell");
		Assert.Equal(1, Count("activity: reklama_Home_NoAdmob"));
	}

	[Fact]
	public void BazookaFiresOncePerLoad()
	{
		Program.Start("bazooka");
		// Three taps on the trigger click each time, but only the loaded one emits from the
		// muzzle.
		Do("tap trigger", "tap shell", "tap trigger", "wait 1", "tap trigger", "tap button");
		Assert.Equal(3, Count("trigger plays click"));
		Assert.Equal(new[] { "shell animates load", "shell animates Start", "shell animates iddle" },
			Engine.Log.Where(l => l.StartsWith("shell animates")));
		Assert.Equal(1, Count("muzzle emits 1"));
		Assert.Equal(1, Count("button animates Start"));
	}

	[Fact]
	public void SoundZonePlaysTheChosenClipForThePlayerOnly()
	{
		Program.Start("bazooka");
		// The dog is not the player, so walking it into the zone makes the zone print nothing.
		Do("key e", "walk dog");
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("zone"));
		Do("walk First Person Controller");
		Assert.Equal(new[] { "log: collision with player", "zone plays song3" }, Engine.Log.TakeLast(2));
	}

	[Fact]
	public void FrameTimeLabel()
	{
		Program.Start("bazooka");
		Do("wait 2");
		// A deltaTime of 0.02 seconds is 20.0 ms, and 1 / 0.02 is 50 frames a second.
		Assert.Contains("label: 20.0 ms (50 fps)", Screen());
	}

	[Fact]
	public void ShotShakesTheCameraAndItComesBack()
	{
		Program.Start("magazine");
		Do("tap button", "tap lock", "tap trigger");
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
		Do("wait 1");
		// The shake lasts 0.3 seconds, well inside the one-second wait, so the camera is back at
		// rest.
		Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);

		Program.Start("bazooka");
		Do("tap shell", "tap trigger");
		Assert.NotEqual(new Vector3(0, 0, -10), Camera.main.transform.position);
	}
}
