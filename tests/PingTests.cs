/*
 * Runs a registered Ping object through the static engine in 0.02 steps, expecting x and z scale
 * 100 after 99 frames with y still 1.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PingTests
{
    [Fact]
    public void PingGrowsOneUnitAFrameAndGoesPastOneHundred()
    {
        Engine.Register("Ping", () => new GameObject("Ping").AddComponent<pingscript>());
        Engine.Load("Ping");
        GameObject ping = Engine.Objects[0];
        for (int frame = 1; frame <= 99; frame++)
            Engine.Frame(0.02f);
        Assert.Equal(100, ping.transform.localScale.x);
        Assert.Equal(100, ping.transform.localScale.z);
        Assert.Equal(1, ping.transform.localScale.y);
        // One more frame takes the scale past 100, after which the object is expected gone.
        Engine.Frame(0.02f);
        Assert.Empty(Engine.Objects);
    }
}
