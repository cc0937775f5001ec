using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time, each from a fresh engine.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Jobs
{
    readonly StringWriter printed = new StringWriter();

    public Jobs()
    {
        Console.SetOut(printed);
        Host.Start();
    }

    /// <summary>Runs the commands as the example reads them and returns what they printed.</summary>
    string Run(params string[] commands)
    {
        int from = printed.GetStringBuilder().Length;
        foreach (string command in commands)
            Host.Run(command);
        string output = printed.ToString().Substring(from);
        Assert.DoesNotContain("Exception", output);
        return output;
    }

    static GameObject Named(string name) => Engine.Find(name);
    static string Text(string name) => Named(name).GetComponent<TMP_Text>().text;
    static float Fill(string name) => Named(name).GetComponent<Image>().fillAmount;

    [Fact]
    public void MainMenuSwitchesPanelsLoadsDemoAndQuits()
    {
        Assert.Equal("sound MenuButtonClick\nshown ControlsPanel\nhidden MainPanel\n", Run("click MainPanel Controls"));
        Assert.Equal("sound MenuButtonClick\nhidden ControlsPanel\nshown MainPanel\n", Run("click ControlsPanel Back"));
        Assert.Equal("sound MenuButtonClick\nshown AboutPanel\nhidden MainPanel\n", Run("click MainPanel About"));
        Assert.Equal("sound MenuButtonClick\nhidden AboutPanel\nshown MainPanel\n", Run("click AboutPanel Back"));
        Assert.Equal("sound MenuButtonClick\nquit\n", Run("click MainPanel Quit"));
        Assert.Contains("scene Demo loaded", Run("click MainPanel Demo1"));
        Assert.NotNull(Named("Player"));
    }
}
