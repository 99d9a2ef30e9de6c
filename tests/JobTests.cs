using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class JobTests
{
    static void Run(int frames, params KeyCode[] keys) {
        Host.keys = new HashSet<KeyCode>(keys);
        for (int i = 0; i < frames; i++) {
            Host.Frame();
        }
    }

    [Fact]
    public void DollWalks() {
        Host.scenes["Doll"] = () => {
            GameObject doll = new GameObject("Doll");
            doll.AddComponent<Rigidbody2D>();
            doll.AddComponent<DollCTRL>().shadow = new GameObject("Shadow");
        };
        Host.Load("Doll");
        Transform doll = GameObject.Find("Doll").transform;

        Run(30, KeyCode.RightArrow);
        Assert.True(doll.position.x > 1);
        Assert.Equal(1, doll.localScale.x);
        Run(5, KeyCode.LeftArrow);
        Assert.Equal(-1, doll.localScale.x);
    }
}
