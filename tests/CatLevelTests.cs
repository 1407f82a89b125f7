using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CatLevelTests
{
    public CatLevelTests() => Host.Clear();

    [Fact]
    public void CountDownShowsItsTimeWhenSwitchedOnAndCountsDown()
    {
        var go = new GameObject("CountDown");
        go.SetActive(false);
        var countDown = go.AddComponent<CountDown>();
        countDown.countDownText = go.AddComponent<Text>();
        countDown.countDownTime = 10;
        go.SetActive(true);
        Assert.Equal("10", countDown.countDownText.text);
        Host.Step(0.5f, 3);
        Assert.Equal("8", countDown.countDownText.text);
    }
}
