/*
 * Tests that GameOver sets GUIManager.gameOver after three seconds of scaled time. Also tests that
 * two arrow scripts turn toward the target picked by the Counter or objectives preference.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class ObjectiveTests
{
    [Fact]
    public void GameOverComesAfterThreeSecondsOfScaledTime()
    {
        New();
        GUIManager.gameOver = false;
        Obj("GameOver").AddComponent<GameOver>();
        Run(2.9f);
        Assert.False(GUIManager.gameOver);
        // Frame thirty, at 3.0 s, sets the flag.
        Run(0.1f);
        Assert.True(GUIManager.gameOver);

        New();
        GUIManager.gameOver = false;
        GameObject over = Obj("GameOver");
        over.AddComponent<GameOver>();
        Frame();
        // Frames at timeScale 0 do not advance the delay. Destroying the object before time
        // resumes means it never fires.
        Time.timeScale = 0;
        Run(5);
        Assert.False(GUIManager.gameOver);
        Object.Destroy(over);
        Time.timeScale = 1;
        Run(5);
        Assert.False(GUIManager.gameOver);
    }

    static float Yaw(Transform t) => Mathf.Rad2Deg * (float)System.Math.Atan2(t.forward.x, t.forward.z);

    [Fact]
    public void ArrowsTurnTowardTheCurrentObjective()
    {
        New();
        ArrowDirection1 arrow = Obj("Arrow").AddComponent<ArrowDirection1>();
        arrow.rotationSpeed = 5;
        arrow.target = Obj("A", x: 10).transform;
        arrow.target2 = Obj("B", z: -10).transform;
        arrow.target3 = arrow.target4 = Obj("C").transform;
        Run(3);
        Assert.Equal(90, Yaw(arrow.transform), 0);
        PlayerPrefs.SetInt("Counter", 1);
        Run(3);
        // Counter 1 selects target2 directly behind at z −10, and Abs accepts either 180 or −180.
        Assert.Equal(180, System.Math.Abs(Yaw(arrow.transform)), 0);

        ArrowDirection arrow2 = Obj("Arrow2").AddComponent<ArrowDirection>();
        arrow2.rotationSpeed = 5;
        arrow2.target = new[] { arrow.target, Obj("D", x: -10).transform };
        // objectives 1 picks the second entry, D at x −10, so the yaw is −90.
        PlayerPrefs.SetInt("objectives", 1);
        Run(3);
        Assert.Equal(-90, Yaw(arrow2.transform), 0);
    }
}
