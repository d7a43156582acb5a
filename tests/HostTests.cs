/*
 * Runs the game's host through Program.Main, feeding it a script of typed commands on a replaced
 * standard input and checking what it prints.
 */
using System;
using System.IO;
using Xunit;

public class HostTests : SceneTest
{
    [Fact]
    public void HostStartsTheSceneAndRunsTypedCommands()
    {
        TextReader input = Console.In;
        Console.SetIn(new StringReader("show Stats\nwait 3\nshow LoadingBar\nStats Nothing\nHut ReSelect\nshow Heading\nExitDialog YesQuitGame\nshow Stats\n"));
        try
        {
            string output = Output(Program.Main);
            Assert.Contains("Store good: SingleUseVG com.example.age.of.kingdom.offline.empire.100.diamonds", output);
            Assert.Contains("gold: 5000", output);
            Assert.Contains("LoadingBar (inactive)", output);
            Assert.Contains("error: Stats has no method Nothing", output);
            Assert.Contains("text: \"Hut\"", output);
            // Two parts from Split means "Stats (active)" appears exactly once, though the script
            // asks to show Stats twice.
            Assert.Equal(2, output.Split("Stats (active)").Length);
        }
        finally
        {
            // Restoring the old input keeps later tests from reading this script.
            Console.SetIn(input);
        }
    }
}
