/*
 * Stand-in for Futile, the 2D interface framework (not a renderer here: it draws nothing). Futile
 * is a component on its own engine object that ticks every step; it keeps the stage, the screen's
 * sizes, the chosen resolution level and the atlas manager, and takes the host's taps on buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Futile : MonoBehaviour
{
    public static Futile instance;

    public static FStage stage = new FStage();

    public static FScreen screen = new FScreen();

    public static FAtlasManager atlasManager = new FAtlasManager();

    public static string resourceSuffix = string.Empty;

    public FResolutionLevel resolutionLevel { get; private set; }

    public Vector2 origin { get; private set; }

    private void OnEnable()
    {
        instance = this;
        stage = new FStage();
        atlasManager = new FAtlasManager();
        resourceSuffix = string.Empty;
    }

    /// <summary>Takes the first resolution level long enough for the screen, else the longest, and makes the camera.</summary>
    public void Init(FutileParams futileParams)
    {
        var length = Mathf.Max(Screen.width, Screen.height);
        resolutionLevel = futileParams.resLevels.OrderBy(l => l.maxLength).FirstOrDefault(l => l.maxLength >= length)
            ?? futileParams.resLevels.OrderBy(l => l.maxLength).Last();
        resourceSuffix = resolutionLevel.resourceSuffix;
        origin = futileParams.origin;
        if (camera == null)
        {
            gameObject.AddComponent<Camera>();
        }
    }

    private void Update()
    {
        foreach (var node in stage.VisitAll(false).ToList())
        {
            if (node.updateHandler != null && node.IsOnStage)
            {
                node.updateHandler();
            }
        }
    }

    /// <summary>
    /// A tap from the host: the topmost button that is visible, with all its containers, and
    /// enabled, and whose label reads the caption (a button without a label by its element name).
    /// False when no such button is there.
    /// </summary>
    public static bool Tap(string caption)
    {
        return Tap(caption, 0);
    }

    /// <summary>A tap on the number-th such button, counted from 1 in drawing order (0: the topmost). False when there is none.</summary>
    public static bool Tap(string caption, int number)
    {
        var buttons = stage.VisitAll(true).OfType<FButton>()
            .Where(b => b.isEnabled && (b.label != null ? b.label.text == caption : b.upElementName == caption)).ToList();
        var button = number == 0 ? buttons.LastOrDefault() : buttons.ElementAtOrDefault(number - 1);
        if (button != null)
        {
            Tap(button);
        }

        return button != null;
    }

    /// <summary>
    /// A tap on the button: it plays its click sound and raises SignalRelease. Futile handles
    /// touches in its Update, so what a handler throws is logged as the engine logs a callback's.
    /// </summary>
    public static void Tap(FButton button)
    {
        if (!string.IsNullOrEmpty(button.clickSoundName))
        {
            FSoundManager.PlaySound(button.clickSoundName);
        }

        try
        {
            button.Release();
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception);
        }
    }
}

public class FutileParams
{
    public readonly List<FResolutionLevel> resLevels = new List<FResolutionLevel>();

    public Vector2 origin;

    public FutileParams(bool supportsLandscapeLeft, bool supportsLandscapeRight, bool supportsPortrait, bool supportsPortraitUpsideDown)
    {
    }

    public void AddResolutionLevel(float maxLength, float displayScale, float resourceScale, string resourceSuffix)
    {
        resLevels.Add(new FResolutionLevel
        {
            maxLength = maxLength, displayScale = displayScale, resourceScale = resourceScale, resourceSuffix = resourceSuffix
        });
    }
}

public class FResolutionLevel
{
    public float maxLength;
    public float displayScale;
    public float resourceScale;
    public string resourceSuffix;
}

/// <summary>The screen's sizes, as the engine's Screen gives them.</summary>
public class FScreen
{
    public float width
    {
        get { return Screen.width; }
    }

    public float height
    {
        get { return Screen.height; }
    }

    public float halfWidth
    {
        get { return width / 2f; }
    }

    public float halfHeight
    {
        get { return height / 2f; }
    }
}

/// <summary>Keeps which atlases, images and fonts are loaded.</summary>
public class FAtlasManager
{
    public readonly HashSet<string> atlases = new HashSet<string>();
    public readonly HashSet<string> images = new HashSet<string>();
    public readonly HashSet<string> fonts = new HashSet<string>();

    public void LoadAtlas(string atlasPath)
    {
        atlases.Add(atlasPath);
    }

    public void LoadAtlas(string atlasPath, bool isSuffixed)
    {
        LoadAtlas(atlasPath);
    }

    public void UnloadAtlas(string atlasPath)
    {
        atlases.Remove(atlasPath);
    }

    public void LoadImage(string imagePath)
    {
        images.Add(imagePath);
    }

    public void LoadImage(string imagePath, bool isSuffixed)
    {
        LoadImage(imagePath);
    }

    public void UnloadImage(string imagePath)
    {
        images.Remove(imagePath);
    }

    public void LoadFont(string name, string elementName, string configPath, float offsetX, float offsetY)
    {
        fonts.Add(name);
    }
}

/// <summary>Keeps the music that plays, its volume, and the sounds played.</summary>
public static class FSoundManager
{
    public static readonly List<string> soundsPlayed = new List<string>();

    public static string currentMusicName { get; private set; }

    public static float musicVolume { get; private set; }

    public static void PlayMusic(string resourceName, float volume)
    {
        currentMusicName = resourceName;
        musicVolume = volume;
    }

    public static void StopMusic()
    {
        currentMusicName = null;
    }

    public static void PlaySound(string resourceName)
    {
        PlaySound(resourceName, 1f);
    }

    public static void PlaySound(string resourceName, float volume)
    {
        soundsPlayed.Add(resourceName);
    }
}

/// <summary>One letter's quad in a laid-out line of text.</summary>
public struct FLetterQuad
{
}
