using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, so the tests run in sequence over the scripts' shared statics.
public class JobTests
{
    public JobTests()
    {
        // Only the constructor deletes the file, so a Restart within a test keeps what that test
        // saved.
        File.Delete(PlayerPrefs.File);
        Restart();
    }

    // The start values of the scripts' and the stand-in's statics, read before any test runs.
    static readonly (FieldInfo field, object value)[] start = typeof(Manager).Assembly.GetTypes()
        .Concat(typeof(Host).Assembly.GetTypes())
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral && !field.IsInitOnly)
        .Select(field => (field, field.GetValue(null))).ToArray();

    // A fresh start: the statics back to their start values, a new one of each collection, then the example's scene.
    static void Restart()
    {
        // Values, strings and nulls return as captured; any other object, such as Host.loaded, is
        // replaced by a new instance of its type, so collections start empty though the captured
        // ones have since been filled.
        foreach (var (field, value) in start)
            field.SetValue(null, value is null or ValueType or string ? value : Activator.CreateInstance(value.GetType()));
        Game.Build();
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static string Shown(string name) => Find(name).GetComponent<TextMesh>().text;
    /// <summary>
    /// In load order; a destroyed tile stays listed until the end of the frame that removes it.
    /// </summary>
    static Img[] Tiles => Host.loaded.Select(g => g.GetComponent<Img>()).Where(img => img != null).ToArray();
    static string Played(Component c) => c.animation.played?.name;
    static string Sound(string name) => Find(name).GetComponent<AudioSource>().played?.name;

    static void Click(GameObject g)
    {
        Host.Click(g);
        Host.Frame();
    }

    static void Wait(double seconds)
    {
        // Runs frames while i < seconds / 0.0625, rounding up: Wait(1) is 16 frames, and Wait(0.1)
        // is 2 where Main's wait 0.1 truncates to 1.
        for (int i = 0; i < seconds / Time.deltaTime; i++) Host.Frame();
    }

    static void Escape()
    {
        Host.ReleaseKey(KeyCode.Escape);
        // The release lasts only this frame, which clears keysUp.
        Host.Frame();
    }

    // The first frame, then a board from the menu, with its tiles started.
    static void Play()
    {
        Host.Frame();
        Click(Find("siguiente"));
        // Tiles loaded during the click's frame missed that frame's script list, so their Start
        // runs in this extra frame.
        Host.Frame();
    }

    static (Img, Img) Pair(bool same)
    {
        var first = Tiles[0];
        return (first, Tiles.Skip(1).First(t => (t.ImagId == first.ImagId) == same));
    }

    [Fact]
    public void MenuShowsTheSavedLevel()
    {
        Host.Frame();
        // With nothing saved the first frame shows 0; by the next it shows 1, stored as
        // nivelMaximo too.
        Assert.Equal("0", Shown("Nivel"));
        Host.Frame();
        Assert.Equal("1", Shown("Nivel"));
        Assert.Equal(1, PlayerPrefs.GetInt("nivelMaximo"));

        PlayerPrefs.SetInt("nivel", 4);
        Restart();
        Host.Frame();
        Assert.Equal("4", Shown("Nivel"));
    }

    [Fact]
    public void ArrowsStepTheLevel()
    {
        PlayerPrefs.SetInt("nivel", 2);
        PlayerPrefs.SetInt("nivelMaximo", 5);
        Host.Frame();
        Click(Find("Subir"));
        Assert.Equal("3", Shown("Nivel"));
        Click(Find("Bajar"));
        Click(Find("Bajar"));
        Assert.Equal("1", Shown("Nivel"));
    }

    [Fact]
    public void ArrowsAtTheirBoundsLeaveTheLevel()
    {
        PlayerPrefs.SetInt("nivel", 2);
        PlayerPrefs.SetInt("nivelMaximo", 2);
        Host.Frame();
        // With the saved maximum at 2, two presses stop at 3, one above it.
        Click(Find("Subir"));
        Click(Find("Subir"));
        Assert.Equal(3, Nivel.nivel);

        Nivel.nivel = 1;
        Click(Find("Bajar"));
        Assert.Equal(1, Nivel.nivel);
        Assert.Equal("1", Shown("Nivel"));
    }

    [Fact]
    public void PlayBuildsTheBoard()
    {
        Play();
        // With nothing saved, 12 tiles: ids 0 to 5, each exactly twice.
        Assert.Equal(12, Tiles.Length);
        Assert.Equal(Enumerable.Range(0, 6).SelectMany(id => new[] { id, id }), Tiles.Select(t => t.ImagId).Order());
        var all = Find("TodasImag").transform;
        Assert.All(Tiles, t => Assert.Same(all, t.transform.parent));
        Assert.Equal(0.225f, all.localScale.x);
        Assert.Equal((-2.025f, 2.3f), (Tiles[0].transform.position.x, Tiles[0].transform.position.y));
        Assert.Equal((2.025f, -2.3f), (Tiles[11].transform.position.x, Tiles[11].transform.position.y));
        Assert.Null(Find("Banner"));
        Assert.Null(Find("Fondo"));
    }

    [Theory]
    [InlineData(3, 4, 3)]
    [InlineData(4, 4, 4)]
    [InlineData(7, 6, 5)]
    [InlineData(10, 6, 6)]
    [InlineData(13, 7, 6)]
    public void GridSizeFollowsTheLevel(int level, int x, int y)
    {
        // For example level 7 gives 6 columns of 5: 30 tiles with 6 distinct x positions.
        PlayerPrefs.SetInt("nivel", level);
        Play();
        Assert.Equal(x * y, Tiles.Length);
        Assert.Equal(x, Tiles.Select(t => t.transform.position.x).Distinct().Count());
        Assert.DoesNotContain(Tiles, t => t.renderer.material.mainTexture == null);
    }

    [Fact]
    public void MismatchTurnsBothBack()
    {
        Play();
        var (a, b) = Pair(same: false);
        Click(a.gameObject);
        Assert.Equal("animcion", Played(a));
        Click(b.gameObject);
        Assert.Equal(("animcionRest", "animcionRest"), (Played(a), Played(b)));
        // Both slots are back at the values a cleared pair leaves in MatchRemovesBoth.
        Assert.Equal((88888, 99999), (Manager.ImgActiva1, Manager.ImgActiva2));
    }

    [Fact]
    public void MatchRemovesBoth()
    {
        Play();
        var (a, b) = Pair(same: true);
        Click(a.gameObject);
        Click(b.gameObject);
        Assert.Equal("sound", Sound("manager"));
        Assert.Equal("animcionDest", Played(b));
        Assert.Equal(10, Tiles.Length);
        Host.Frame();
        Assert.Equal((88888, 99999), (Manager.ImgActiva1, Manager.ImgActiva2));
    }

    [Fact]
    public void TileClickedTwiceIsNoPair()
    {
        Play();
        var a = Tiles[0];
        Click(a.gameObject);
        Click(a.gameObject);
        // A second click on the same tile leaves it the only one up: slot 1 keeps its id, slot 2
        // stays 99999.
        Assert.Equal((a.ImagId, 99999), (Manager.ImgActiva1, Manager.ImgActiva2));
        Assert.Equal(12, Tiles.Length);
    }

    [Fact]
    public void ThirdTileIsRefusedWhileAPairIsUp()
    {
        Play();
        var (a, b) = Pair(same: true);
        var c = Tiles.First(t => t.ImagId != a.ImagId);
        Click(a.gameObject);
        // No frame after b's click, so the pair is still up when c is clicked.
        Host.Click(b.gameObject);
        Click(c.gameObject);
        Assert.False(c.Activada);
        Assert.Null(Played(c));
    }

    [Fact]
    public void ClearedBoardSavesTheNextLevelAndShowsTheMenu()
    {
        Play();
        for (int pair = 0; pair < 6; pair++)
        {
            var (a, b) = Pair(same: true);
            Click(a.gameObject);
            Click(b.gameObject);
            // An extra frame before choosing the next pair, as MatchRemovesBoth waits one before
            // checking the slots.
            Host.Frame();
        }
        Assert.Equal("soundWin", Sound("manager"));
        Assert.Equal((1, 2), (PlayerPrefs.GetInt("nivel"), PlayerPrefs.GetInt("nivelMaximo")));
        Host.Frame();
        Assert.Equal("1", Shown("Nivel"));
        Assert.NotNull(Find("Fondo(Clone)"));
        // A frame later the menu is back: a Fondo copy is loaded and TodasImag's scale is 1 again,
        // not the board's 0.225.
        Assert.Equal(1, Find("TodasImag").transform.localScale.x);
    }

    [Fact]
    public void FirstRunWinsNothing()
    {
        Wait(1);
        Assert.Null(Sound("manager"));
        // 0 also stands for a key never written, since GetInt defaults to it.
        Assert.Equal(0, PlayerPrefs.GetInt("nivel"));
    }

    [Fact]
    public void ClockCountsMinutesAndSeconds()
    {
        Play();
        Wait(61);
        Assert.Equal("0:1:1", Shown("TimeBanner"));
    }

    [Fact]
    public void EscapeInABoardBringsTheMenuBack()
    {
        Play();
        Escape();
        // Escape on a board removes every tile and loads copies of the Banner and Fondo templates,
        // without quitting.
        Assert.Empty(Tiles);
        Assert.NotNull(Find("Banner(Clone)"));
        Assert.NotNull(Find("Fondo(Clone)"));
        Assert.False(Host.quit);

        Host.Frame();
        Click(Find("siguiente"));
        Escape();
        Assert.NotNull(Find("Banner(Clone)"));
    }

    [Fact]
    public void EscapeWithATileUpLeavesTheNextBoardFresh()
    {
        Play();
        Click(Tiles[0].gameObject);
        Escape();
        Host.Frame();
        Click(Find("siguiente"));
        Host.Frame();
        var (a, b) = Pair(same: true);
        Click(a.gameObject);
        Click(b.gameObject);
        Host.Frame();
        Assert.Equal(10, Tiles.Length);
        // The tile left up on the abandoned board doesn't carry over: the first match clears as
        // usual.
        Assert.Equal((88888, 99999), (Manager.ImgActiva1, Manager.ImgActiva2));
    }

    [Fact]
    public void EscapeAtTheMenuQuits()
    {
        Host.Frame();
        Escape();
        Assert.True(Host.quit);
    }

    [Fact]
    public void BackdropRisesWrapsAndChangesPicture()
    {
        Host.Frame();
        var picture = Find("ImgFondo");
        var seen = new HashSet<string>();
        var start = picture.transform.position.y;
        Wait(1);
        // One second, 16 frames, raises the picture by 0.1, compared to 3 decimals.
        Assert.Equal(start + 0.1f, picture.transform.position.y, 3);
        var wrapped = false;
        for (int i = 0; i < 30 / Time.deltaTime; i++)
        {
            var y = picture.transform.position.y;
            Host.Frame();
            // A wrap is a drop from above 1.2 back to exactly -1.36, the height the picture starts
            // at in Build.
            wrapped |= picture.transform.position.y == -1.36f && y > 1.2f;
            seen.Add(picture.GetComponent<Renderer>().material.mainTexture?.name);
        }
        Assert.True(wrapped);
        Assert.True(seen.Count > 3);
        // Placeholder textures carry their field names, so the field img0 is never shown.
        Assert.DoesNotContain("img0", seen);
    }
}
