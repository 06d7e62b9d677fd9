/*
 * Drives the level scene the way a player would, by sending button names, field settings and
 * seconds through Scene.Send. The constructor gives each test a fresh start: no save file, console
 * output captured, and a new Scene.Load. Tests then check the active panels with Scene.Shown, the
 * fields of Scene.saves and Scene.manager, and the printed text.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class Tests
{
    readonly StringWriter printed = new StringWriter();

    public Tests()
    {
        // With the file gone, PlayerPrefs reads as empty, so the save made during Load is the
        // first one.
        File.Delete("PlayerPrefs.txt");
        // Debug.Log, LoadLevel and OpenURL all print, so their output collects in printed.
        Console.SetOut(printed);
        Scene.Load();
    }

    [Fact]
    public void Start_shows_the_hud_and_makes_the_first_save()
    {
        Assert.Equal("healthbar overlay navigation", Scene.Shown());
        Assert.Equal(1, PlayerPrefs.GetInt("lvl_num"));
    }

    [Theory]
    [InlineData("init_game_comp", "game_comp")]
    [InlineData("init_level_comp", "level_comp")]
    [InlineData("init_level_failed", "level_failed")]
    public void An_end_panel_shows_alone(string button, string panel)
    {
        Scene.Send(button);
        Assert.Equal(panel + " overlay", Scene.Shown());
    }

    [Theory]
    [InlineData("garage_fun", "Loading scene car_selection")]
    [InlineData("menu_fun", "Loading scene menu")]
    [InlineData("try_fun", "Loading scene level")]
    [InlineData("skip_fun", "Creating Save")]
    public void Leaving_shows_loading_and_loads_its_scene(string button, string lastPrinted)
    {
        Scene.Send(button);
        Assert.Contains("loading", Scene.Shown());
        // TrimEnd drops the final newline, so this compares against the last printed line.
        Assert.EndsWith(lastPrinted, printed.ToString().TrimEnd());
    }

    [Fact]
    public void Next_advances_once_then_shows_an_ad_and_loads_the_levels()
    {
        Time.timeScale = 0;
        Scene.Send("level_comp=true");
        // Only one press may advance: the checks below expect current_lvl 2 and level_comp
        // cleared.
        Scene.Send("next_fun");
        Scene.Send("next_fun");
        Assert.Equal(2, Scene.saves.current_lvl);
        Assert.False(Scene.saves.level_comp);
        // Frames are a quarter second each, so this runs 7 frames and the "0.25" after it runs the
        // 8th; the overlay must appear on that 8th frame. "0.75" adds 3 more frames and the last
        // "0.25" the 12th, when "levels" is loaded.
        Scene.Send("1.75");
        Assert.False(Scene.manager.overlay.activeSelf);
        Scene.Send("0.25");
        Assert.True(Scene.manager.overlay.activeSelf);
        Assert.EndsWith("Ad asked for", printed.ToString().TrimEnd());
        Scene.Send("0.75");
        Assert.Equal("level", Application.loadedLevelName);
        Scene.Send("0.25");
        Assert.Equal("levels", Application.loadedLevelName);
    }

    [Fact]
    public void Next_does_not_go_past_level_15()
    {
        Scene.Send("current_lvl=15");
        Scene.Send("next_fun");
        Assert.Equal(15, Scene.saves.current_lvl);
    }

    [Fact]
    public void More_games_opens_the_store_search()
    {
        Scene.Send("more_fun");
        Assert.Contains("Opening market://", printed.ToString());
    }

    [Fact]
    public void Progress_unlocks_only_from_the_highest_level_and_is_read_on_the_next_start()
    {
        Scene.Send("stars=2");
        // Saving twice with the same stars must leave lvl_num at 2, not 3.
        Scene.Send("save_progress");
        Scene.Send("save_progress");
        Assert.Equal(2, Scene.saves.lvl_num);
        // The second Load finds the file written by the saves above, since only the constructor
        // deletes it.
        Scene.Load();
        Assert.Contains("Save Exist", printed.ToString());
        Assert.Equal(2, Scene.saves.lvl_num);
        Assert.Equal(2, Scene.saves.stars);
    }

    [Fact]
    public void Sound_flips_the_flag_and_the_audio_source_together()
    {
        Scene.Send("sound_fun");
        // The flag on Save_score and the AudioSource on its GameObject must both change.
        Assert.True(Scene.saves.mute && Scene.saves.audio.mute);
        Scene.Send("sound_fun");
        Assert.False(Scene.saves.mute || Scene.saves.audio.mute);
    }
}
