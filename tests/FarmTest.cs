/*
 * Base of the game's tests: each test gets its own saved-progress folder, English texts unless it
 * says otherwise, and a scene built by the example's FarmScene, destroyed at the end.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class FarmTest : IDisposable
{
    readonly string folder = Path.Combine(Path.GetTempPath(), "farm-test-" + Guid.NewGuid());
    protected FarmScene farm;

    protected FarmTest()
    {
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        PlayerPrefs.SetFolder(folder);
        BitBenderGames.MobileTouchCamera.camFollowFactor = 8f;
    }

    /// <summary>Opens the farm; with guideDone the saved guide is past its end, as after step 11.</summary>
    protected FarmScene Open(bool guideDone = false)
    {
        if (guideDone) PlayerPrefs.SetInt("GuideidStep", 11);
        return farm = FarmScene.Start();
    }

    protected string Text(string name) => farm.Find(name).GetComponent<Text>().text;

    protected bool IsOpen(string name) => farm.Find(name).activeInHierarchy;

    public void Dispose()
    {
        Assert.Empty(Engine.Exceptions);
        Engine.DestroyScene();
        Directory.Delete(folder, true);
    }
}
