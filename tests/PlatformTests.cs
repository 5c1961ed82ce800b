using UnityEngine;
using PlatformManager;
using Platforms.Moving;
using Platforms.Weight;
using Xunit;

///<summary>
/// The weight cloud and its manager, the moving platform and the step sounds, on a new stage
///</summary>
public class PlatformTests
{
    public PlatformTests()
    {
        // xUnit builds a new instance per test, so each test starts on a reset stage.
        Engine.Reset();
    }

    //A character of mass 60 stands on the cloud until it fades or gives way; answers the frames it stood
    private static int StandOnCloud(PlatformWeight a_Cloud, bool a_bUntilFaded)
    {
        GameObject gCharacter = Stage.MakeCharacter(60.0f, 2.0f);
        int iFrames = 0;
        // The loop ends when the cloud is destroyed, since Unity's null check is true then, or, if
        // asked, when it shows half alpha. Contact is reported before every frame so the weight
        // keeps building.
        while (a_Cloud != null && !(a_bUntilFaded && a_Cloud.gameObject.GetComponent<SpriteRenderer>().color.a == 0.5f))
        {
            Engine.ReportContact(gCharacter, a_Cloud.gameObject, true);
            Engine.StepFrame();
            iFrames++;
        }
        return iFrames;
    }

    [Fact]
    public void CloudFadesFrom75PercentCollapsesAtItsLimitAndIsRespawnedInFiveToFifteenSeconds()
    {
        Stage.MakeCloudManager(new Vector3(8.0f, 0.0f));
        Stage.Steps(2);
        PlatformWeight Cloud = Stage.Find<PlatformWeight>();

        //It gains 60 a second and recovers 10: 375 of its 500 in 7.5 s, all in 10 s
        Assert.InRange(StandOnCloud(Cloud, true), 449, 451);
        Assert.InRange(StandOnCloud(Cloud, false), 148, 151);

        // At 60 frames a second, 298 frames stays short of the 5 s earliest respawn, and 900
        // frames in all reach the 15 s latest.
        Stage.Steps(298);
        Assert.Null(Stage.Find<PlatformWeight>());
        Stage.Steps(602);
        Assert.Equal(Color.white, Stage.Find<PlatformWeight>().gameObject.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void CloudRecoversWhenNothingRestsOnIt()
    {
        Stage.MakeCloudManager(new Vector3(8.0f, 0.0f));
        Stage.Steps(2);
        PlatformWeight Cloud = Stage.Find<PlatformWeight>();
        StandOnCloud(Cloud, true);

        // One second off the cloud sheds 10, taking it below the 375 where fading starts.
        Stage.Steps(60);
        Assert.Equal(Color.white, Cloud.gameObject.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void MovingPlatformIsMidwayAQuarterIntoItsCycleAndAtItsEndAtHalf()
    {
        PlatformMoving Platform = Stage.MakeMovingPlatform(new Vector3(0.0f, 1.0f), new Vector2(0.0f, 7.0f), null);

        Stage.Steps(92);
        BreakablePlatformTests.AssertAt(new Vector3(0.0f, 4.0f), Platform.transform.position);
        // One more quarter of 90 frames moves it from the midpoint of 1 and 7, which is 4, to 7.
        Stage.Steps(90);
        BreakablePlatformTests.AssertAt(new Vector3(0.0f, 7.0f), Platform.transform.position);
    }

    [Fact]
    public void FootstepPlaysTheStepSoundOnTheGroundAndOnAPlatform()
    {
        Landscape Ground = Stage.MakeGround(new AudioClip("Step", 0.25f, true));
        PlatformMoving Platform = Stage.MakeMovingPlatform(Vector3.zero, Vector2.zero, new AudioClip("Step", 0.25f, true));
        Engine.StepFrame();

        Assert.True(Ground.PlayStepSFX() && Ground.audio.isPlaying);
        Assert.True(Platform.PlayStepSFX() && Platform.audio.isPlaying);
    }

    [Fact]
    public void FootstepAnswersFalseWithoutAStepSoundOrWithOneNotReady()
    {
        AudioClip NotReady = new AudioClip("Step", 0.25f, false);
        Landscape[] Grounds = { Stage.MakeGround(null), Stage.MakeGround(NotReady) };
        PlatformMoving[] Platforms = { Stage.MakeMovingPlatform(Vector3.zero, Vector2.zero, null), Stage.MakeMovingPlatform(Vector3.zero, Vector2.zero, NotReady) };
        Engine.StepFrame();

        Assert.All(Grounds, g => Assert.False(g.PlayStepSFX() || g.audio.isPlaying));
        Assert.All(Platforms, p => Assert.False(p.PlayStepSFX() || p.audio.isPlaying));
    }
}
