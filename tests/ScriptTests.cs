using System;
using System.IO;
using UnityEngine;
using Xunit;

//drives Script through the example's scene as the example does
public class ScriptTests
{
    readonly StringWriter console = new StringWriter();

    public ScriptTests() => Console.SetOut(console);

    static Script Started()
    {
        var board = Program.BuildScene();
        board.SendMessage("Awake");
        board.SendMessage("Start");
        return board;
    }

    [Fact]
    public void StartPicksTodaysScheduleAndItsRows()
    {
        var board = Started();
        var (schedule, firstRow) = DateTime.Now.DayOfWeek switch
        {
            DayOfWeek.Wednesday => ("Full remote Schedule", "9:30 - 10:00"),
            DayOfWeek.Saturday or DayOfWeek.Sunday => ("Learn to Spell", "0:00 - 0:00"),
            _ => ("Hybrid Schedule", "7:28 - 8:02")
        };
        Assert.Equal(schedule, board.scheduleType.text);
        Assert.Equal(firstRow, board.text[0].text);
        Assert.Equal(60, Application.targetFrameRate);
    }
}
