/*
 * Checks that each boot raises a launch count saved in PKeyData.bin under the run's data folder,
 * starts the store and opens the menu, and that an unreadable save file starts the count again at
 * 1.
 */
using System.IO;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootCountsEachLaunchAndOpensTheMenu()
	{
		var run = new Run().Play("wait 2");
		Assert.Contains("[launch] LaunchCount 1", run.Output);
		Assert.Contains("[store] started", run.Output);
		Assert.Contains("[scene] Main Menu", run.Output);
		Assert.True(File.Exists(Path.Combine(run.Data, "PKeyData.bin")));
		Assert.Contains("[launch] LaunchCount 2", run.Relaunch().Play("wait 1").Output);

		var corrupt = new Run();
		Directory.CreateDirectory(corrupt.Data);
		File.WriteAllText(Path.Combine(corrupt.Data, "PKeyData.bin"), "not a save");
		Assert.Contains("[launch] LaunchCount 1", corrupt.Play("wait 2").Output);
	}
}
