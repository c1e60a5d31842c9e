/*
 * Checks difficulty ranges, saved receipts and best score, and canvas scaling by calling the
 * classes directly instead of through commands.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Rules the game rests on.</summary>
public class RuleTests {
    [Fact]
    public void Difficulty_fixes_the_ranges_at_level_one_and_widens_them_later() {
        Play.Start();
        GameManager gm = Play.GM;
        gm.UpdateDifficulty_new();
        Assert.Equal(2f, gm.pipeMoveSpeed);
        Assert.Equal(20f, gm.timeLimit);
        Assert.Equal(4.5f, gm.getPipeGapSize());
        Assert.Equal(0.8f, gm.getPipeGapDistance());
        Assert.Equal(2.5f, gm.getPipeDistance());
        // After four more UpdateLevel calls, 100 draws check that each random value stays within
        // its range.
        for (int i = 0; i < 4; i++) gm.UpdateLevel();
        for (int i = 0; i < 100; i++) {
            Assert.InRange(gm.getPipeGapDistance(), 0.8f, 1.36f);
            Assert.InRange(gm.getPipeGapSize(), 3.15f, 4.5f);
            Assert.InRange(gm.getPipeDistance(), 1.5f, 2.5f);
        }
        gm.UpdateLevel();
        gm.UpdateLevel();
        // Two more levels raise the speed and move the gap-distance range up.
        Assert.Equal(2.4874f, gm.pipeMoveSpeed, 3);
        Assert.InRange(gm.getPipeGapDistance(), 0.967f, 1.645f);
    }

    [Fact]
    public void Receipts_and_best_score_last_to_the_next_load() {
        string file = Play.NewFile();
        PlayerPrefs.path = file;
        SaveData.ins().SaveReceipts("order-1,10");
        SaveData.ins().SaveReceipts("order-2,50");
        SaveData.ins().RemoveReceipts("order-1,10");
        SaveData.ins().SaveBestScore = 12.5f;
        // Setting the same path again makes SaveData read the file back, as on a later launch.
        PlayerPrefs.path = file;
        Assert.False(SaveData.ins().CheckReceiptInList("order-1,10"));
        Assert.True(SaveData.ins().CheckReceiptInList("order-2,50"));
        // Receipts are matched whole, so "order-2" alone is not found.
        Assert.False(SaveData.ins().CheckReceiptInList("order-2"));
        Assert.Equal(12.5f, SaveData.ins().SaveBestScore);
    }

    [Theory]
    [InlineData(720, 1600, 0)]
    [InlineData(1080, 1280, 1)]
    public void The_canvas_matches_the_side_that_is_short_of_the_reference(int width, int height, float match) {
        // With a 720×1280 reference, 720×1600 has a width-to-height ratio of 0.45, narrower than
        // the reference's 0.5625, so the width is matched (0). 1080×1280 has a ratio of 0.84,
        // wider than the reference, so the height is matched (1).
        Engine.Reset();
        Screen.width = width;
        Screen.height = height;
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<CanvasScaler>().referenceResolution = new Vector2(720, 1280);
        canvas.AddComponent<CanvasAutoScaler>();
        Assert.Equal(match, canvas.GetComponent<CanvasScaler>().matchWidthOrHeight);
    }
}
