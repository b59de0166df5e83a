using UnityEngine;
using Xunit;

public class EngineRulesTests
{
    // BoardLevBgm keeps one music object across scene loads: its Awake takes Static unless another
    // live one holds it, so it needs Awake to wait for activation and a destroyed one to read as null.
    [Fact]
    public void InactiveComponentWakesOnActivationAndDestroyedObjectIsNull()
    {
        TestHost.Fresh();
        var first = new GameObject("Bgm");
        first.SetActive(false);
        first.AddComponent<AudioSource>();
        var bgm = first.AddComponent<BoardLevBgm>();
        PlayerLoop.RunFrame();
        Assert.Null(BoardLevBgm.Static);

        first.SetActive(true);
        Assert.Same(bgm, BoardLevBgm.Static);

        Object.Destroy(first);
        PlayerLoop.RunFrame();
        Assert.True(BoardLevBgm.Static == null);
        Assert.False(first);

        var second = new GameObject("Bgm");
        second.AddComponent<AudioSource>();
        var next = second.AddComponent<BoardLevBgm>();
        PlayerLoop.RunFrame();
        Assert.Same(next, BoardLevBgm.Static);
        Assert.True(second);
    }
}
