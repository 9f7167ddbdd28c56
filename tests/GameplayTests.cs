using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameplayTests
{
    [Fact]
    public void ARunBouncesClimbsAndScores()
    {
        Start();
        Press("Play");
        Assert.Contains("text GamePlayScore: 0m", Show());
        KeepBouncing(40f, () => ScoreManager.score > 25);
        Assert.True(ScoreManager.score > 25, "score " + ScoreManager.score);
        Assert.Contains("text GamePlayScore: " + ScoreManager.score + "m", Show());
        Assert.Empty(Engine.errors);
    }
}
