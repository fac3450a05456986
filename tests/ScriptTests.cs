/*
 * xUnit tests that build the example's scene with Program.BuildScene, run Awake and Start, then
 * drive Script by setting fullTime and calling its methods directly, so each test reaches a chosen
 * second of the day without waiting for it. Board calls updateTimes, sets fullTime, then calls
 * resetPeriod, in that order; At then moves fullTime and calls checkTimes. Console output goes to
 * a StringWriter, so every line from AudioSource.Play counts as one ring.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//drives Script through the example's scene as the example does; a bell is the AudioSource's console line
public class ScriptTests
{
    readonly StringWriter console = new StringWriter();

    /// <summary>
    /// xUnit builds a fresh instance for each test, so Rings counts only that test's output; tests
    /// in one class run one at a time, so the shared Console.Out is not mixed between them.
    /// </summary>
    public ScriptTests() => Console.SetOut(console);

    /// <summary>
    /// Split gives one more piece than there are matches: empty output gives one piece and 0 rings,
    /// and two rings give three pieces and 2.
    /// </summary>
    int Rings => console.ToString().Split("the bell rang").Length - 1;

    static Script Started()
    {
        var board = Program.BuildScene();
        board.SendMessage("Awake");
        board.SendMessage("Start");
        return board;
    }

    //the board on the given schedule, with the period worked out at the given time
    static Script Board(string schedule, int hour, int minute)
    {
        var board = Started();
        board.scheduleType.text = schedule;
        board.updateTimes();
        board.fullTime = board.secondsAtTime(hour, minute);
        board.resetPeriod();
        return board;
    }

    static void At(Script board, int hour, int minute, int second)
    {
        // The seconds are added on top of the hour and minute, so At(board, 8, 1, 54) sets
        // fullTime to secondsAtTime(8, 1) + 54.
        board.fullTime = board.secondsAtTime(hour, minute) + second;
        board.checkTimes();
    }

    [Fact]
    public void StartPicksTodaysScheduleAndItsRows()
    {
        var board = Started();
        // The expected schedule depends on the real weekday, so each run checks whichever branch
        // today falls in.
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

    [Fact]
    public void ClockShowsTheTimeOfDayIn12HourForm()
    {
        var board = Started();
        DateTime before, after;
        // Repeat until the second did not change around FixClock, so the expected text and the
        // board read the same second.
        do
        {
            before = DateTime.Now;
            board.FixClock();
            after = DateTime.Now;
        } while (before.Second != after.Second);
        // With "h:mm:ss" in the invariant culture, the hour has no leading zero and there is no AM
        // or PM.
        Assert.Equal(before.ToString("h:mm:ss", CultureInfo.InvariantCulture), board.SystemTime.text);
        Assert.Equal((int) before.TimeOfDay.TotalSeconds, board.fullTime);
    }

    [Fact]
    public void RowsOfBothSchedules()
    {
        var board = Board("Hybrid Schedule", 0, 0);
        Assert.Equal("7:28 - 8:02,8:07 - 8:37,8:42 - 9:12,9:17 - 9:47,9:52 - 10:22,10:27 - 10:57,11:02 - 11:32,11:37 - 12:07,12:12 - 12:42,12:47 - 1:17",
            string.Join(",", board.text.Select(row => row.text)));
        board = Board("Full remote Schedule", 0, 0);
        Assert.Equal("9:30 - 10:00,10:05 - 10:35,10:40 - 11:10,11:15 - 11:45,11:50 - 12:20,12:25 - 12:55,1:00 - 1:30,1:35 - 2:05,2:10 - 2:40,12:00 - 12:00",
            string.Join(",", board.text.Select(row => row.text)));
    }

    [Fact]
    public void CurrentPeriodFollowsTheBellsRung()
    {
        var board = Board("Hybrid Schedule", 8, 5);
        // At 8:05 the board is on index 1 and period 2, with the highlight at y 2.189; at 7:00,
        // before the first bell, the index is -1.
        Assert.Equal((1, 2.0, "1"), (board.index, board.period, board.debugText.text));
        Assert.Equal(2.189, board.highlight.position.y, 3);
        board = Board("Hybrid Schedule", 7, 0);
        Assert.Equal((-1, 0.0), (board.index, board.period));
        Assert.Equal(3.743, board.highlight.position.y, 3);
    }

    [Fact]
    public void BellRingsOnceWithinTheDelayAndThePeriodMovesOnAtItsTime()
    {
        var board = Board("Hybrid Schedule", 8, 0);
        board.Sliderdelay.value = 5;
        // With a 5 second delay, the 8:02 bell first rings at 8:01:54 and not at 8:01:53; the
        // frames at 8:01:55 and 8:02:00 add no ring, while the index moves to 1.
        At(board, 8, 1, 53);
        Assert.Equal(0, Rings);
        At(board, 8, 1, 54);
        Assert.Equal(1, Rings);
        At(board, 8, 1, 55);
        At(board, 8, 2, 0);
        Assert.Equal((1, 1), (Rings, board.index));
    }

    [Fact]
    public void DraggingTheDelayUpdatesItsTextAndLetsTheBellRingAgain()
    {
        var board = Board("Hybrid Schedule", 8, 0);
        At(board, 8, 1, 59);
        //Update's checkTimes reads the real clock: at the real period it neither moves on nor clears
        //ringed, and with every bell off it rings nothing
        board.FixClock();
        board.resetPeriod();
        foreach (var toggle in board.toggles)
            toggle.isOn = false;
        board.Sliderdelay.value = 5;
        Program.Frame(board, true, false);
        Program.Frame(board, false, true);
        Assert.Equal("5 second delay", board.sliderText.text);
        board.toggles[1].isOn = true;
        board.index = 0;
        // One ring came at 8:01:59 before the drag; setting index back to 0 with toggle 1 on lets
        // the same bell ring again, making two.
        At(board, 8, 1, 59);
        Assert.Equal(2, Rings);
    }

    [Fact]
    public void PickingAnotherScheduleRefreshesRowsAndPeriodOnRelease()
    {
        var board = Board("Hybrid Schedule", 0, 0);
        Program.Frame(board, true, false);
        // A schedule picked while the button is held is not applied yet; the rows and the
        // highlight change only on the release frame.
        board.scheduleType.text = "Full remote Schedule";
        Assert.Equal("7:28 - 8:02", board.text[0].text);
        board.highlight.position = new Vector3(0, 100, 0);
        Program.Frame(board, false, true);
        Assert.Equal("9:30 - 10:00", board.text[0].text);
        Assert.NotEqual(100, board.highlight.position.y);
    }

    [Fact]
    public void BellWithItsToggleOffNeverRingsAndForceRingsAgainAtTheTime()
    {
        var board = Board("Hybrid Schedule", 8, 0);
        // With force on, both 8:01:59 and 8:02:00 ring; with toggle 2 off, neither 8:06:59 nor
        // 8:07:00 rings, but the index still moves to 2.
        board.toggleForce.isOn = true;
        At(board, 8, 1, 59);
        At(board, 8, 2, 0);
        Assert.Equal(2, Rings);
        board.toggles[2].isOn = false;
        At(board, 8, 6, 59);
        At(board, 8, 7, 0);
        Assert.Equal((2, 2), (Rings, board.index));
    }

    [Fact]
    public void NothingRingsAfterTheDaysLastBellUntilTheNextDay()
    {
        var board = Board("Hybrid Schedule", 13, 17);
        Assert.Equal((19, 0.0), (board.index, board.period));
        At(board, 23, 59, 59);
        Assert.Equal(0, Rings);
        // At midnight the index goes back to -1, and the day's first bell rings at 7:27:59.
        At(board, 0, 0, 0);
        Assert.Equal(-1, board.index);
        At(board, 7, 27, 59);
        Assert.Equal(1, Rings);
    }

    [Fact]
    public void FullRemoteRingsAndMovesOnAndNeverReachesItsLastTwoRows()
    {
        var board = Board("Full remote Schedule", 10, 4);
        At(board, 10, 4, 59);
        At(board, 10, 5, 0);
        Assert.Equal((1, 2), (Rings, board.index));
        board = Board("Full remote Schedule", 23, 59);
        Assert.Equal(17, board.index);
        //row 10's toggle is on, so its bell at midnight rings ahead; the next day's first bell still rings
        At(board, 23, 59, 59);
        At(board, 0, 0, 0);
        At(board, 9, 29, 59);
        // The three rings are the 10:05 bell from the first board, the midnight one, and 9:29:59
        // the next morning.
        Assert.Equal((3, -1), (Rings, board.index));
    }
}
