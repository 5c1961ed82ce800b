/*
 * Builds a small scene of a character, ground, a moving platform and two platform managers, using
 * factory methods that add the game's scripts to bare objects and hand prefabs to Engine, then
 * runs it from Main. Main steps frames through Engine.StepFrame and stands in for physics by
 * calling Engine.ReportContact at chosen moments. It prints what the scripts changed by reading
 * fields and components back off the objects. Watch sends repeated readings through the shared
 * s_LastSeen map, so a reading is printed only when it changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BreakPlatformManager;
using ERCharacter;
using PlatformManager;
using Platforms.Breakable;
using Platforms.Moving;
using Platforms.Weight;
using Splinter;

///<summary>
/// The engine's part for one small stage: builds it in code with the real scripts, steps its frames, reports the
/// contacts that physics would, and prints what the scripts did, read off the objects
///</summary>
public static class Stage
{
    /// <summary>
    /// Holds the last text printed for each Watch label for the whole run, so a label is printed
    /// again only when its text differs.
    /// </summary>
    private static readonly Dictionary<string, string> s_LastSeen = new Dictionary<string, string>();

    /// <summary>
    /// Main reads the mass back to print mass times speed; in CharacterBase, a hit's stun force
    /// must exceed the flinch resistance to injure the character.
    /// </summary>
    public static GameObject MakeCharacter(float a_fMass, float a_fFlinchResistance)
    {
        GameObject gCharacter = new GameObject("Character");
        gCharacter.tag = "Character";
        gCharacter.AddComponent<Rigidbody2D>().mass = a_fMass;
        gCharacter.AddComponent<CharacterBase>().m_fFlinchResistance = a_fFlinchResistance;
        return gCharacter;
    }

    //A manager spawning a breakable platform of three fragments, whose splinters come from a generator prefab
    public static BreakablePlatformManager MakeBreakablePlatformManager(Vector3 a_v3Position, Vector2 a_v2PosOffset)
    {
        GameObject gSplinter = new GameObject("Splinter");
        gSplinter.AddComponent<Rigidbody2D>().mass = 0.1f;
        gSplinter.AddComponent<SplinterFragment>();
        GameObject gGenerator = new GameObject("SplinterGenerator");
        gGenerator.AddComponent<Kaizen_HaidenRoof_SplinterGenerator>().m_pFSplinters = new GameObject[] { gSplinter };

        GameObject gPlatform = new GameObject("BreakablePlatform");
        gPlatform.tag = "Platform";
        gPlatform.AddComponent<AudioSource>();
        gPlatform.AddComponent<PolygonCollider2D>();
        PlatformBreakable Platform = gPlatform.AddComponent<PlatformBreakable>();
        Platform.m_SFXBreaking = new AudioClip("Breaking", 1.0f, true);
        Platform.m_FragmentPieces = new GameObject[3];
        for (int iFrag = 0; iFrag < Platform.m_FragmentPieces.Length; iFrag++)
        {
            GameObject gFragment = new GameObject("Fragment" + iFrag);
            gFragment.tag = "Platform";
            gFragment.AddComponent<AudioSource>();
            gFragment.AddComponent<PolygonCollider2D>();
            gFragment.AddComponent<Rigidbody2D>().mass = 20.0f;
            gFragment.AddComponent<SpriteRenderer>();
            PlatformBrokenFragment Fragment = gFragment.AddComponent<PlatformBrokenFragment>();
            Fragment.m_SFXFragmentCollision = new AudioClip("FragmentHit", 0.5f, true);
            // The generator lies outside the platform's hierarchy, and Instantiate remaps only
            // references into the copied hierarchy, so every spawned platform's fragments share
            // this one generator prefab.
            Fragment.m_pFSplinterGenerator = gGenerator;
            // The fragments sit at x = -1, 0 and 1 (iFrag - 1.0f); parenting them means a later
            // move of the platform shifts them too, since Transform moves the whole hierarchy.
            gFragment.transform.position = new Vector3(iFrag - 1.0f, 0.0f);
            gFragment.transform.parent = gPlatform.transform;
            Platform.m_FragmentPieces[iFrag] = gFragment;
        }
        Engine.MakePrefab(gSplinter);
        Engine.MakePrefab(gGenerator);
        Engine.MakePrefab(gPlatform);

        GameObject gManager = new GameObject("BreakablePlatformManager");
        gManager.transform.position = a_v3Position;
        BreakablePlatformManager Manager = gManager.AddComponent<BreakablePlatformManager>();
        Manager.m_pFSpawnablePlatforms = new GameObject[] { gPlatform };
        Manager.m_v2PosOffset = a_v2PosOffset;
        return Manager;
    }

    public static Kaizen_Weight_Cloud_Manager MakeCloudManager(Vector3 a_v3Position)
    {
        GameObject gCloud = new GameObject("WeightCloud");
        gCloud.tag = "Platform";
        gCloud.AddComponent<SpriteRenderer>();
        gCloud.AddComponent<PlatformWeight>();
        Engine.MakePrefab(gCloud);

        GameObject gManager = new GameObject("WeightCloudManager");
        gManager.transform.position = a_v3Position;
        Kaizen_Weight_Cloud_Manager Manager = gManager.AddComponent<Kaizen_Weight_Cloud_Manager>();
        Manager.pF_CloudPrefabs = new GameObject[] { gCloud };
        return Manager;
    }

    /// <summary>
    /// The step clip stays on the script; Main calls PlayStepSFX and then reads the clip and
    /// isPlaying off the ground's AudioSource.
    /// </summary>
    public static Landscape MakeGround(AudioClip a_StepSFX)
    {
        GameObject gGround = new GameObject("Ground");
        gGround.tag = "Landscape";
        gGround.AddComponent<AudioSource>();
        Landscape Ground = gGround.AddComponent<Landscape>();
        Ground.m_ASStepSFX = a_StepSFX;
        return Ground;
    }

    public static PlatformMoving MakeMovingPlatform(Vector3 a_v3Start, Vector2 a_v2End, AudioClip a_StepSFX)
    {
        GameObject gPlatform = new GameObject("MovingPlatform");
        gPlatform.tag = "Platform";
        gPlatform.transform.position = a_v3Start;
        gPlatform.AddComponent<AudioSource>();
        PlatformMoving Platform = gPlatform.AddComponent<PlatformMoving>();
        // Main passes a start of (-8, 0) and an end of (-8, 4), a straight rise whose progress it
        // prints every 45 frames.
        Platform.m_EndPos = a_v2End;
        Platform.m_ASStepSFX = a_StepSFX;
        return Platform;
    }

    //The script of that kind on the first object of the scene that has one
    public static T Find<T>() where T : Component
    {
        // Gives null when no object has one; with several matches, only the first in
        // Engine.Objects order is returned.
        return Engine.Objects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public static void Steps(int a_iFrames)
    {
        for (int iFrame = 0; iFrame < a_iFrames; iFrame++)
        {
            Engine.StepFrame();
        }
    }

    private static void Say(string a_sText)
    {
        Console.WriteLine("frame " + Time.frameCount + ": " + a_sText);
    }

    //Says what is seen when it differs from what was seen before
    private static void Watch(string a_sWhat, string a_sSeen)
    {
        string sLastSeen;
        if (!s_LastSeen.TryGetValue(a_sWhat, out sLastSeen) || sLastSeen != a_sSeen)
        {
            s_LastSeen[a_sWhat] = a_sSeen;
            Say(a_sWhat + ": " + a_sSeen);
        }
    }

    public static void Main()
    {
        GameObject gCharacter = MakeCharacter(60.0f, 1.5f);
        Landscape Ground = MakeGround(new AudioClip("GroundStep", 0.25f, true));
        BreakablePlatformManager PlatformManager = MakeBreakablePlatformManager(new Vector3(0.0f, 0.0f), new Vector2(4.0f, 0.0f));
        MakeCloudManager(new Vector3(8.0f, 0.0f));
        PlatformMoving Moving = MakeMovingPlatform(new Vector3(-8.0f, 0.0f), new Vector2(-8.0f, 4.0f), new AudioClip("PlatformStep", 0.25f, true));
        // Two frames run before the breakable platform is looked up, and that result is
        // dereferenced without a null check, so a platform must exist by then.
        Steps(2);

        PlatformBreakable Platform = Find<PlatformBreakable>();
        GameObject[] Fragments = Platform.m_FragmentPieces;
        Say(Platform.name + " spawned at " + Platform.transform.position + " under its manager at " + PlatformManager.transform.position);

        //The character lands hard on the right of the platform
        gCharacter.transform.position = new Vector3(0.8f, 0.5f);
        // With mass 60 and velocity (0, -5), the printed mass times speed is 60 x 5 = 300.
        gCharacter.rigidbody2D.velocity = new Vector2(0.0f, -5.0f);
        Say("character lands at " + gCharacter.transform.position + " with mass x speed " + gCharacter.rigidbody2D.mass * gCharacter.rigidbody2D.velocity.magnitude);
        // With no physics, the host reports this contact itself, passing the character first and
        // the platform second.
        Engine.ReportContact(gCharacter, Platform.gameObject, false);
        // First throws if no AudioSource in the scene holds the breaking clip by now; the
        // platform's own source was added without a clip, so a script must have assigned one. The
        // clip is matched by reference.
        AudioSource Breaking = Engine.Objects.Select(g => g.GetComponent<AudioSource>()).First(a => a != null && a.clip == Platform.m_SFXBreaking);
        Say("platform collider on: " + Platform.gameObject.GetComponent<PolygonCollider2D>().enabled + ", " + Breaking.clip.name + " playing: " + Breaking.isPlaying + " at " + Breaking.transform.position);
        foreach (GameObject gFragment in Fragments)
        {
            Say(gFragment.name + " freed: parented " + (gFragment.transform.parent != null) + ", collider on " + gFragment.GetComponent<PolygonCollider2D>().enabled +
                ", kinematic " + gFragment.rigidbody2D.isKinematic + ", velocity " + gFragment.rigidbody2D.velocity);
        }

        //A freed fragment falls on the character
        Fragments[0].rigidbody2D.velocity = new Vector2(0.0f, -6.0f);
        // Mass 20 at 6 units per second gives 120 of momentum. CharacterBase turns ePSInjured only
        // when a hit's stun force tops the 1.5 resistance set in Main and the character isn't
        // guarding.
        Engine.ReportContact(Fragments[0], gCharacter, false);
        Say(Fragments[0].name + " falls on the character: " + Fragments[0].GetComponent<AudioSource>().clip.name + " playing " + Fragments[0].GetComponent<AudioSource>().isPlaying +
            ", character " + gCharacter.GetComponent<CharacterBase>().m_eCharacterState);
        foreach (SplinterFragment Splinter in Engine.Objects.Select(g => g.GetComponent<SplinterFragment>()).Where(s => s != null))
        {
            Say("splinter thrown from " + Splinter.transform.position + " at " + Splinter.rigidbody2D.velocity + ", spin " + Splinter.rigidbody2D.angularVelocity);
        }

        //Footsteps, the character standing on the cloud until it gives way, and the rest of the stage
        bool bCloudGaveWay = false;
        // The bound is on Time.frameCount, not on loop passes, so the frames already stepped above
        // count toward 60 x 32 = 1920.
        while (Time.frameCount < 60 * 32)
        {
            Engine.StepFrame();
            int iFrame = Time.frameCount;

            // Only frames 40 and 80 pass both tests.
            if (iFrame % 40 == 0 && iFrame <= 80)
            {
                Say("footstep on the ground: " + Ground.PlayStepSFX() + ", " + Ground.audio.clip.name + " playing " + Ground.audio.isPlaying +
                    "; on the moving platform: " + Moving.PlayStepSFX() + ", " + Moving.audio.clip.name + " playing " + Moving.audio.isPlaying);
            }
            // Fires on frames that leave 3 after dividing by 45 (48, 93, ... 318), the last of
            // them below 360.
            if (iFrame % 45 == 3 && iFrame <= 360)
            {
                Say("moving platform at " + Moving.transform.position);
            }

            foreach (GameObject gFragment in Fragments)
            {
                // Object's == treats a fragment that has left the scene as null, so it reports
                // gone and its colour is no longer read.
                Watch(gFragment.name, gFragment == null ? "gone" : "colour " + gFragment.GetComponent<SpriteRenderer>().color);
            }
            // isPlaying turns false when the clip runs out or when its object leaves the scene;
            // both show as ended.
            Watch("breaking sound", Breaking.isPlaying ? "playing at " + Breaking.transform.position : "ended");
            Watch("splinters in the scene", Engine.Objects.Count(g => g.GetComponent<SplinterFragment>() != null).ToString());

            PlatformBreakable NextPlatform = Find<PlatformBreakable>();
            Watch("breakable platform", NextPlatform == null ? "none" : "spawned");
            if (NextPlatform != null && iFrame % 20 == 0)
            {
                Watch("breakable platform position", NextPlatform.transform.position.ToString());
            }

            PlatformWeight Cloud = Find<PlatformWeight>();
            Watch("weight cloud", Cloud == null ? "gone" : "colour " + Cloud.gameObject.GetComponent<SpriteRenderer>().color);
            // Once the cloud is missing this latches true, so the call below never dereferences a
            // null Cloud, and a cloud that appears later gets no contact.
            bCloudGaveWay |= Cloud == null;
            // From frame 300 the character is reported on the cloud every frame with true as the
            // last argument, unlike the single contacts above, which pass false.
            if (iFrame >= 300 && !bCloudGaveWay)
            {
                Engine.ReportContact(gCharacter, Cloud.gameObject, true);
            }
        }
    }
}
