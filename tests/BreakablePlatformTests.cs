using System.Linq;
using UnityEngine;
using BreakPlatformManager;
using ERCharacter;
using Platforms.Breakable;
using Splinter;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

///<summary>
/// A breakable platform spawned by its manager on a new stage, its fragments and their splinters
///</summary>
public class BreakablePlatformTests
{
    private readonly BreakablePlatformManager m_Manager;
    private readonly PlatformBreakable m_Platform;
    private readonly GameObject[] m_Fragments;

    public BreakablePlatformTests()
    {
        Engine.Reset();
        m_Manager = Stage.MakeBreakablePlatformManager(new Vector3(2.0f, 1.0f), new Vector2(4.0f, -1.0f));
        Stage.Steps(2);
        m_Platform = Stage.Find<PlatformBreakable>();
        m_Fragments = m_Platform.m_FragmentPieces;
    }

    //A character of mass 50 lands on the platform at x with the speed, at frame 2
    private GameObject Land(float a_fX, float a_fSpeed)
    {
        GameObject gCharacter = Stage.MakeCharacter(50.0f, 2.0f);
        gCharacter.transform.position = new Vector3(a_fX, 1.5f);
        gCharacter.rigidbody2D.velocity = new Vector2(0.0f, -a_fSpeed);
        Engine.ReportContact(gCharacter, m_Platform.gameObject, false);
        return gCharacter;
    }

    internal static void AssertAt(Vector3 a_v3Expected, Vector3 a_v3Actual)
    {
        Assert.Equal(a_v3Expected.x, a_v3Actual.x, 3);
        Assert.Equal(a_v3Expected.y, a_v3Actual.y, 3);
    }

    [Fact]
    public void HardLandingBreaksThePlatformAndPushesTheNearestFragment()
    {
        Land(2.9f, 4.0f);

        Assert.False(m_Platform.gameObject.GetComponent<PolygonCollider2D>().enabled);
        Assert.All(m_Fragments, g => Assert.True(g.GetComponent<PolygonCollider2D>().enabled && !g.rigidbody2D.isKinematic && g.transform.parent == null));
        Assert.Equal(new[] { 0.0f, 0.0f, -1.0f }, m_Fragments.Select(g => System.Math.Sign(g.rigidbody2D.velocity.y) * 1.0f));

        Engine.StepFrame();
        Assert.True(m_Platform == null);
        Assert.All(m_Fragments, g => Assert.True(g != null));
        Assert.Contains(Engine.Objects, g => g.GetComponent<AudioSource>() is AudioSource Source && Source.clip == m_Platform.m_SFXBreaking && Source.isPlaying);
    }

    [Fact]
    public void SofterHitLeavesThePlatformWhole()
    {
        Land(2.9f, 3.98f);
        Engine.StepFrame();

        Assert.True(m_Platform != null && m_Platform.gameObject.GetComponent<PolygonCollider2D>().enabled);
        Assert.All(m_Fragments, g => Assert.True(g.rigidbody2D.isKinematic && g.transform.parent == m_Platform.transform));
    }

    [Fact]
    public void ManagerSpawnsTheNextPlatformAfterTenToTwentyFiveSecondsAndSlidesItIn()
    {
        AssertAt(m_Manager.transform.position, m_Platform.transform.position);
        Land(2.0f, 5.0f);

        Stage.Steps(599);
        Assert.Null(Stage.Find<PlatformBreakable>());
        while (Stage.Find<PlatformBreakable>() == null && Time.frameCount < 2 + 1500)
        {
            Engine.StepFrame();
        }
        PlatformBreakable Next = Stage.Find<PlatformBreakable>();
        AssertAt(new Vector3(6.0f, 0.0f), Next.transform.position);
        Assert.NotSame(m_Fragments[0], Next.m_FragmentPieces[0]);

        Stage.Steps(61);
        AssertAt(new Vector3(4.0f, 0.5f), Next.transform.position);
        Stage.Steps(60);
        AssertAt(m_Manager.transform.position, Next.transform.position);
        AssertAt(new Vector3(3.0f, 1.0f), Next.m_FragmentPieces[2].transform.position);
    }

