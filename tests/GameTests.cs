/*
 * Runs the built example as its own dotnet process in a fresh temp folder seeded with a
 * PlayerPrefs.txt, feeds it all commands on stdin, and splits the output on "coins:". Anything a
 * command prints comes before that command's status line, so it lands in the previous section.
 * Passing one folder to two runs checks what survives through the saved file.
 */
using System.Diagnostics;
using Xunit;

// Part i holds the state after command i.
public class GameTests
{
	/// <summary>
	/// Each call makes a new temp folder, so runs share saved values only when a test passes the
	/// same folder.
	/// </summary>
	static string Folder(string prefs = "")
	{
		var dir = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(dir + "/PlayerPrefs.txt", prefs);
		return dir;
	}

	/// <summary>
	/// Closing stdin ends the player's loop, so it saves and exits. The output is read fully before
	/// WaitForExit so that a full pipe cannot stall the child.
	/// </summary>
	static string[] Play(string commands, string dir = null)
	{
		using var p = Process.Start(new ProcessStartInfo("dotnet", AppContext.BaseDirectory + "Example.dll")
			{ WorkingDirectory = dir ?? Folder(), RedirectStandardInput = true, RedirectStandardOutput = true });
		p.StandardInput.WriteLine(commands);
		p.StandardInput.Close();
		var output = p.StandardOutput.ReadToEnd();
		p.WaitForExit();
		return output.Split("coins:");
	}

	[Fact]
	public void CoinBalanceSurvivesARestart()
	{
		var dir = Folder();
		Assert.StartsWith(" 1 ", Play("wait 1.1", dir)[1]);
		// Only the opening frame runs here, so the 1 can only come from the file the first run
		// saved.
		Assert.StartsWith(" 1 ", Play("wait 0", dir)[1]);
	}

	[Fact]
	public void ItemPaysItsValueEverySecondFromOneSecondOn()
	{
		// The first wait reaches 0.9 seconds and the second reaches 1.1, which brackets the
		// one-second payout.
		var s = Play("wait 0.9\nwait 0.2");
		Assert.StartsWith(" 0 ", s[1]);
		Assert.StartsWith(" 1 ", s[2]);
	}

	[Fact]
	public void ItemSpawnsEachIntervalAndCooldownDrains()
	{
		// The drag moves the new item off (0, 0). By the third section about 1.96 seconds have
		// passed, still under the 2-second interval, and the fourth passes it.
		var s = Play("wait 1\ndrag 0 0 3 3\nwait 0.9\nwait 0.2");
		Assert.Contains("cooldown: 0.50", s[1]);
		Assert.DoesNotContain("Red1 (0, 0)", s[3]);
		Assert.Contains("Red1 (0, 0)", s[4]);
	}

	[Fact]
	public void SameTiersMergeAndOthersDoNot()
	{
		// The second drag drops a Red1 onto the Red1 at (3, 3). The third drops a Red1 onto a
		// Red2, which leaves both in place.
		var s = Play("drag 0 0 3 3\nwait 2\ndrag 0 0 3 3\nwait 2\ndrag 0 0 3 3");
		Assert.DoesNotContain("Red1", s[3]);
		Assert.Contains("Red2 (3, 3)", s[3]);
		Assert.Contains("Red1 (3, 3)", s[5]);
	}

	[Fact]
	public void ShopOpensAndCloses()
	{
		var s = Play("click Shop\nclick Esc");
		Assert.Contains("shop: open", s[1]);
		Assert.Contains("shop: closed", s[2]);
	}

	[Fact]
	public void TierUpgradeNeedsMoreThanItsPrice()
	{
		// The first click with exactly 100 coins changes nothing. After the item pays once there
		// are 101 coins, and the second click leaves 1.
		var s = Play("click Top\nwait 1.1\nclick Top\nwait 0.1", Folder("coins=100\nBackNumber=1"));
		Assert.StartsWith(" 100 tier price: 100 ", s[1]);
		Assert.StartsWith(" 1 tier price: 800 ", s[4]);
	}

	[Fact]
	public void BackpackOfTheSavedTierAppears()
	{
		var dir = Folder("coins=1");
		Assert.Contains("Pack0(Clone)", Play("click Top", dir)[1]);
		Assert.Contains("Pack1(Clone)", Play("wait 0", dir)[1]);
		Assert.Contains("Pack3", Play("wait 0", Folder("BackNumber=4"))[1]);
	}

	[Fact]
	public void FasterSpawningDoublesItsPrice()
	{
		// Three clicks cost 50, 100 and 200, leaving 400 - 350 = 50, which is below the fourth
		// price of 400.
		var s = Play("click Mid\nclick Mid\nclick Mid\nclick Mid\ndrag 0 0 5 5\nwait 1.94\ndrag 0 0 6 6\nwait 1.84", Folder("coins=400"));
		Assert.StartsWith(" 50 tier price: 0 speed price: 400 ", s[4]);
		Assert.Contains("Red1 (0, 0)", s[8]);
	}

	[Fact]
	public void RewardedAdAddsTheSecondSpawn()
	{
		var s = Play("click Bot\ndrag 0 0 5 5\nwait 2");
		Assert.Contains("ad rewardedVideo", s[0]);
		Assert.Contains("Red1 (2, 0)", s[3]);
	}

	[Fact]
	public void PolicyOpensThePolicyPage() => Assert.Contains("open https://privacy.example/policy", Play("click Policy")[0]);

	[Fact]
	public void OutfitStopsAtEitherEndAndEveryFourthMoveShowsAnAd()
	{
		// The first character after "Outfit" in each section is the sprite index. The ad falls in
		// s[5], before the sixth status, so it came with the sixth click.
		var s = Play("click Left\nclick Right\nclick Right\nclick Right\nclick Left\nclick Left");
		Assert.Equal("012210", string.Concat(s[1..].Select(x => x.Split("Outfit")[1][0])));
		Assert.DoesNotContain("ad video", string.Concat(s[..5]));
		Assert.Contains("ad video", s[5]);
	}

	[Fact]
	public void HintIsRemovedAfterItsLifetime()
	{
		// With a lifetime of 3, the hint is still present at 2.9 seconds and gone by 3.1.
		var s = Play("wait 2.9\nwait 0.2");
		Assert.Contains("Hint", s[1]);
		Assert.DoesNotContain("Hint", s[2]);
	}
}
