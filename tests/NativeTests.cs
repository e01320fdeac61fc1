/*
 * Runs the built example as its own process, feeds it a command script on standard input, and
 * checks its printed output and the save file it leaves in the test's data folder.
 */
using System;
using System.Diagnostics;
using Xunit;

// The example run as a process with a command script, so what reaches the native iOS stand-in is
// read in its output.
public class NativeTests : Play
{
    /// <summary>
    /// One round: tap to stop the leg, start running, kick after 5 seconds, then wait 8 for the
    /// landing.
    /// </summary>
    const string OneRound = "press W\nwait 0.02\npress RightArrow\nwait 5\npress UpArrow\nwait 8\n";

    string Example(string script)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", $"Example.dll \"{data}\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        using Process example = Process.Start(start);
        example.StandardInput.Write(script);
        // Closing standard input ends the script so the example can exit. Reading all the output
        // before WaitForExit keeps a full output pipe from stalling both processes.
        example.StandardInput.Close();
        string seen = example.StandardOutput.ReadToEnd();
        example.WaitForExit();
        Assert.DoesNotContain("Exception", seen);
        return seen;
    }

    [Fact]
    public void TheGameOverPanelSharesTheBestKickAsTheBestTextShowsIt()
    {
        string seen = Example("wait 3.52\nclick tutorial_button\n" + OneRound + "click share_button\nlook\n");
        // The best kick text is cut from the output after the high_score_text label, up to the end
        // of that line.
        string best = seen.Split("text high_score_text: ")[1].Split('\n')[0];
        Assert.StartsWith("Best Kick: ", best);
        Assert.Contains("Share: " + best + "\n", seen);
    }

    [Fact]
    public void TheThirdNewBestAsksForAReviewAndRateOpensTheStore()
    {
        string seen = Example("wait 3.52\nclick tutorial_button\n" + OneRound + "click score_button\nwait 0.6\n" + OneRound +
            "click score_button\nwait 0.2\n" + OneRound + "alert 1\n");
        // Three new bests give three success sounds and so four pieces. The alert may appear only
        // in the piece between the second and third sounds, and the Rate answer after it opens the
        // store and writes 1 at offset 8.
        string[] bests = seen.Split("Sound: success");
        Assert.Equal(4, bests.Length);
        Assert.DoesNotContain("Alert:", bests[0] + bests[1] + bests[3]);
        Assert.Contains("Alert: Enjoying the game? | Please rate it in the App Store. | 0: Later, 1: Rate, 2: No thanks", bests[2]);
        Assert.Contains("Open URL: itms-apps://", bests[3]);
        Assert.Equal(1u, BitConverter.ToUInt32(Save(), 8));
    }
}