    [Fact]
    public void FragmentsTurnBlackAt160FramesAfterBreakingAndAreGoneAt180()
    {
        Land(2.0f, 5.0f);

        Stage.Steps(159);
        Assert.Equal(Color.white, m_Fragments[0].GetComponent<SpriteRenderer>().color);
        Engine.StepFrame();
        Assert.All(m_Fragments, g => Assert.Equal(Color.black, g.GetComponent<SpriteRenderer>().color));
        Stage.Steps(19);
        Assert.All(m_Fragments, g => Assert.True(g != null));
        Engine.StepFrame();
        Assert.All(m_Fragments, g => Assert.True(g == null));
    }

    [Theory]
    [InlineData(120.0f, 1)]
    [InlineData(300.0f, 2)]
    public void CharacterStrikingAFragmentThrowsSplintersAndSoundsIt(float a_fForce, int a_iSplinters)
    {
        Land(2.0f, 5.0f);
        GameObject gCharacter = Stage.MakeCharacter(60.0f, 2.0f);
        gCharacter.rigidbody2D.velocity = new Vector2(a_fForce / 60.0f, 0.0f);
        Engine.ReportContact(m_Fragments[0], gCharacter, false);

        Assert.Equal(a_iSplinters, Engine.Objects.Count(g => g.GetComponent<SplinterFragment>() != null));
        Assert.Same(m_Fragments[0].GetComponent<PlatformBrokenFragment>().m_SFXFragmentCollision, m_Fragments[0].GetComponent<AudioSource>().clip);
        Assert.True(m_Fragments[0].GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData(6.0f, true)]
    [InlineData(4.0f, false)]
    public void FragmentFallingHardOnTheGroundSoundsIt(float a_fFragmentSpeed, bool a_bSounds)
    {
        Land(2.0f, 5.0f);
        m_Fragments[0].rigidbody2D.velocity = new Vector2(0.0f, -a_fFragmentSpeed);
        Engine.ReportContact(m_Fragments[0], Stage.MakeGround(null).gameObject, false);

        Assert.Equal(a_bSounds, m_Fragments[0].GetComponent<AudioSource>().isPlaying);
    }

    [Theory]
    [InlineData(1.5f, eCharacterState.ePSIdle, 6.0f, eCharacterState.ePSInjured)]
    [InlineData(2.0f, eCharacterState.ePSIdle, 6.0f, eCharacterState.ePSIdle)]
    [InlineData(1.5f, eCharacterState.ePSGuard, 6.0f, eCharacterState.ePSGuard)]
    [InlineData(1.5f, eCharacterState.ePSIdle, 3.0f, eCharacterState.ePSIdle)]
    public void FallingFragmentInjuresOnlyAnUnguardedCharacterWithLowFlinchResistance(float a_fFlinchResistance, eCharacterState a_eState,
                                                                                         float a_fFragmentSpeed, eCharacterState a_eExpected)
    {
        Land(2.0f, 5.0f);
        GameObject gCharacter = Stage.MakeCharacter(60.0f, a_fFlinchResistance);
        gCharacter.GetComponent<CharacterBase>().m_eCharacterState = a_eState;
        m_Fragments[0].rigidbody2D.velocity = new Vector2(0.0f, -a_fFragmentSpeed);
        Engine.ReportContact(m_Fragments[0], gCharacter, false);

        Assert.Equal(a_eExpected, gCharacter.GetComponent<CharacterBase>().m_eCharacterState);
    }

    [Fact]
    public void SplinterIsThrownWithASpinAndGoneAfter240Frames()
    {
        GameObject gGenerator = m_Fragments[0].GetComponent<PlatformBrokenFragment>().m_pFSplinterGenerator;
        gGenerator.GetComponent<Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(new Vector3(1.0f, 2.0f), new Vector2(3.0f, 4.0f));
        SplinterFragment Splinter = Stage.Find<SplinterFragment>();

        AssertAt(new Vector3(1.0f, 2.0f), Splinter.transform.position);
        Assert.Equal(new Vector2(3.0f, 4.0f), Splinter.rigidbody2D.velocity);
        Assert.True(Splinter.rigidbody2D.angularVelocity > 0.0f);
        Stage.Steps(240);
        Assert.True(Splinter != null);
        Engine.StepFrame();
        Assert.True(Splinter == null);
    }
}
