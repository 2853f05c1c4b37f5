/*
 * Checks that the scene scripts' part switchers leave only the requested part enabled. It
 * registers a scene whose builder adds every part disabled, loads it and steps one frame, then
 * calls GameScene2.LoadPart, GameScene2.LoadPart_notpos and GameScene1.LoadPart and compares each
 * enabled flag.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ChapterTests
{
    /// <summary>
    /// Parts start disabled, so any part found enabled afterwards was switched on by the scene
    /// script.
    /// </summary>
    static T[] Parts<T>(GameObject g, int n) where T : Part, new()
    {
        var parts = new T[n];
        for (int i = 0; i < n; i++) { parts[i] = g.AddComponent<T>(); parts[i].enabled = false; }
        return parts;
    }

    [Fact]
    public void LoadPartAndLoadPartNotposLeaveOnlyTheNewPartEnabled()
    {
        Host.Reset();
        // Discards log output so the test prints nothing.
        Host.Output = System.IO.TextWriter.Null;
        GameScene2 g2 = null;
        GameScene1 g1 = null;
        Host.RegisterScene("s", () =>
        {
            var o = new GameObject("GameScene");
            g2 = o.AddComponent<GameScene2>();
            g2.parts = Parts<Part>(o, 3);
            g1 = o.AddComponent<GameScene1>();
            g1.parts = Parts<Part>(o, 4);
        });
        Host.LoadScene("s");
        // One frame lets the scene scripts start; GameScene2 is then expected to have enabled its
        // first part.
        Host.Step();
        Assert.True(g2.parts[0].enabled);
        // The part number is 1-based: 2 selects parts[1], and this call is expected to set its
        // load flag, while LoadPart_notpos is expected to clear it.
        g2.LoadPart(2);
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(g2.parts, p => p.enabled));
        Assert.True(g2.parts[1].load);
        g2.LoadPart_notpos(3);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(g2.parts, p => p.enabled));
        Assert.False(g2.parts[2].load);

        g1.LoadPart(2);
        g1.LoadPart(3);
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(g1.parts, p => p.enabled));
    }
}
